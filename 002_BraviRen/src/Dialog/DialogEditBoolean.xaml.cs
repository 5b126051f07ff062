/*
 * Shows a modal true/false editor. The constructor builds the XAML controls, fills a combo box
 * with the two boolean values and applies translated texts. The caller then seeds a value with
 * setEntry, shows the dialog, and reads getEntry once OK has set DialogResult to true.
 */
using SyvoMex.Interfaces;
using System.Threading;
using System.Windows;

namespace BraviRen.Dialog
{
    public partial class DialogEditBoolean : Window, IUserControlBase
    {
        public DialogEditBoolean()
        {
            // Must run first, because both setup steps below reference controls created by the
            // XAML.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public bool getEntry()
        {
            // SelectedValue holds one of the boxed booleans added in initializeInternalComponents,
            // and the cast unboxes it.
            return (bool)this.cbbSelectBoolean.SelectedValue;
        }

        public void setEntry(bool entry)
        {
            this.cbbSelectBoolean.SelectedValue = entry;
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            Close();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            Close();
        }

        #region UserControlBase

        public void initializeInternalComponents()
        {
            this.cbbSelectBoolean.Items.Add(true);
            this.cbbSelectBoolean.Items.Add(false);
            // Index 0 is true, so a dialog not seeded through setEntry opens with true selected.
            this.cbbSelectBoolean.SelectedIndex = 0;
        }

        public void localizeComponents()
        {
            // The locale is set from the calling thread's culture before any lookups, so each key
            // below resolves in that language.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);

            this.Title = LibLocalization.getInstance().TranslationDictionnary.get("Generic_EditEntry");

            this.tbUserDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("DialogEditBoolean_EditEntry_Message");
            this.btnOK.Content = LibLocalization.getInstance().TranslationDictionnary.get("Generic_OK");
            this.btnCancel.Content = LibLocalization.getInstance().TranslationDictionnary.get("Generic_Cancel");
        }

        #endregion UserControlBase
    }
}
