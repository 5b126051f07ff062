/*
 * Shows a modal editor for a number typed into a text box, treated as an integer or a
 * floating-point value according to the format chosen at construction. The constructor builds the
 * controls, applies a default theme and then picks the prompt text by format. setEntry writes the
 * initial value into the box, and getEntry parses the text back after OK sets DialogResult to
 * true.
 */
using BraviRen.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Tools;
using System.Threading;
using System.Windows;

namespace BraviRen.Dialog
{
    public partial class DialogEditNumber : Window, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Defaults to Decimal, the enum's first member, when the parameterless constructor is
        /// used; it decides both the prompt and how getEntry parses.
        /// </summary>
        private enuEntryFormat format;

        public DialogEditNumber()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public DialogEditNumber(enuEntryFormat e)
        {
            InitializeComponent();
            initializeInternalComponents();
            // Assigned before localizeComponents because that method picks the Float or Number
            // prompt from this field; the theme step before it does not read it.
            this.format = e;
            localizeComponents();
        }

        public object getEntry()
        {
            // Stays null when the text is not a valid integer: "12" yields 12, but "12.5" or ""
            // yields null, so callers must check for null.
            object entry = null;

            if (this.format.Equals(enuEntryFormat.Decimal))
            {
                int value = 0;
                if (int.TryParse(tbUserNesentry.Text, out value))
                {
                    entry = value;
                }
            }
            else if (this.format.Equals(enuEntryFormat.Float))
            {
                // The Float branch hands the raw text to CultureToolbox.getDouble instead of
                // int.TryParse.
                entry = CultureToolbox.getDouble(tbUserNesentry.Text);
            }

            return entry;
        }

        public bool setEntry(object entry)
        {
            // The return value only reports whether the runtime type of entry matches the format;
            // for example, a double under Decimal or an int under Float returns false.
            bool goValue = false;

            if (this.format.Equals(enuEntryFormat.Decimal))
            {
                if (entry is int || entry is long
                    || entry is short || entry is byte
                    || entry is ushort
                    || entry is uint
                    || entry is ulong)
                {
                    goValue = true;
                }
                else
                {
                    goValue = false;
                }
            }
            else if (this.format.Equals(enuEntryFormat.Float))
            {
                if (entry is float
                    || entry is double)
                {
                    goValue = true;
                }
                else
                {
                    goValue = false;
                }
            }

            // The text is written whatever the type check gave, so a mismatched value is still
            // shown; entry must be non-null because ToString is called on it.
            this.tbUserNesentry.Text = entry.ToString();

            return goValue;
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
            // Applies a newly constructed UITheme, so the dialog starts with that type's default
            // colours until updateUserTheme is called again.
            updateUserTheme(new SyvoMex.Model.Themes.UITheme());
        }

        public void localizeComponents()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);

            this.Title = LibLocalization.getInstance().TranslationDictionnary.get("Generic_EditEntry");

            if (this.format.Equals(enuEntryFormat.Float))
            {
                this.tbUserDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("DialogEditString_EditEntry_Float_Message");
            }
            else
            {
                this.tbUserDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("DialogEditString_EditEntry_Number_Message");
            }
            this.btnOK.Content = LibLocalization.getInstance().TranslationDictionnary.get("Generic_OK");
            this.btnCancel.Content = LibLocalization.getInstance().TranslationDictionnary.get("Generic_Cancel");
        }

        #endregion UserControlBase

        #region IUserTheme

        public void updateUserTheme(UserTheme theme)
        {
            // A full UserTheme is reduced to its main section and handled by the UITheme overload.
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            this.tbUserDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            // The buttons swap the window's colours, using the background as text and the main
            // text colour as fill, so they stand out against the grid.
            this.btnOK.Foreground = ColorAdapter.getBrush(uitheme.background);
            this.btnOK.Background = ColorAdapter.getBrush(uitheme.text_main);
            this.btnOK.BorderBrush = ColorAdapter.getBrush(uitheme.background);

            this.btnCancel.Foreground = ColorAdapter.getBrush(uitheme.background);
            this.btnCancel.Background = ColorAdapter.getBrush(uitheme.text_main);
            this.btnCancel.BorderBrush = ColorAdapter.getBrush(uitheme.background);
        }

        #endregion IUserTheme

        public enum enuEntryFormat
        {
            Decimal,
            Float
        }
    }
}
