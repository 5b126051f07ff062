/*
 * A single-line text editor window. The caller fills it with setEntry, opens it with ShowDialog
 * and reads getEntry afterwards. OK sets DialogResult to true and Cancel sets it to false, and
 * both then close the window. The constructor builds the XAML controls, paints them with the
 * default theme's main colors, and sets the title and captions from the shared localization
 * instance for the current thread culture. Either updateUserTheme overload can repaint the window
 * later.
 */
namespace BraviRen.Dialog
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    using BraviRen.Tools;

    using SyvoMex.Icons;
    using SyvoMex.Interfaces;
    using SyvoMex.Model.Themes;

    using BraviRen.Components.Basics;
    /// <summary>
    /// Logique d'interaction pour DialogEditString.xaml
    /// </summary>
    public partial class DialogEditString : Window, IUserControlBase, IUserTheme
    {


        /// <summary>
        /// Constructor
        /// </summary>
        public DialogEditString()
        {
            // InitializeComponent must run first because it creates the named controls that the
            // theme and localization steps write to; before it they are null.
            this.InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();        
        }


        /// <summary>
        /// Return string content
        /// </summary>
        /// <returns></returns>
        public string getEntry()
        {
            // Reads the box at the time of the call, and Cancel does not put back the text given
            // to setEntry, so only the ShowDialog result tells whether this value was accepted.
            return this.tbUserNesentry.Text;
        }


        /// <summary>
        /// Set Entry Text
        /// </summary>
        /// <param name="entry"></param>
        public void setEntry(string entry)
        {
            this.tbUserNesentry.Text = entry;
        }


        /// <summary>
        /// Handle ok button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // WPF only allows DialogResult to be set on a window opened with ShowDialog and throws
            // InvalidOperationException otherwise; the value set here becomes the return value of
            // ShowDialog.
            this.DialogResult = true;
            this.Close();
        }


        /// <summary>
        /// Handle cancel button clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }




        /// <summary>
        /// Initialize internal components
        /// </summary>
        public void initializeInternalComponents()
        {
            updateUserTheme(new UserTheme().main);
        }


        /// <summary>
        /// Localized compoonent at a given locale
        /// </summary>
        public void localizeComponents()
        {
            // Sets the locale on the shared LibLocalization singleton from the thread culture
            // name, such as fr-FR, so every other user of that instance now sees this locale as
            // well.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            this.Title = LibLocalization.getInstance().TranslationDictionnary.get("Generic_EditEntry");
            this.tbUserDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("DialogEditString_EditEntry_Message");
            this.btnOK.Content = LibLocalization.getInstance().TranslationDictionnary.get("Generic_OK");
            this.btnCancel.Content = LibLocalization.getInstance().TranslationDictionnary.get("Generic_Cancel");          
        }


        /// <summary>
        /// Update User Theme
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        /// <summary>
        /// Update User Theme
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            this.gridMain.Background = ColorAdapter.getBrush(uitheme.background);
            this.tbUserDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            // The buttons invert the label colors: text_main fills them and background colors
            // their caption and border, so dark background with light text gives light buttons
            // with dark captions.
            this.btnOK.Foreground = ColorAdapter.getBrush(uitheme.background);
            this.btnOK.Background = ColorAdapter.getBrush(uitheme.text_main);
            this.btnOK.BorderBrush= ColorAdapter.getBrush(uitheme.background);

            this.btnCancel.Foreground = ColorAdapter.getBrush(uitheme.background);
            this.btnCancel.Background = ColorAdapter.getBrush(uitheme.text_main);
            this.btnCancel.BorderBrush = ColorAdapter.getBrush(uitheme.background);
        }
    }
}
