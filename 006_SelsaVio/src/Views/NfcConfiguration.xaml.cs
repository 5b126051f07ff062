using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using System;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using SyvoMex.Model.Users;
using BraviRen.Components.Hardware.Configuration;
using JalnotorTagClassLibrary.JalnotorTags;
using SyvoMex.Log;
using BraviRen.Dialog;
using BraviRen;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper;
using SelsaVio.Controller;
using JalnotorTagClassLibrary.JalnotorTags.Nfc;

namespace SelsaVio.Views
{
    /// <summary>
    /// Handler applied on configuration full change
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="bFull">Full configuration</param>
    public delegate void FullConfigChange(object sender, bool bFull);

    /// <summary>
    /// Logique d'interaction pour NfcConfiguration.xaml
    /// </summary>
    public partial class NfcConfiguration : UserControl, IUserControlBase, IUserTheme, IUpdateComponent, IUserManagement, IPinnableControl
    {
        // Events
        public FullConfigChange evFullConfigChange;

        // Variables
        private BackgroundWorker readWorker = new BackgroundWorker();
        /// <summary>
        /// Replaced by a new worker on each write request; the old one is only kept to check IsBusy
        /// and for cancellation.
        /// </summary>
        private BackgroundWorker writeWorker = new BackgroundWorker();

        /// <summary>
        /// Only stored and returned through the pin interface; nothing in this class changes it on
        /// its own.
        /// </summary>
        private bool m_bPinnedState = false;
        private Window m_owner;

        // Components
        private UcTagConfigureNfc nfc = new UcTagConfigureNfc(null);

        // Constructor
        /// <summary>
        /// Constructor of the NFC configuration
        /// </summary>
        /// <param name="parent">Parent window</param>
        public NfcConfiguration(Window parent = null)
        {
            // InitializeComponent must run before the owner and child setup so btnUnpin,
            // gridComponent and colHeader exist.
            this.InitializeComponent();

            // Initializations
            m_owner = parent;

            // Creates elements
            if (m_owner != null)
            {
                // The field starts as a configurator with a null owner and is only rebuilt when a
                // parent window is given, so it is never null.
                nfc = new UcTagConfigureNfc(m_owner);
            }

            // Initialize
            initializeInternalComponents();

            // Localize components
            localizeComponents();
        }

        // Implementation of IUserControlBase
        /// <summary>
        /// Initialize internal components
        /// </summary>
        public void initializeInternalComponents()
        {
            // Initializes unpin button
            btnUnpin.evCircleButtonClick += BtnUnpin_evCircleButtonClick;
            // The unpin button starts hidden, kept in layout, and is shown only when a caller asks
            // for it.
            btnUnpin.setPictogram(SyvoMex.Icons.SegeoPictogram.Unpin);
            setUnpinButtonVisible(false);

            // Adds the custom frame
            nfc.evReadRequestClickHandler += Nfc_evReadRequestClickHandler;
            // Write requests from the child go through writeWorker, so the tag access runs off the
            // UI thread.
            nfc.evWriteRequestClickHandler += Nfc_evWriteRequestClickHandler;
            // The full configuration request is only forwarded to evFullConfigChange, with this
            // control as sender.
            nfc.evFullConfigClickHandler += Nfc_evFullConfigClickHandler;
            nfc.HorizontalAlignment = HorizontalAlignment.Stretch;
            nfc.VerticalAlignment = VerticalAlignment.Stretch;
            gridComponent.Children.Add(nfc);

            // Hide read row
            setRowReaderVisible(false);
        }
        /// <summary>
        /// Localize components
        /// </summary>
        public void localizeComponents()
        {
            // Set localizations
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            // The locale is set just above, so these lookups use the current thread culture.
            btnUnpin.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin"));
            btnUnpin.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin_explain"));
        }

        // IPinnableControl implementation
        /// <summary>
        /// Handler for Unpin application event
        /// </summary>        
        /// <param name="sender">Sender of the event</param>
        /// <param name="key">Key of the event</param>
        /// <param name="value">Value of the event</param>
        /// <param name="link">Link of the event</param>
        public event PinApplicationEventHandler evUnpinApplication;

        /// <summary>
        /// Is the component already pinned
        /// </summary>
        /// <returns>True if already pinned</returns>
        public bool isComponentPinned()
        {
            return m_bPinnedState;
        }
        /// <summary>
        /// Set the component in pin state
        /// </summary>
        /// <param name="bPinState">Pin state</param>
        public void setComponentPinState(bool bPinState)
        {
            // Initializations
            this.m_bPinnedState = bPinState;
        }

