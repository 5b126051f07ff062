/*
 * Provides a pinnable panel that locks or unlocks an NFC tag, lets the user edit the password and
 * pack values used for it, and shows the outcome. The lock and unlock buttons each build a
 * security-info object through getSecurityInformations and hand it to one shared BackgroundWorker.
 * The worker's completion handler, which runs back on the UI thread, turns the result into a
 * notification or an error wizard. The secure-element button opens a dialog prefilled with the
 * current values, and that dialog's callback writes any edits into the user configuration and
 * saves them. Theme colours are applied when the panel is built and again whenever updateUserTheme
 * is called.
 */
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Tools;
using BraviRen.Components.Basics;
using SyvoMex.Icons;
using System.ComponentModel;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Nfc;
using LanlaDor.Error;
using LanlaDor.Views.Dialog;
using LanlaDor.Configuration;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Dialog.WizardSheet;
using LanlaDor.Views.Hardware.ReadWrite;

namespace LanlaDor.Views.Hardware.Tags
{
    public partial class UcTagNfcLocker : UserControl, IUserControlBase, IUserTheme, IPinnableControl
    {
        /// <summary>
        /// Fallback password that getSecurityInformations uses when the user configuration holds a
        /// null password.
        /// </summary>
        private const string STR_DEFAULT_PASSWORD = "11223345";
        /// <summary>
        /// Fallback pack value that getSecurityInformations uses when the user configuration holds
        /// a null pack.
        /// </summary>
        private static string STR_DEFAULT_PACK = "FAFB";
        /// <summary>
        /// Set and read only through the IPinnableControl members below; nothing else in this class
        /// changes it.
        /// </summary>
        private bool m_bIsComponentPinned;
        /// <summary>
        /// Both circle buttons are created in code rather than in XAML, so they are null until
        /// initializeInternalComponents runs, and localizeComponents and updateUserTheme depend on
        /// them.
        /// </summary>
        private CircleButton m_btnCheckState;
        private CircleButton m_btnSecureElement;
        private string m_strHardwareName = string.Empty;
        /// <summary>
        /// One worker is shared by lock and unlock, and the IsBusy checks in both click handlers
        /// keep it to a single run at a time.
        /// </summary>
        private BackgroundWorker workerWritePassword = new();
        public UcTagNfcLocker()
        {
            // The order matters: InitializeComponent creates the XAML elements such as wTitle, the
            // next call creates the circle buttons, and localizeComponents then sets texts on
            // both.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #region Components Initialization

        public void initializeInternalComponents()
        {
            wTitle.setPictogram(SegeoPictogram.Lock);
            wTitle.evUnpin += WTitle_evUnpin;
            m_btnSecureElement = new CircleButton();
            m_btnSecureElement.setPictogram(SegeoPictogram.Certificate);
            m_btnSecureElement.evCircleButtonClick += M_btnSecureElement_evCircleButtonClick;
            m_btnCheckState = new CircleButton();
            m_btnCheckState.setPictogram(SegeoPictogram.RepeatAll);
            m_btnCheckState.evCircleButtonClick += M_btnCheckState_evCircleButtonClick;
            sectionParameters.addFeatures(m_btnSecureElement);
            sectionParameters.addFeatures(m_btnCheckState);
            workerWritePassword.DoWork += WorkerWritePassword_DoWork;
            workerWritePassword.ProgressChanged += WorkerWritePassword_ProgressChanged;
            workerWritePassword.RunWorkerCompleted += WorkerWritePassword_RunWorkerCompleted;
            // Set before any run starts, so the worker may call ReportProgress without
            // BackgroundWorker throwing InvalidOperationException.
            workerWritePassword.WorkerReportsProgress = true;
            // Applied last, because updateUserTheme also colours the two circle buttons created
            // just above.
            updateUserTheme(Configuration.DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            wTitle.setTitle(Properties.Resources.UcTagNfcLocker_wTitle);
            sectionParameters.setSectionName(Properties.Resources.UcTagNfcLocker_SectionPasswordManagement);
            sectionController.setSectionName(Properties.Resources.UcTagNfcLocker_SectionController);
            m_btnSecureElement.setTooltipTitle(Properties.Resources.UcTagNfcLocker_btnSecureElement);
            m_btnSecureElement.setTooltipExplanation(Properties.Resources.UcTagNfcLocker_btnSecureElement_explanation);
            m_btnCheckState.setTooltipTitle(Properties.Resources.UcTagNfcLocker_btnCheckState);
            m_btnCheckState.setTooltipExplanation(Properties.Resources.UcTagNfcLocker_btnCheckState_explanation);
        }

        #endregion

        #region IUserTheme

        /// <summary>
        /// Uses only the component part of the full user theme.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            // In each tag widget, the outer ellipse and the button text and borders take
            // text_main, while the inner ellipse, the pictogram and the state text take the
            // background colour.
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
            sectionParameters.updateUserTheme(uitheme);
            sectionController.updateUserTheme(uitheme);
            m_btnSecureElement.updateUserTheme(uitheme);
            m_btnCheckState.updateUserTheme(uitheme);
            #region UcTagWidget
            elOuter.Fill = ColorAdapter.getBrush(uitheme.text_main);
            elInner.Fill = ColorAdapter.getBrush(uitheme.background);
            lblPictoStateTag.Foreground = ColorAdapter.getBrush(uitheme.background);
            tbTagStateDisplay.Foreground = ColorAdapter.getBrush(uitheme.background);
            #endregion
            #region State panel ON
            btnLock.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnLock.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
            btnLock.Background = ColorAdapter.getBrush(uitheme.background);
            elStateOnOuter.Fill = ColorAdapter.getBrush(uitheme.text_main);
            elStateOnInner.Fill = ColorAdapter.getBrush(uitheme.background);
            lbSteteOnlPictoStateTag.Foreground = ColorAdapter.getBrush(uitheme.background);
            tbFroceOn.Foreground = ColorAdapter.getBrush(uitheme.background);
            #endregion
            #region State panel OFF
            btnUnlock.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnUnlock.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
            btnUnlock.Background = ColorAdapter.getBrush(uitheme.background);
            elStateOffOuter.Fill = ColorAdapter.getBrush(uitheme.text_main);
            elStateOffInner.Fill = ColorAdapter.getBrush(uitheme.background);
            lbSteteOfflPictoStateTag.Foreground = ColorAdapter.getBrush(uitheme.background);
            tbFroceOff.Foreground = ColorAdapter.getBrush(uitheme.background);
            #endregion
        }
        #endregion

        #region IUnpinnableControl
        /// <summary>
        /// Raised from WTitle_evUnpin when the title bar's unpin event fires.
        /// </summary>
        public event PinApplicationEventHandler evUnpinApplication;

        public bool isComponentPinned()
        {
            return m_bIsComponentPinned;
        }

        public void setComponentPinState(bool bPinState)
        {
            m_bIsComponentPinned = bPinState;
        }
        #endregion

        public string StrHardwareName { get => m_strHardwareName; set => m_strHardwareName = value; }

        /// <summary>
        /// Backgroundworker write, function DoWork.
        /// </summary>
        private void WorkerWritePassword_DoWork(object sender, DoWorkEventArgs e) 
        {
            e.Result = false;
        }

        /// <summary>
        /// Backgroundworker write, function ProgressChanged
        /// </summary>
        private void WorkerWritePassword_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// Backgroundworker write, function RunWorkerCompleted.
        /// </summary>
        private void WorkerWritePassword_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A bool true result gives an information notice, and a bool false gives an error
            // notice. A BaseError opens the error wizard, and any other value, including null,
            // falls through to the failure notice.
            if (e.Result is bool)
            {
                #region Operation successful
                if ((bool)e.Result)
                {
                    // The using block disposes the notification once notifyUser returns.
                    using (NotificationWindow notification = new NotificationWindow(EnuNotificationLevel.Information))
                    {
                        notification.setMessage(Properties.Resources.NotificationWindow_AuthenticationWriteSuccess);
                        notification.notifyUser();
                    }
                }
                else
                {
                    using (NotificationWindow notification = new NotificationWindow(EnuNotificationLevel.Error))
                    {
                        notification.setMessage(Properties.Resources.NotificationWindow_AuthenticationWriteFailed);
                        notification.notifyUser();
                    }
                }
            }
                #endregion
            else 
            {
                if (e.Result is BaseError)
                {
                    #region Error handling
                    // The is check above guarantees that this as cast is not null.
                    BaseError error = e.Result as BaseError;
                    var wizard = WizardFactory.getInstance().getErrorDisplay(error);
                    // ShowDialog blocks the UI thread until the user closes the error wizard.
                    wizard.ShowDialog();
                    #endregion
                }
                else
                {
                    #region Operation not successfull
                    using (NotificationWindow notification = new NotificationWindow(EnuNotificationLevel.Error))
                    {
                        notification.setMessage(Properties.Resources.NotificationWindow_AuthenticationWriteFailed);
                        notification.notifyUser();
                    }
                    #endregion
                }
            }
        }

