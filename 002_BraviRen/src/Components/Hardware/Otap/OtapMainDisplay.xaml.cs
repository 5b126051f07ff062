/*
 * Hosts a WPF panel that walks the user through three steps: choose a ZIP package, choose tags,
 * then start the OTAP run. The panels for the later steps are enabled one at a time. The chosen
 * path lives in m_targetOtapFile, and the step lives in m_currentPanelState. That step is
 * re-applied after every theme change, because the theme code overwrites the button colours that
 * the step logic greys out. Navigation and the start action are not handled here: clicks raise
 * evChangeRequest with a page key, or evOtapRequest with the file path. Progress and tag-counter
 * updates are posted through the Dispatcher, so callers on other threads can use them.
 */
using BraviRen.Tools;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System;

namespace BraviRen.Components.Hardware.Otap
{
    /// <summary>
    /// Logique d'interaction pour OtapMainDisplay.xaml
    /// </summary>
    public partial class OtapMainDisplay : UserControl, IUserControlBase, IUserTheme
    {
        /// <summary>
        /// Page keys sent through evChangeRequest. The cart button and the tag-select button both
        /// send KEY_TAG_CART.
        /// </summary>
        public static readonly string KEY_TAG_CART = "tagcart";
        public static readonly string KEY_SETTINGS = "settings";
        public static readonly string KEY_HELP = "help";
        public static readonly string KEY_HELP_INSTALL = "install";

        private const string KEY_NOT_READY = "Not Ready";
        private const string KEY_READY = "Ready for OTAP";

        /// <summary>
        /// An empty string means no file has been chosen yet, which is what IsOtapFile tests. Only
        /// btnAddFile_Click sets this field.
        /// </summary>
        private string m_targetOtapFile = string.Empty;
        /// <summary>
        /// Holds the last applied theme colours. setComponentState and setStateReadyOtap read it to
        /// restore theme brushes after greying or error colouring.
        /// </summary>
        private UITheme m_uiCurrent = new UITheme();

        public bool IsOtapFile
        {
            get
            {
                return !m_targetOtapFile.Equals(string.Empty);
            }
        }

        public string TargetOtapFile
        {
            get
            {
                return m_targetOtapFile;
            }
        }

        /// <summary>
        /// WaitValidFile disables the tag and start panels, OtapFileSelected enables only the tag
        /// panel, and Full enables both. Inside this control only WaitValidFile and
        /// OtapFileSelected are ever requested, so Full comes from outside callers of
        /// setComponentState.
        /// </summary>
        public enum StateOtapController
        {
            WaitValidFile,
            OtapFileSelected,
            Full
        };

        public event ChangePageRequestEventHandler evChangeRequest;
        /// <summary>
        /// Raised with the selected path and an empty string as the last argument.
        /// </summary>
        public event StartOtapRequest evOtapRequest;

        /// <summary>
        /// Before any assignment this holds the enum default, WaitValidFile, which is what the
        /// first updateUserTheme call re-applies.
        /// </summary>
        private StateOtapController m_currentPanelState;

        public StateOtapController CurrentPanelState
        {
            get { return m_currentPanelState; }
        }

