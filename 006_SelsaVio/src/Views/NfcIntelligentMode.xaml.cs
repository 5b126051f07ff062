/*
 * Runs the read and write requests of a TagIntelligentMode editor against the NFC reader on
 * background workers, so the UI thread does not wait on the reader. A read request calls readJson
 * on the worker and, on completion, gives the first two returned strings back to the editor
 * through updateNfcConfiguration. A write request turns the editor's config and values into JSON,
 * and the worker then unwraps the config JSON to raw bytes and writes them to the tag. A popup
 * reports the outcome of the write. Each request builds a fresh worker unless the current one is
 * still busy, and the completion handler detaches its handlers from that worker. The unpin button
 * and the pin flag are kept here and reported through evUnpinApplication.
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
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Nfc;
using SelsaVio.Controller;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.ComponentModel;

namespace SelsaVio.Views
{
    /// <summary>
    /// Logique d'interaction pour NfcIntelligentMode.xaml
    /// </summary>
    public partial class NfcIntelligentMode : UserControl, IUserControlBase, IUserTheme, IPinnableControl
    {
        /// <summary>
        /// These first workers are never started; they exist so the IsBusy checks in the request
        /// handlers have an object to query before the first request arrives.
        /// </summary>
        private BackgroundWorker m_readWorker = new BackgroundWorker();
        private BackgroundWorker m_writeWorker = new BackgroundWorker();
        /// <summary>
        /// Built in initializeInternalComponents from m_owner and added as the only content this
        /// class puts into gridComponent.
        /// </summary>
        private TagIntelligentMode m_intelligentMode = null;
        private bool m_bIsPinned = false;
        private Window m_owner = null;
        public NfcIntelligentMode(Window parent = null)
        {
            InitializeComponent();
            // m_owner must be set before initializeInternalComponents runs, because that method
            // passes it to the TagIntelligentMode constructor; with these lines swapped the editor
            // would get a null owner.
            m_owner = parent;
            this.initializeInternalComponents();
            this.localizeComponents();
        }

        public void setRowReaderVisible(bool _bVisible)
        {
            if (_bVisible)
            {
                // A height of 60 pixels shows the reader header row and 0 collapses it;
                // initializeInternalComponents starts with it collapsed.
                GridLength newHeight = new GridLength(60, GridUnitType.Pixel);
                this.colHeader.Height = newHeight;
            }
            else
            {
                GridLength newHeight = new GridLength(0, GridUnitType.Pixel);
                this.colHeader.Height = newHeight;
            }
        }
        
        public event PinApplicationEventHandler evUnpinApplication;
        public bool isComponentPinned()
        {
            return this.m_bIsPinned;
        }

        public void setComponentPinState(bool bPinState)
        {
            m_bIsPinned = bPinState;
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
        public void initializeInternalComponents()
        {
            this.setRowReaderVisible(false);
            this.setUnpinButtonVisible(false);
            this.btnUnpin.evCircleButtonClick += BtnUnpin_evCircleButtonClick;
            this.btnUnpin.setPictogram(SegeoPictogram.Unpin);
            m_intelligentMode = new TagIntelligentMode(m_owner);
            m_intelligentMode.evReadRequestClickHandler += M_intelligentMode_evReadRequestClickHandler;
            m_intelligentMode.evWriteRequestClickHandler += M_intelligentMode_evWriteRequestClickHandler;
            this.gridComponent.Children.Add(m_intelligentMode);
        }

        public void localizeComponents()
        {
            // The LibLocalization instance's locale is switched to the current thread culture
            // before the tooltip strings are looked up, so they come back in that culture.
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(
                System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            this.btnUnpin.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin"));
            this.btnUnpin.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin_explain"));
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.btnUnpin.updateUserTheme(uitheme);
            this.m_intelligentMode.updateUserTheme(uitheme);
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.component);
        }

        private void M_intelligentMode_evReadRequestClickHandler(object sender)
        {
            if (this.m_readWorker.IsBusy)
            {
                // There is already a process in background... we are not allowed to do an other action
                return;
            }
            // A new worker per request pairs with the handler removal in
            // ReadWorker_RunWorkerCompleted, so each worker carries exactly one DoWork and one
            // completion handler.
            this.m_readWorker = new BackgroundWorker();
            this.m_readWorker.WorkerSupportsCancellation = true;
            this.m_readWorker.WorkerReportsProgress = true;
            this.m_readWorker.DoWork += ReadWorker_DoWork;
            this.m_readWorker.RunWorkerCompleted += ReadWorker_RunWorkerCompleted;
            this.m_readWorker.RunWorkerAsync();
        }
        private void M_intelligentMode_evWriteRequestClickHandler(object sender, object config, object values)
        {
            if (this.m_writeWorker.IsBusy)
            {
                // There is already a process in background... we are not allowed to do an other action
                return;
            }
            // A null config or values leaves the matching field at the NfcWritingItem default
            // instead of calling getJson.
            NfcWritingItem writeItem = new NfcWritingItem();
            if (config != null)
            {
                writeItem.jsonConfig = TagFactory.getInstance().getJson(config);
            }
            if (values != null)
            {
                writeItem.jsonValues = TagFactory.getInstance().getJson(values);
            }

            // The write worker is handed the item as its argument, so the JSON strings built here
            // on the UI thread are what WriteWorker_DoWork reads on the background thread.
            this.m_writeWorker = new BackgroundWorker();
            this.m_writeWorker.RunWorkerCompleted += WriteWorker_RunWorkerCompleted;
            this.m_writeWorker.DoWork += WriteWorker_DoWork;
            this.m_writeWorker.RunWorkerAsync(writeItem);
        }


        private void ReadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Starts from an empty tuple so that Result is always a tuple, even when readJson
            // throws; the editor then receives two empty strings.
            Tuple<string, string, long> jsonConfig = new Tuple<string, string, long>(string.Empty, string.Empty, 0);
            try
            {
                // This runs on the worker thread, so no UI element is touched here; the tuple is
                // applied to the editor in the completion handler on the UI thread.
                jsonConfig = NFCReaderController.getInstance().readJson();
            }
            catch (Exception ex) 
            {
                jsonConfig = new Tuple<string, string, long>(string.Empty, string.Empty, 0);
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }
            e.Result = jsonConfig;
        }


        private void ReadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.m_readWorker.DoWork -= ReadWorker_DoWork;
            this.m_readWorker.RunWorkerCompleted -= ReadWorker_RunWorkerCompleted;
            // The type check also covers a null Result; Item3 of the tuple is not passed on to the
            // editor.
            if (e.Result is Tuple<string, string, long>)
            {
                Tuple<string, string, long> result = e.Result as Tuple<string, string, long>;
                this.m_intelligentMode.updateNfcConfiguration(result.Item1, result.Item2);
            }
        }

        private void WriteWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // 0 means success; any other value is one of the NfcCoreAdapter codes set below.
            int result = 0;
            try
            {
                // If the argument is not an NfcWritingItem, nfcItem is null, the next access
                // throws, and the catch below turns it into NFC_JALNOTOR_EXCEPTION.
                NfcWritingItem nfcItem = e.Argument as NfcWritingItem;

                // Convert the config json to raw
                byte[] rawConfiguration =
                    JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper.ElasonWrapper.getInstance().unwrap(
                        nfcItem.jsonConfig,
                        JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper.ElasonWrapper.EnuCommandMode.rawOutput);
                // Only Item1 decides success here; the status in Item2 is not used.
                Tuple<bool, long> operationPass = NFCReaderController.getInstance().writeRawConfiguration(rawConfiguration);
                if (operationPass.Item1 == false)
                {
                    result = NfcCoreAdapter.NFC_WRITE_ERROR;
                }
            }
            catch (Exception ex)
            {
                result = NfcCoreAdapter.NFC_JALNOTOR_EXCEPTION;
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }

            e.Result = result;
        }
        private void WriteWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.m_writeWorker.RunWorkerCompleted -= WriteWorker_RunWorkerCompleted;
            this.m_writeWorker.DoWork -= WriteWorker_DoWork;
            // Only an int equal to 0 counts as success, so both NFC_WRITE_ERROR and
            // NFC_JALNOTOR_EXCEPTION lead to the error popup.
            if (e.Result is int && (int)e.Result == 0)
            {
                // Everything allright
                using (NotificationPopup popup = new NotificationPopup(EnuPopupNotificationLevel.Information))
                {
                    string title = LibLocalization.getInstance().TranslationDictionnary.get("NfcConfiguration_tag_written");
                    popup.setMessage(title);
                    popup.notifyUser();
                }
            }
            else
            {
                using (NotificationPopup popup = new NotificationPopup(EnuPopupNotificationLevel.Error))
                {
                    string title = LibLocalization.getInstance().TranslationDictionnary.get("NfcConfiguration_writting_problem");
                    popup.setMessage(title);
                    popup.notifyUser();
                }
            }
        }
    }
}