        // Internal methods
        /// <summary>
        /// Click on the unpin button
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        private void BtnUnpin_evCircleButtonClick(object sender)
        {
            // Triggering event if not empty
            evUnpinApplication?.Invoke(this, string.Empty, string.Empty, null);
        }
        /// <summary>
        /// Set the visibility of the unpin button
        /// </summary>
        /// <param name="_bVisible">Set the unpin button visible if true</param>
        public void setUnpinButtonVisible(bool _bVisible)
        {
            if (_bVisible)
            {
                btnUnpin.Visibility = Visibility.Visible;
            }
            else
            {
                btnUnpin.Visibility = Visibility.Hidden;
            }
        }

        // Implementation of IUserTheme
        /// <summary>
        /// Update current user theme
        /// </summary>
        /// <param name="theme">Theme to apply</param>
        public void updateUserTheme(UserTheme theme)
        {
            // Only the component part of the theme applies to this view.
            updateUserTheme(theme.component);
        }
        /// <summary>
        /// Update current user theme
        /// </summary>
        /// <param name="uitheme">Theme to apply</param>
        public void updateUserTheme(UITheme uitheme)
        {
            // Applies colors
            btnUnpin.updateUserTheme(uitheme);

            // Custom frames
            nfc.updateUserTheme(uitheme);
        }

        /// <summary>
        /// Worker on Do work for reading
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event agument</param>
        void ReadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Local variables
            Tuple<string, string, long> itemResult = new Tuple<string, string, long>(String.Empty, String.Empty, 0);
            // Any read failure gives empty config and values with 0, so the completion handler
            // always receives a tuple.
            try
            {
                // Worker
                itemResult = NFCReaderController.getInstance().readJson();
            }
            catch (Exception _e)
            {
                // Initialization
                itemResult = new Tuple<string, string, long>(String.Empty, String.Empty, 0);

                // Log error
                LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(_e));
            }