        public OtapMainDisplay()
        {
            this.InitializeComponent();

            // InitializeComponent must run first because both setup methods touch the named XAML
            // elements.
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void initializeInternalComponents()
        {
            // The theme is applied first so that m_uiCurrent holds real colours before
            // setStateReadyOtap and setComponentState read it.
            updateUserTheme(new UserTheme());
            setStateReadyOtap(false);
            setComponentState(StateOtapController.WaitValidFile);
            progressOtap.Visibility = Visibility.Hidden;
            // Range 0 to 100 matches the clamping in updateOtapInformations.
            progressOtap.Maximum = 100;
            progressOtap.Minimum = 0;
        }

        public void localizeComponents()
        {
            // The locale is taken from the current thread culture before any lookup, so every
            // string below uses it.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            btnCart.ToolTip = LibLocalization.getInstance().TranslationDictionnary.get("OtapMainDisplay_btnCart_tooltip");
            btnConfig.ToolTip = LibLocalization.getInstance().TranslationDictionnary.get("OtapMainDisplay_btnConfig_tooltip");
            btnHelp.ToolTip = LibLocalization.getInstance().TranslationDictionnary.get("OtapMainDisplay_btnHelp_tooltip");
            btnAddFile.Content = LibLocalization.getInstance().TranslationDictionnary.get("OtapMainDisplay_tbPictoSelectFile_tooltip");
            btnTagsSelect.Content = LibLocalization.getInstance().TranslationDictionnary.get("OtapMainDisplay_tbPictoSelectTags_tooltip");
            btnOtap.Content = LibLocalization.getInstance().TranslationDictionnary.get("OtapMainDisplay_tbOtap_tooltip");

            // The startup status text is not-ready, the same key setStateReadyOtap(false) writes.
            tbState.Text = LibLocalization.getInstance().TranslationDictionnary.get("OtapMainDisplay_tbState_Notready");
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Only the component part of the user theme is used for this control.
            this.updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);

            btnCart.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnConfig.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnHelp.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            tbPictoSelectFile.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            // Each step button inverts the theme: text colour as its background and background
            // colour as its text.
            btnAddFile.Background = ColorAdapter.getBrush(uitheme.text_main);
            btnAddFile.Foreground = ColorAdapter.getBrush(uitheme.background);
            rectTransition01.Fill = ColorAdapter.getBrush(uitheme.text_main);

            tbPictoSelectTags.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnTagsSelect.Background = ColorAdapter.getBrush(uitheme.text_main);
            btnTagsSelect.Foreground = ColorAdapter.getBrush(uitheme.background);
            rectTransition02.Fill = ColorAdapter.getBrush(uitheme.text_main);

            tbOtap.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnOtap.Background = ColorAdapter.getBrush(uitheme.text_main);
            btnOtap.Foreground = ColorAdapter.getBrush(uitheme.background);
            rectSep.Fill = ColorAdapter.getBrush(uitheme.text_main);

            tbPictoState.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbState.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            tbCurrentInfos.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbTagCounter.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            this.m_uiCurrent = new UITheme(uitheme);
            // The lines above give btnTagsSelect and btnOtap theme foregrounds even when their
            // panels are disabled. Re-applying the current step greys them again.
            setComponentState(m_currentPanelState);
        }

        public void setComponentState(StateOtapController state)
        {
            // A value outside the three members falls back to the WaitValidFile look, yet the
            // passed value is still the one stored at the end.
            if (state.Equals(StateOtapController.Full))
            {
                stackedTagsSelect.IsEnabled = true;
                stackedOtap.IsEnabled = true;

                btnTagsSelect.Foreground = ColorAdapter.getBrush(this.m_uiCurrent.background);
                btnOtap.Foreground = ColorAdapter.getBrush(this.m_uiCurrent.background);
            }
            else if (state.Equals(StateOtapController.WaitValidFile))
            {
                stackedTagsSelect.IsEnabled = false;
                stackedOtap.IsEnabled = false;

                btnTagsSelect.Foreground = Brushes.Gray;
                btnOtap.Foreground = Brushes.Gray;
            }
            else if (state.Equals(StateOtapController.OtapFileSelected))
            {
                stackedTagsSelect.IsEnabled = true;
                stackedOtap.IsEnabled = false;

                btnTagsSelect.Foreground = ColorAdapter.getBrush(this.m_uiCurrent.background);
                btnOtap.Foreground = Brushes.Gray;
            }
            else
            {
                setComponentState(StateOtapController.WaitValidFile);
            }

            m_currentPanelState = state;
        }

