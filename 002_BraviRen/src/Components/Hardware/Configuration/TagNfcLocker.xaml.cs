/*
 * A WPF panel that shows an NFC tag's lock state and lets the user ask for the tag to be locked,
 * unlocked or read. It does not talk to the tag itself: the lock and unlock buttons raise
 * evWriteLock with security infos, and the check button raises evReadLock. Whoever handles those
 * events reports the outcome back through setTagState. The password and pack come from two stored
 * fields, which the dialog or updateUserCredentials fill in, and getSecurityInformations falls
 * back to the constants for whichever one is empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using BraviRen.Dialog;
using BraviRen.Tools;
using BraviRen.Components.Basics;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Nfc;
using BraviRen.Components.Hardware.Configuration.NfcComponents;

namespace BraviRen.Components.Hardware.Configuration {
    /// <summary>
    /// Logique d'interaction pour TagNfcLocker.xaml
    /// </summary>
    public partial class TagNfcLocker : UserControl, IUserControlBase, IUserTheme {
        /// <summary>
        /// Fallback password that getSecurityInformations uses whenever no non-empty user password
        /// is stored.
        /// </summary>
        private const string STR_DEFAULT_PASSWORD = "11223345";
        /// <summary>
        /// Fallback pack, used in the same way when the stored user pack is null or empty.
        /// </summary>
        private static string STR_DEFAULT_PACK = "FAFB";

        private string m_strHardwareName = string.Empty;
        public string StrHardwareName { get => m_strHardwareName; set => m_strHardwareName = value; }

        /// <summary>
        /// The states setTagState can display, each one matched to its own pictogram and localized
        /// text.
        /// </summary>
        public enum eNfcLockedState {
            unknown,
            locked,
            unlocked,
            error
        }

        /// <summary>
        /// Feature buttons are created in code rather than XAML and added to the parameters section
        /// by initializeInternalComponents.
        /// </summary>
        private CircleButton m_btnCheckState;
        private CircleButton m_btnSecureElement;

        /// <summary>
        /// User-chosen credentials. An empty or null value means the matching default applies when
        /// security infos are built.
        /// </summary>
        private string m_userPassword = string.Empty;
        private string m_userPack = string.Empty;

        /// <summary>
        /// Order matters here. InitializeComponent creates the named XAML elements,
        /// initializeInternalComponents builds the buttons, and only then can localizeComponents
        /// set the buttons' tooltips.
        /// </summary>
        public TagNfcLocker() {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents() {
            wTitle.setPictogram(SegeoPictogram.Lock);
            wTitle.setUnpinButtonVisible(false);

            m_btnSecureElement = new CircleButton();
            m_btnSecureElement.setPictogram(SegeoPictogram.Certificate);
            m_btnSecureElement.evCircleButtonClick += M_btnSecureElement_evCircleButtonClick;

            m_btnCheckState = new CircleButton();
            m_btnCheckState.setPictogram(SegeoPictogram.RepeatAll);
            m_btnCheckState.evCircleButtonClick += M_btnCheckState_evCircleButtonClick;

            sectionParameters.addFeatures(m_btnSecureElement);
            sectionParameters.addFeatures(m_btnCheckState);

            // Applies a freshly built default theme so everything is coloured before any theme
            // arrives from outside. It also themes the two buttons, so it has to stay after they
            // are created.
            updateUserTheme(new UserTheme().component);
        }

        public void localizeComponents() {
            // Switches the dictionary to the current thread's culture before any lookup, so every
            // get below returns text in that culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            wTitle.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagNfcLocker_wTitle"));

            sectionParameters.setSectionName(LibLocalization.getInstance().TranslationDictionnary.get("UcTagNfcLocker_SectionPasswordManagement"));
            sectionController.setSectionName(LibLocalization.getInstance().TranslationDictionnary.get("UcTagNfcLocker_SectionController"));

            m_btnSecureElement.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagNfcLocker_btnSecureElement"));
            m_btnSecureElement.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagNfcLocker_btnSecureElement_explanation"));

            m_btnCheckState.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("UcTagNfcLocker_btnCheckState"));
            m_btnCheckState.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("UcTagNfcLocker_btnCheckState_explanation"));
        }

        /// <summary>
        /// Overload that themes the control from the component part of a full user theme.
        /// </summary>
        public void updateUserTheme(UserTheme theme) {
            updateUserTheme(theme.component);
        }
        /// <summary>
        /// Repaints the background, child widgets, the state indicator and the lock/unlock
        /// controller, using only the background and text_main colours.
        /// </summary>
        public void updateUserTheme(UITheme uitheme) {
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);

            wTitle.updateUserTheme(uitheme);
            m_btnCheckState.updateUserTheme(uitheme);
            m_btnSecureElement.updateUserTheme(uitheme);
            sectionParameters.updateUserTheme(uitheme);
            sectionController.updateUserTheme(uitheme);

            // State
            elOuter.Fill = ColorAdapter.getBrush(uitheme.text_main);
            elInner.Fill = ColorAdapter.getBrush(uitheme.background);
            lblPictoStateTag.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbTagStateDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            // Controlleur
            btnLock.Background = ColorAdapter.getBrush(uitheme.background);
            btnLock.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);

            btnUnlock.Background = ColorAdapter.getBrush(uitheme.background);
            btnUnlock.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);

            elStateOnOuter.Fill = ColorAdapter.getBrush(uitheme.text_main);
            elStateOnInner.Fill = ColorAdapter.getBrush(uitheme.background);
            lbSteteOnlPictoStateTag.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbFroceOn.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            elStateOffOuter.Fill = ColorAdapter.getBrush(uitheme.text_main);
            elStateOffInner.Fill = ColorAdapter.getBrush(uitheme.background);
            lbSteteOfflPictoStateTag.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbFroceOff.Foreground = ColorAdapter.getBrush(uitheme.text_main);
        }

        /// <summary>
        /// Starts from both defaults and replaces each field on its own. For example, an empty
        /// stored password with a stored pack "ABCD" gives the default password together with pack
        /// "ABCD".
        /// </summary>
        private NfcSecurityInfos getSecurityInformations() {
            NfcSecurityInfos result = new NfcSecurityInfos();
            result.sPassword = STR_DEFAULT_PASSWORD;
            result.sPack = STR_DEFAULT_PACK;

            if (m_userPassword != null && !m_userPassword.Equals(string.Empty)) {
                result.sPassword = m_userPassword;
            }
            if (m_userPack != null && !m_userPack.Equals(string.Empty)) {
                result.sPack = m_userPack;
            }
            return result;
        }

        /// <summary>
        /// An empty argument keeps the stored value, so an empty string cannot clear credentials
        /// back to the defaults. A null argument throws, because Equals is called on it.
        /// </summary>
        public void updateUserCredentials(string password,string pack) {
            if(!password.Equals(string.Empty)) {
                m_userPassword = password;
            }
            if (!pack.Equals(string.Empty)) {
                m_userPack = pack;
            }
        }

        /// <summary>
        /// Requests a lock by passing true both as the event argument and as
        /// bEnableAuthenticationLastState. The display does not change here; only setTagState
        /// updates it.
        /// </summary>
        private void BtnLock_Click(object sender, RoutedEventArgs e) {
            NfcSecurityInfos sec = getSecurityInformations();
            sec.bEnableAuthenticationLastState = true;
            evWriteLock?.Invoke(this, true, sec);
        }

        /// <summary>
        /// Mirror of the lock handler: false is sent in both places together with the same
        /// effective credentials.
        /// </summary>
        private void BtnUnlock_Click(object sender, RoutedEventArgs e) {
            NfcSecurityInfos sec = getSecurityInformations();
            sec.bEnableAuthenticationLastState = false;
            evWriteLock?.Invoke(this, false, sec);

        }

        /// <summary>
        /// Opens a modal dialog prefilled with the effective credentials, defaults included, so
        /// pressing OK without edits stores the defaults as user values. Cancel leaves the stored
        /// values as they were. Unlike updateUserCredentials, empty values returned from the dialog
        /// are stored, after which getSecurityInformations falls back to the defaults again.
        /// </summary>
        private void M_btnSecureElement_evCircleButtonClick(object sender) {
            NfcSecurityInfos security = getSecurityInformations();
            NfcPassword uc = new NfcPassword();
            uc.setValues(security);

            DialogOkCancel dialog = new DialogOkCancel(null) {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
            };
            dialog.addUserControl(uc);
            dialog.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("DialogFactory_PasswordRequired"));
            dialog.setOkButtonText(LibLocalization.getInstance().TranslationDictionnary.get("Generic_OK"));
            dialog.setPictogram(SegeoPictogram.Lock);

            if (dialog.ShowDialog() == true) {
                object userValues = uc.getValues();
                // Values are taken only when the dialog's control returns an NfcSecurityInfos; any
                // other result leaves the credentials unchanged.
                if (userValues is NfcSecurityInfos) {
                    NfcSecurityInfos sec = (userValues as NfcSecurityInfos);
                    m_userPassword = sec.sPassword;
                    m_userPack = sec.sPack;
                }
            }
        }

        /// <summary>
        /// Only raises the read request; the state that is read comes back through setTagState.
        /// </summary>
        private void M_btnCheckState_evCircleButtonClick(object sender) {
            evReadLock?.Invoke(this);
        }

        /// <summary>
        /// A value outside the four named states leaves both the pictogram and the text as they
        /// were.
        /// </summary>
        public void setTagState(eNfcLockedState state) {
            if (state.Equals(eNfcLockedState.unknown)) {
                lblPictoStateTag.Content = SegeoPictogram.StatusCircleQuestionMark.StrValue;
                tbTagStateDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("Generic_Unknown");
            }
            else if (state.Equals(eNfcLockedState.locked)) {
                lblPictoStateTag.Content = SegeoPictogram.Lock.StrValue;
                tbTagStateDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("Generic_Tag_Locked");
            }
            else if (state.Equals(eNfcLockedState.unlocked)) {
                lblPictoStateTag.Content = SegeoPictogram.Unlock.StrValue;
                tbTagStateDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("Generic_Tag_Unlock");
            }
            else if (state.Equals(eNfcLockedState.error)) {
                lblPictoStateTag.Content = SegeoPictogram.StatusCircleErrorX.StrValue;
                tbTagStateDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("Generic_Error");
            }
        }

        /// <summary>
        /// Raised by the lock and unlock buttons with the sender, the desired locked flag and the
        /// security infos.
        /// </summary>
        public event WriteLockStateEventHandler evWriteLock;

        /// <summary>
        /// Raised by the check-state button with only the sender.
        /// </summary>
        public event ReadLockStateEventhandler evReadLock;
    }
}