            // Give result back
            e.Result = itemResult;
        }
        /// <summary>
        /// Worker complete for reading
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event agument</param>
        void ReadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Handlers are removed because a new worker is created for each read; leaving them
            // would keep the old worker referenced.
            readWorker.RunWorkerCompleted -= ReadWorker_RunWorkerCompleted;
            readWorker.DoWork -= ReadWorker_DoWork;

            // The type check also covers a null Result, for example when DoWork itself failed
            // outside its try block.
            if (e.Result is Tuple<string, string, long>)
            {
                Tuple<string, string, long> itemResult = e.Result as Tuple<string, string, long>;
                nfc.updateNfcConfiguration(itemResult.Item1, itemResult.Item2);
            }
        }
        /// <summary>
        /// Do work for writing
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event agument</param>
        void WriteWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Local variables
            int iResult = 0;
            // A null argument or jsonConfig makes the calls below throw, which ends in the
            // exception code rather than a crash.
            try
            {
                // Cast argument
                NfcWritingItem nfcItem = e.Argument as NfcWritingItem;

                // Elason case
                if (TagFactory.getInstance().isElason(nfcItem.jsonConfig))
                {
                    // Initialize process
                    ElasonWrapper elasonWrapper = ElasonWrapper.getInstance();

                    // Unwrap configuration
                    byte[] confCommand = elasonWrapper.unwrap(nfcItem.jsonConfig);

                    // Writting
                    if (!NFCReaderController.getInstance().writeRawConfiguration(confCommand).Item1)
                    {
                        // A false first item from the raw write becomes the write error code; 0
                        // stays the only success value.
                        iResult = NfcCoreAdapter.NFC_WRITE_ERROR;
                    }
                }
                // JSON Case
                else
                {
                    // Writting
                    if (!NFCReaderController.getInstance().writeJson(nfcItem.jsonConfig, nfcItem.jsonValues).Item1)
                    {
                        // JSON path writes both config and values; jsonValues may be null when no
                        // values were passed.
                        iResult = NfcCoreAdapter.NFC_WRITE_ERROR;
                    }
                }
            }
            catch (Exception _e)
            {
                // Any exception, including from unwrap, is reported as the exception code and
                // logged, never rethrown.
                iResult = NfcCoreAdapter.NFC_JALNOTOR_EXCEPTION;

                // Log error
                LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(_e));
            }

            // Give result back
            e.Result = iResult;
        }
        /// <summary>
        /// Worker complete for writing
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event agument</param>
        void WriteWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Detaches from this worker since each write creates a fresh one.
            writeWorker.RunWorkerCompleted -= WriteWorker_RunWorkerCompleted;
            writeWorker.DoWork -= WriteWorker_DoWork;

            // Writting succeed
            if ((e.Result is int) && ((int)e.Result) == 0)
            {
                // Only an integer result of exactly 0 counts as success; any other code or a
                // missing result shows the error notice.
                using (NotificationPopup loPopup = new NotificationPopup(EnuPopupNotificationLevel.Information))
                {
                    loPopup.setMessage(LibLocalization.getInstance().TranslationDictionnary.get("NfcConfiguration_tag_written"));
                    loPopup.notifyUser();
                }
            }
            // Writting error
            else
            {
                // Alert user
                using (NotificationPopup loPopup = new NotificationPopup(EnuPopupNotificationLevel.Error))
                {
                    loPopup.setMessage(LibLocalization.getInstance().TranslationDictionnary.get("NfcConfiguration_writting_problem"));
                    loPopup.notifyUser();
                }
            }
        }

        // Internal methods
        /// <summary>
        /// Define when the read row must be visible
        /// </summary>
        /// <param name="_bVisible">Read row visible</param>
        public void setRowReaderVisible(bool _bVisible)
        {
            if (_bVisible)
            {
                // 60 pixels matches the header row height set in the XAML, so showing restores the
                // original size.
                GridLength newHeight = new GridLength(60, GridUnitType.Pixel);
                colHeader.Height = newHeight;
            }
            else
            {
                GridLength newHeight = new GridLength(0, GridUnitType.Pixel);
                colHeader.Height = newHeight;

            }
        }

        // Event handlers
        /// <summary>
        /// Click on the read
        /// </summary>
        /// <param name="sender">Sender</param>
        private void Nfc_evReadRequestClickHandler(object sender)
        {
            // A second read click while one is running is ignored rather than queued.
            if (readWorker.IsBusy)
            {
                return;
            }

            // A fresh worker per run keeps handler subscriptions to one run, matching the removal
            // in the completion handler.
            readWorker = new BackgroundWorker();
            readWorker.WorkerSupportsCancellation = true;
            readWorker.RunWorkerCompleted += ReadWorker_RunWorkerCompleted;
            readWorker.DoWork += ReadWorker_DoWork;
            readWorker.RunWorkerAsync();
        }
        /// <summary>
        /// Click on the writting
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="config">Configuration</param>
        /// <param name="values">Values</param>
        private void Nfc_evWriteRequestClickHandler(object sender, object config, object values)
        {
            // A write click while one is running is ignored, so two writes never reach the reader
            // at once.
            if (writeWorker.IsBusy)
            {
                return;
            }

            // Local variables
            NfcWritingItem nfcItem = new NfcWritingItem();

            // Creation of items
            if (config != null)
            {
                // Config and values are serialised on the UI thread before the worker starts; a
                // null input leaves that field unset.
                nfcItem.jsonConfig = TagFactory.getInstance().getJson(config);
            }
            if (values != null)
            {
                nfcItem.jsonValues = TagFactory.getInstance().getJson(values);
            }

            writeWorker = new BackgroundWorker();
            writeWorker.WorkerSupportsCancellation = true;
            writeWorker.RunWorkerCompleted += WriteWorker_RunWorkerCompleted;
            writeWorker.DoWork += WriteWorker_DoWork;
            writeWorker.RunWorkerAsync(nfcItem);
        }
        /// <summary>
        /// Click on the full configuration
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="bFull">Full configuration asked</param>
        private void Nfc_evFullConfigClickHandler(object sender, bool bFull)
        {
            // Forwarded with this control as sender rather than the inner configurator.
            evFullConfigChange?.Invoke(this, bFull);
        }

        // Externs methods
        /// <summary>
        /// Update component
        /// </summary>
        public void update()
        {
            // An empty current reader leaves the previous text in place instead of clearing it.
            if (!NFCReaderController.getInstance().NfcReaderCurrent.Equals(String.Empty))
            {
                tbCurrentNfcReader.Text = NFCReaderController.getInstance().NfcReaderCurrent;
            }
        }
        /// <summary>
        /// Release ressources
        /// </summary>
        public void release()
        {
            // Stop all running workers
            if (readWorker.IsBusy)
            {
                // Cancellation is only requested; the DoWork handlers never check it, so a running
                // read or write still finishes.
                readWorker.CancelAsync();
            }
            if (writeWorker.IsBusy)
            {
                writeWorker.CancelAsync();
            }
        }

        // Implementation of IUserManagement
        /// <summary>
        /// Update the user interface
        /// </summary>
        /// <param name="user">Current user type</param>
        public void updateUI(EnuUserType user)
        {
            // User type and user are passed straight to the inner configurator, which owns the
            // access rules.
            nfc.updateUI(user);
        }
        /// <summary>
        /// Update the user
        /// </summary>
        /// <param name="user">Current user</param>
        public void updateUser(UserBase user)
        {
            nfc.updateUser(user);
        }
    }
}