        #region Event from Components

        /// <summary>
        /// Get security informations giving by user or default value
        /// </summary>
        /// <returns></returns>
        private NfcSecurityInfos getSecurityInformations()
        {
            // Each field starts from its default and is replaced independently. For example, a
            // configured password with a null pack gives the user's password with the default
            // pack. An empty string counts as set; only null falls back to the default.
            NfcSecurityInfos infos = new NfcSecurityInfos();

            infos.sPassword = STR_DEFAULT_PASSWORD;
            infos.sPack = STR_DEFAULT_PACK;

            if (Configuration.DmConfiguration.getInstance().CfgUser.NfcSecureElement.sPassword != null)
            {
                infos.sPassword = Configuration.DmConfiguration.getInstance().CfgUser.NfcSecureElement.sPassword;
            }
            if(Configuration.DmConfiguration.getInstance().CfgUser.NfcSecureElement.sPack != null)
            {
                infos.sPack = Configuration.DmConfiguration.getInstance().CfgUser.NfcSecureElement.sPack;
            }
            return infos;
        }

        /// <summary>
        /// Event on unpin component
        /// </summary>
        /// <param name="sender"></param>
        private void WTitle_evUnpin(object sender)
        {
            // Passes the same tag-locker key in both key positions, with null as the last
            // argument.
            evUnpinApplication?.Invoke(this, UcReadWriteMain.KEY_CONFIGURATION_TAG_LOCKER, UcReadWriteMain.KEY_CONFIGURATION_TAG_LOCKER, null);
        }