        /// <summary>
        /// True shows a checkmark in the main text colour and hides the install-help button. False
        /// shows an error badge in the error colour and reveals that button. Within this control
        /// only false is passed.
        /// </summary>
        public void setStateReadyOtap(bool stateReady)
        {
            if (stateReady)
            {
                tbPictoState.Text = SegeoPictogram.StatusCircleCheckmark.StrValue;
                tbState.Text = LibLocalization.getInstance().TranslationDictionnary.get("OtapMainDisplay_tbState_Ready");
                tbPictoState.Foreground = ColorAdapter.getBrush(this.m_uiCurrent.text_main);
                tbState.Foreground = ColorAdapter.getBrush(this.m_uiCurrent.text_main);
                btnHelpInstall.Visibility = Visibility.Hidden;
            }
            else
            {
                tbPictoState.Text = SegeoPictogram.ErrorBadge.StrValue;
                tbState.Text = LibLocalization.getInstance().TranslationDictionnary.get("OtapMainDisplay_tbState_Notready");
                tbPictoState.Foreground = ColorAdapter.getBrush(this.m_uiCurrent.level_error);
                tbState.Foreground = ColorAdapter.getBrush(this.m_uiCurrent.level_error);
                btnHelpInstall.Visibility = Visibility.Visible;
                btnHelpInstall.Foreground = ColorAdapter.getBrush(this.m_uiCurrent.level_error);
            }
        }

        public void updateTotalTagProgression(int current, int max)
        {
            // Posted at ApplicationIdle, so the label changes once the UI thread is idle. For
            // example, (3, 10) displays "Tag (3/10)"; this label text is not localized.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new System.Action(() =>
            {
                tbTagCounter.Text = string.Format("Tag ({0}/{1})", current, max);
            }));
        }

        /// <summary>
        /// The default of -1 hides the progress bar.
        /// </summary>
        public void updateOtapInformations(string message, int progressPurcentage = -1)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new System.Action(() =>
            {
                // A null or empty message keeps the previous text, so a caller can update only the
                // progress.
                if (message != null && !message.Equals(string.Empty))
                {
                    tbCurrentInfos.Text = message;
                }

                if (progressPurcentage < 0)
                {
                    progressOtap.Visibility = Visibility.Hidden;
                }
                else
                {
                    progressOtap.Visibility = Visibility.Visible;
                    // Only the upper end is clamped. For example, 130 shows as 100, 0 to 100 show
                    // as given, and any negative value took the hidden branch above.
                    progressOtap.Value = Math.Min(progressPurcentage, 100);
                }
            }));
        }

        private void btnAddFile_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog();
            // Only .zip files are offered. If the dialog is cancelled, the previous file and step
            // stay unchanged.
            dialog.Filter = "ZIP Files | *.zip";
            var result = dialog.ShowDialog();
            if (result == true)
            {
                string filename = dialog.FileName;
                this.m_targetOtapFile = filename;
                // Choosing a file always sets the step to OtapFileSelected, so a new file chosen
                // from the Full step disables the start panel again.
                setComponentState(StateOtapController.OtapFileSelected);
            }
        }

        private void btnTagsSelect_Click(object sender, RoutedEventArgs e)
        {
            // Goes to the same page as the cart button.
            evChangeRequest?.Invoke(this, KEY_TAG_CART);
        }

        private void btnOtap_Click(object sender, RoutedEventArgs e)
        {
            // The path is passed without a check here. The start panel is only enabled in the Full
            // step, which in practice follows a file selection.
            evOtapRequest?.Invoke(this, this.m_targetOtapFile, string.Empty);
        }

        private void btnCart_Click(object sender, RoutedEventArgs e)
        {
            evChangeRequest?.Invoke(this, KEY_TAG_CART);
        }

        private void btnConfig_Click(object sender, RoutedEventArgs e)
        {
            evChangeRequest?.Invoke(this, KEY_SETTINGS);
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            evChangeRequest?.Invoke(this, KEY_HELP);
        }

        private void btnHelpInstall_Click(object sender, RoutedEventArgs e)
        {
            // Only shown while setStateReadyOtap(false) is in effect.
            evChangeRequest?.Invoke(this, KEY_HELP_INSTALL);
        }
    }
}
