/*
 * Connects a TagNfcLocker panel to the NFC reader. A read-lock request asks the reader whether the
 * tag is locked and shows locked, unlocked, error or unknown. A write-lock request passes the
 * panel's NfcSecurityInfos to a single reused background worker, which calls enablePassword. When
 * that worker completes, a negative reader status shows a warning popup. Any other outcome
 * re-reads the lock state and confirms with an information popup. The unpin button and the pin
 * flag behave as in the other NFC views.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using BraviRen;
using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration;
using BraviRen.Dialog;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Nfc;
using SelsaVio.Controller;
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace SelsaVio.Views
{
    /// <summary>
    /// Logique d'interaction pour NfcLocker.xaml
    /// </summary>
    public partial class NfcLocker : UserControl, IUserControlBase, IUserTheme, IPinnableControl
    {
        private bool m_bPinnedComponent = false;
        public event PinApplicationEventHandler evUnpinApplication;
        /// <summary>
        /// Created by the field initializer, so it already exists when initializeInternalComponents
        /// subscribes to it and adds it to the grid.
        /// </summary>
        TagNfcLocker locker = new TagNfcLocker();
        BackgroundWorker workerLocker = new BackgroundWorker();
        private Window m_owner = null;

        public NfcLocker(Window parent = null)
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
            // m_owner is assigned last here, so it is still null while
            // initializeInternalComponents and localizeComponents run.
            m_owner = parent;
        }

        public void setRowReaderVisible(bool _bVisible)
        {
            if (_bVisible)
            {
                GridLength newHeight = new GridLength(60, GridUnitType.Pixel);
                this.colHeader.Height = newHeight;
            }
            else
            {
                GridLength newHeight = new GridLength(0, GridUnitType.Pixel);
                this.colHeader.Height = newHeight;
            }
        }
        
        public void initializeInternalComponents()
        {
            this.setRowReaderVisible(false);
            this.setUnpinButtonVisible(false);
            this.btnUnpin.evCircleButtonClick += BtnUnpin_evCircleButtonClick;
            this.btnUnpin.setPictogram(SegeoPictogram.Unpin);
            this.locker.evReadLock += Locker_evReadLock;
            this.locker.evWriteLock += Locker_evWriteLock;
            this.gridComponent.Children.Add(this.locker);
            // The same worker is reused for every write, with its handlers attached once here;
            // Locker_evWriteLock therefore has to refuse a new request while this one is busy.
            workerLocker = new BackgroundWorker();
            workerLocker.WorkerReportsProgress = true;
            workerLocker.WorkerSupportsCancellation = true;
            this.workerLocker.RunWorkerCompleted += WorkerLocker_RunWorkerCompleted;
            this.workerLocker.ProgressChanged += WorkerLocker_ProgressChanged;
            this.workerLocker.DoWork += WorkerLocker_DoWork;

        }
        private void WorkerLocker_DoWork(object sender, DoWorkEventArgs e)
        {
            // On a wrong argument no Result is set, so the completion handler skips its tuple
            // check and goes straight to the state refresh and the success popup.
            if (!(e.Argument is NfcSecurityInfos)) return;

            NfcSecurityInfos securityInfos = e.Argument as NfcSecurityInfos;
            // Item3 carries the reader's status of the write, negative when the tag was not written.
            Tuple<string, string, long> done = new Tuple<string, string, long>(string.Empty, string.Empty, 0);
            try
            {
                // Write the new state
                Tuple<bool, long> written = NFCReaderController.getInstance().enablePassword(
                    securityInfos.bEnableAuthenticationLastState,
                    securityInfos.sPassword,
                    securityInfos.sPack);
                // Only the reader's status (Item2) is kept, in Item3; Item1 of the enablePassword
                // result is not consulted.
                done = new Tuple<string, string, long>(string.Empty, string.Empty, written.Item2);
            }
            catch (Exception ex)
            {
                // -1 makes the completion handler take its warning branch, so a thrown exception
                // reads the same as a status the reader reported as negative.
                done = new Tuple<string, string, long>(string.Empty, string.Empty, -1);
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }

            e.Result = done;
        }
        private void WorkerLocker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void WorkerLocker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if(e.Result is Tuple<string, string, long>)
            {
                Tuple<string, string, long> result = e.Result as Tuple<string, string, long>;
                // For example, with -1 from the catch in WorkerLocker_DoWork, the warning popup is
                // shown and the method returns without re-reading the lock state.
                if (result.Item3 < 0)
                {
                    using (NotificationPopup popup = new NotificationPopup(EnuPopupNotificationLevel.Warning))
                    {
                        string title = LibLocalization.getInstance().TranslationDictionnary.get("NfcConfiguration_tag_not_written_only_210");
                        popup.setMessage(title);
                        popup.notifyUser();
                    }

                    return;
                }
            }
            // Reached for a status of 0 or more, or a non-tuple Result; the tag is re-read so the
            // panel shows the state actually stored on the tag rather than the requested one.
            updateCurrentState();
            using (NotificationPopup popup = new NotificationPopup(EnuPopupNotificationLevel.Information))
            {
                string title = LibLocalization.getInstance().TranslationDictionnary.get("NfcConfiguration_tag_written");
                popup.setMessage(title);
                popup.notifyUser();
            }
        }

        public void localizeComponents()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(
                System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            this.btnUnpin.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin"));
            this.btnUnpin.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin_explain"));
        }

        /// <summary>
        /// Only si reaches the worker; the state to write comes from its
        /// bEnableAuthenticationLastState, not from lockedState.
        /// </summary>
        private void Locker_evWriteLock(object sender, bool lockedState, NfcSecurityInfos si)
        {
            // RunWorkerAsync on a busy BackgroundWorker throws InvalidOperationException, so a
            // request that arrives during a write is dropped instead.
            if (this.workerLocker.IsBusy) return;
            this.workerLocker.RunWorkerAsync(si);
        }
        private void Locker_evReadLock(object sender)
        {
            updateCurrentState();
        }

        /// <summary>
        /// Calls the reader synchronously on the caller's thread; Locker_evReadLock calls it from
        /// the UI event, and the completion handler calls it on the UI thread after a write.
        /// </summary>
        private void updateCurrentState()
        {
            try
            {
                bool? locked = NFCReaderController.getInstance().isLocked();
                // A null answer from isLocked maps to error, while an exception maps to unknown,
                // so the two failures stay distinguishable on the panel.
                if (locked == null)
                {
                    locker.setTagState(TagNfcLocker.eNfcLockedState.error);
                    return;
                }
                if ((bool)locked)
                {
                    locker.setTagState(TagNfcLocker.eNfcLockedState.locked);
                }
                else
                {
                    locker.setTagState(TagNfcLocker.eNfcLockedState.unlocked);
                }

            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                locker.setTagState(TagNfcLocker.eNfcLockedState.unknown);
            }
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            btnUnpin.updateUserTheme(uitheme);
            this.locker.updateUserTheme(uitheme);
        }

        public bool isComponentPinned()
        {
            return this.m_bPinnedComponent;
        }

        public void setComponentPinState(bool bPinState)
        {
            this.m_bPinnedComponent = bPinState;
        }

        public void setUnpinButtonVisible(bool _bVisible)
        {
            if (_bVisible)
            {
                this.btnUnpin.Visibility = Visibility.Visible;
            }
            else
            {
                this.btnUnpin.Visibility = Visibility.Collapsed;
            }
        }

        private void BtnUnpin_evCircleButtonClick(object sender)
        {
            // On renvoie ce qu on appel un event synchrone
            // Il révèle la demande de l'utilisateur d'unpin la solution
            // En la passant en argument on s'assure que la solution appelante est bien unpin
            if (evUnpinApplication != null)
            {
                evUnpinApplication(this, "", "", null);
            }
        }
    }
}