        /// <summary>
        /// Event on btnLock, execute write command for lock tag.
        /// </summary>
        private void BtnLock_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A click while a write is still running is ignored rather than queued; calling
            // RunWorkerAsync on a busy worker would throw InvalidOperationException.
            if (workerWritePassword.IsBusy)
                return;

            NfcSecurityInfos infos = getSecurityInformations();
            // The flag value is the only difference between the lock and unlock requests: true
            // here, false in BtnUnlock_Click.
            infos.bEnableAuthenticationLastState = true;
            // infos reaches the DoWork handler as e.Argument.
            workerWritePassword.RunWorkerAsync(infos);
        }

        /// <summary>
        /// Event on btnUnlock, execute write command for unlock tag.
        /// </summary>
        private void BtnUnlock_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Same busy guard as BtnLock_Click, so a pending lock and unlock cannot overlap.
            if (workerWritePassword.IsBusy)
                return;
            NfcSecurityInfos infos = getSecurityInformations();
            infos.bEnableAuthenticationLastState = false;
            workerWritePassword.RunWorkerAsync(infos);
        }
        #endregion

        /// <summary>
        /// Event from dialog password user to configure secure element field.
        /// </summary>
        private void M_btnSecureElement_evCircleButtonClick(object sender)
        {
            // The dialog receives the effective values, so it shows the defaults whenever the
            // configuration holds null fields.
            NfcSecurityInfos infos = getSecurityInformations();

            // DialogNfcSecureElement_NotifyObjectUpdated is passed to the dialog as its callback
            // for handing back the edited values.
            DialogNfcSecureElement nfcLocker = DialogFactory.getInstance().getNfcSecureElement(DialogNfcSecureElement_NotifyObjectUpdated, infos.sPassword, infos.sPack);
            nfcLocker.ShowDialog();
        }

        /// <summary>
        /// Event on check state button.
        /// </summary>
        private void M_btnCheckState_evCircleButtonClick(object sender)
        {
        }

        /// <summary>
        /// Get back data of secure element configuration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="target"></param>
        private void DialogNfcSecureElement_NotifyObjectUpdated(object sender, object target)
        {
            // Targets that are not NfcSecurityInfos are ignored, so the stored configuration is
            // left unchanged.
            if (target is NfcSecurityInfos)
            {
                NfcSecurityInfos infos = target as NfcSecurityInfos;
                // Both fields are overwritten before saving. If the dialog returns a null field,
                // getSecurityInformations falls back to that field's default on the next read.
                Configuration.DmConfiguration.getInstance().CfgUser.NfcSecureElement.sPassword = infos.sPassword;
                Configuration.DmConfiguration.getInstance().CfgUser.NfcSecureElement.sPack = infos.sPack;
                // Persists the new values, so later lock and unlock requests and later dialog
                // openings use them.
                Configuration.DmConfiguration.getInstance().CfgUser.saveNfcSecureElement();
            }
        }
    }
}
