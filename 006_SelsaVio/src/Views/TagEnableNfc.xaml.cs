/*
 * Hosts a TagEnableNfc view and carries out its read, write and watch requests against the
 * NFCReaderController singleton. Each accepted read or write runs on a new BackgroundWorker, and a
 * request is dropped while the previous worker of that kind is busy. The completion handlers
 * return the result to the view. A watch request subscribes to tag detection. Each detected tag is
 * then read, rewritten with the target enable state and read back, with UI changes queued through
 * the Dispatcher. Watching is paused during that sequence and resumed on every path, including
 * when an exception is thrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using BraviRen.Components.Basics;
using BraviRen.Components.Hardware.Configuration;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using SelsaVio.Controller;
using BraviRen;
using SyvoMex.Log;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace SelsaVio.Views
{
    public partial class NfcTagEnable : UserControl, IUserControlBase, IUserTheme, IUpdateComponent, IPinnableControl
    {
        /// <summary>
        /// A new worker replaces this one for each accepted read, so this first instance only
        /// answers the first IsBusy check. writeWorker below works the same way for writes.
        /// </summary>
        BackgroundWorker    readWorker = new BackgroundWorker();
        BackgroundWorker    writeWorker = new BackgroundWorker();

        /// <summary>
        /// Hosted enable/disable view; its three request events drive the reads, writes and watch
        /// handling below.
        /// </summary>
        TagEnableNfc        nfc = new TagEnableNfc();
        private bool        m_bPinnedState;
        /// <summary>
        /// Enable state written onto each detected tag. It is set only when a watch actually
        /// starts, so a new target takes effect only after the watch is stopped and started again.
        /// </summary>
        private bool        m_bTargetState;
        private Window      m_owner;
        /// <summary>
        /// Incremented on entry to NfcTagEnable_evTagDetected and decremented in its finally block;
        /// it is not read anywhere in this control.
        /// </summary>
        private int         reentrance = 0;

        public NfcTagEnable(Window parent = null)
        {
            this.InitializeComponent();

            initializeInternalComponents();
            localizeComponents();

            m_owner = parent;
        }

        public void setRowReaderVisible(bool _bVisible)
        {
            GridLength graduatedHeight;

            if (_bVisible)
            {
                graduatedHeight = new GridLength(60, GridUnitType.Pixel);
                colHeader.Height = graduatedHeight;
            }
            else
            {
                graduatedHeight = new GridLength(0, GridUnitType.Pixel);
                colHeader.Height = graduatedHeight;
            }
        }

        public void initializeInternalComponents()
        {
            btnUnpin.evCircleButtonClick += BtnUnpin_evCircleButtonClick;
            btnUnpin.setPictogram(SegeoPictogram.Unpin);
            this.setUnpinButtonVisible(false);

            // fire event check in thread.
            nfc.evReadNfcRequest += Nfc_evReadNfcRequest; ;
            nfc.evWriteNfcRequest += Nfc_evWriteNfcRequest; ;
            nfc.evWatchNfcrequest += Nfc_evWatchNfcrequest;
            this.setRowReaderVisible(false);

            // Stretching both ways lets the hosted view fill gridComponent.
            nfc.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            nfc.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            gridComponent.Children.Add(nfc);
        }

        public void localizeComponents()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            btnUnpin.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin"));
            btnUnpin.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin_explain"));
        }

        /*
         *      IPinnableControl
         */
        /// <summary>
        /// event thrown when the user ask the unpin function.
        /// The parent must manage the  creation of a new component and the deletion of the current
        /// </summary>
        public event PinApplicationEventHandler evUnpinApplication;

        public bool isComponentPinned()
        {
            return m_bPinnedState;
        }

        public void setComponentPinState(bool bPinState)
        {
            m_bPinnedState = bPinState;
        }

        /// <summary>
        /// event thrown when the user ask the unpin function.
        /// The parent must manage the  creation of a new component and the deletion of the current
        /// </summary>
        /// <param name="sender"></param>
        private void BtnUnpin_evCircleButtonClick(object sender)
        {
            // throw the event pin for the parent layout. Parent must manage this event 
            evUnpinApplication?.Invoke(this, "", "", null);
        }

        public void setUnpinButtonVisible(bool _bVisible)
        {
            if (_bVisible)
            {
                btnUnpin.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // Hidden, unlike Collapsed, keeps the button's space in the layout.
                btnUnpin.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void Nfc_evReadNfcRequest(object sender)
        {
            // A read still in progress makes this request a no-op; requests are not queued.
            if (readWorker.IsBusy)
            {
                return;
            }
            // Handlers go on the fresh worker; ReadWorker_RunWorkerCompleted removes them again
            // from the worker held in readWorker.
            readWorker = new BackgroundWorker();
            readWorker.RunWorkerCompleted += ReadWorker_RunWorkerCompleted;
            readWorker.DoWork += ReadWorker_DoWork;

            readWorker.RunWorkerAsync();
        }

        private void Nfc_evWriteNfcRequest(object sender, object config, object values)
        {
            // Same rule as reads: a write is ignored while the previous one is still running.
            if (writeWorker.IsBusy)
            {
                return;
            }

            // RunWorkerAsync takes a single argument, so config and values are packed into one
            // tuple and unpacked in WriteWorker_DoWork.
            var configValues = new Tuple<object, object>(config, values);

            writeWorker = new BackgroundWorker();
            writeWorker.RunWorkerCompleted += WriteWorker_RunWorkerCompleted;
            writeWorker.DoWork += WriteWorker_DoWork;

            writeWorker.RunWorkerAsync(configValues);
        }

        private void Nfc_evWatchNfcrequest(object sender, bool target_state_enable, bool state_watch)
        {
            // target_state_enable only matters when state_watch is true and no watch is running
            // yet.
            manageNfcReaderFunction(target_state_enable, state_watch);
        }

        private void manageNfcReaderFunction(bool target_state_enable, bool state_watch)
        {
            // Each branch first checks BNfcIsWatching. A start while the reader already watches
            // changes neither handlers nor target state, and a stop while idle does nothing.
            if (state_watch)
            {
                if (!NFCReaderController.getInstance().BNfcIsWatching)
                {
                    m_bTargetState = target_state_enable;
                    // Handlers are attached before startWatch, so a tag detected right after the
                    // start is not missed.
                    NFCReaderController.getInstance().evTagDetected += NfcTagEnable_evTagDetected;
                    NFCReaderController.getInstance().evTagRemoved += NfcTagEnable_evTagRemoved;

                    NFCReaderController.getInstance().startWatch();
                }
            }
            else
            {
                if(NFCReaderController.getInstance().BNfcIsWatching)
                {
                    // Handlers are removed before stoptWatch is called.
                    NFCReaderController.getInstance().evTagDetected -= NfcTagEnable_evTagDetected;
                    NFCReaderController.getInstance().evTagRemoved -= NfcTagEnable_evTagRemoved;

                    NFCReaderController.getInstance().stoptWatch();
                }
            }
        }

        private void NfcTagEnable_evTagDetected(object sender)
        {
            // Counted before any work, so the finally block below balances it on every exit.
            reentrance++;

            // initialize progress
            Dispatcher.BeginInvoke(new Action(() => {
                nfc.updateStateUnknown();
                nfc.showProgressAutoManagement(TagEnableNfc.userFeedbackTagState.working);
            }));

            // Pauses detection while this tag is read and written. Every branch below, including
            // the catch, calls continuetWatch.
            NFCReaderController.getInstance().pausetWatch();
            try
            {
            // Waits 500 ms after pausing before the first read.
            System.Threading.Thread.Sleep(500);

            Tuple<string, string, long> read_result = NFCReaderController.getInstance().readJson();

            // An empty JSON string from readJson counts as a failed read and is shown as an error
            // state.
            if (!read_result.Item1.Equals(string.Empty))
            {
                // update the nfc tag
                var json_string_to_write = TagFactory.getInstance().setTagEnableState(read_result.Item1, read_result.Item2, m_bTargetState);

                // Elason tags are written as raw configuration: the tag object is turned to JSON,
                // unwrapped, then written raw. Any other tag goes through writeTag with both parts
                // of the factory result.
                if (json_string_to_write.Item1 is TagElasonBase)
                {
                    var jsonValues = TagFactory.getInstance().getJson(json_string_to_write.Item1);
                    var valuesUnwrapped = JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper.ElasonWrapper.getInstance().unwrap(jsonValues);
                    NFCReaderController.getInstance().writeRawConfiguration(valuesUnwrapped);
                }
                else
                {
                    NFCReaderController.getInstance().writeTag(json_string_to_write.Item1, json_string_to_write.Item2);
                }

                // Reading back shows the state actually stored on the tag, not the state that was
                // requested.
                Tuple<object, object, long> read_result_2 = NFCReaderController.getInstance().readTag();

                // A null result leads to the unknown state in the UI update below.
                bool? state_updated = TagFactory.getInstance().getEnableState(read_result_2.Item1, read_result_2.Item2);

                // Watching resumes before the UI update is queued.
                NFCReaderController.getInstance().continuetWatch();

                Dispatcher.BeginInvoke(new Action(() => {
                    if (state_updated.HasValue == true)
                    {
                        nfc.updateState(state_updated.Value);
                    }
                    else
                    {
                        nfc.updateStateUnknown();
                    }

                    // After a processed tag the view is told to ask for the tag's removal; the
                    // error branch does the same.
                    nfc.showProgressAutoManagement(TagEnableNfc.userFeedbackTagState.remove);
                }));
            }
            else
            {
                NFCReaderController.getInstance().continuetWatch();

                Dispatcher.BeginInvoke(new Action(() => {
                    nfc.updateStateError();
                    nfc.showProgressAutoManagement(TagEnableNfc.userFeedbackTagState.remove);
                }));
            }
            }
            catch
            {
                // Resumes watching and rethrows, so the exception still reaches whoever raised
                // evTagDetected.
                NFCReaderController.getInstance().continuetWatch();
                throw;
            }
            finally
            {
                reentrance--;
            }
        }

        private void NfcTagEnable_evTagRemoved(object sender)
        {
            // When the tag leaves the field, the view goes back to prompting for a tag to
            // approach.
            Dispatcher.BeginInvoke(new Action(() => {
                nfc.showProgressAutoManagement(TagEnableNfc.userFeedbackTagState.approach);
            }));
        }

        private void ReadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Default of empty strings and zero is also the value after an exception, so the
            // completion handler always receives this tuple type.
            Tuple<string, string, long> retVal = new Tuple<string, string, long>(string.Empty, string.Empty, 0);
            try
            {
                retVal = NFCReaderController.getInstance().readJson();
            }
            catch (Exception ex)
            {
                retVal = new Tuple<string, string, long>(string.Empty, string.Empty, 0);
                // Read exceptions are logged here and never reach RunWorkerCompleted as an error.
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }

            e.Result = retVal;
        }

        private void ReadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Detaches the handlers from the worker held in readWorker, so the next request starts
            // from a worker with no leftover subscriptions.
            readWorker.RunWorkerCompleted -= ReadWorker_RunWorkerCompleted;
            readWorker.DoWork -= ReadWorker_DoWork;

            if (e.Result is Tuple<string, string, long>)
            {
                Tuple<string, string, long> read = e.Result as Tuple<string, string, long>;
                // A failed read reaches the view as two empty strings.
                nfc.updateNfcConfiguration(read.Item1, read.Item2);
            }
        }

        private void WriteWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // update the nfc tag
            int retVal = 0;

            try
            {
                // input parameters
                var config = (e.Argument as Tuple<object, object>).Item1;
                // The argument is the tuple packed in Nfc_evWriteNfcRequest: Item1 is the
                // configuration and Item2 the values.
                var values = (e.Argument as Tuple<object, object>).Item2;

                // Same split as the tag-detected path. Elason configurations are unwrapped and
                // written raw, and the values object is not used on that branch.
                if (config is TagElasonBase)
                {
                    var jsonValues = TagFactory.getInstance().getJson(config);
                    var valuesUnwrapped = JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper.ElasonWrapper.getInstance().unwrap(jsonValues);
                    if (!NFCReaderController.getInstance().writeRawConfiguration(valuesUnwrapped).Item1)
                    {
                        // A false Item1 from the write call yields NFC_WRITE_ERROR, while a
                        // successful write keeps the result at 0.
                        retVal = NfcCoreAdapter.NFC_WRITE_ERROR;
                    }
                }
                else
                {
                    if (!NFCReaderController.getInstance().writeTag(config, values).Item1)
                    {
                        retVal = NfcCoreAdapter.NFC_WRITE_ERROR;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast of the argument, becomes
                // NFC_JALNOTOR_EXCEPTION and is logged, so completion still receives an int.
                retVal = NfcCoreAdapter.NFC_JALNOTOR_EXCEPTION;
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }

            e.Result = retVal;
        }

        private void WriteWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            writeWorker.RunWorkerCompleted -= WriteWorker_RunWorkerCompleted;
            writeWorker.DoWork -= WriteWorker_DoWork;

            // Only a write that ended with code 0 is reported finished; a failed one is left to the
            // control's write timeout, which marks it failed.
            if ((e.Result is int) && ((int)e.Result) == 0)
            {
                nfc.reportWriteFinished();
            }
        }

        /*
         *      IUserTheme
         */
        public void updateUserTheme(UserTheme theme)
        {
            // Only the component part of UserTheme is applied, through the UITheme overload below.
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            btnUnpin.updateUserTheme(uitheme);
            nfc.updateUserTheme(uitheme);
        }

        /*
         *      IUpdateComponent
         */
        public void update()
        {
            // When no reader name is set, the label keeps its previous text.
            if (NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty) == false)
            {
                tbCurrentNfcReader.Text = NFCReaderController.getInstance().NfcReaderCurrent;
            }
        }

        /// <summary>
        /// Required by IUpdateComponent; it has no body, so watch subscriptions and workers are
        /// left as they are.
        /// </summary>
        public void release()
        {
        }
    }
}
