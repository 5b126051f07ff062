using JalnotorCommunicationLibrary.Nfc.NfcReader;
using BraviRen.Components.Hardware.Configuration;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SyvoMex.Log;
using JalnotorTagClassLibrary.JalnotorTags;
using BraviRen.Dialog;
using BraviRen;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper;
using SelsaVio.Controller;
using JalnotorTagClassLibrary.JalnotorTags.Nfc;

namespace SelsaVio.Views
{
    /// <summary>
    /// Logique d'interaction pour NfcCustomFrames.xaml
    /// </summary>
    public partial class NfcCustomFrames : UserControl, IUserControlBase, IUserTheme, IPinnableControl, IUserManagement
    {
        // Variables
        private bool m_bIsPinned = false;
        /// <summary>
        /// Created in initializeInternalComponents, which the constructor always calls, so it is
        /// set before theme or user updates.
        /// </summary>
        private TagCustomFrames m_customFrames = null;

        // Widgets
        private Window m_owner;

        // Threading
        private BackgroundWorker m_worker = new BackgroundWorker();

        // Writting
        private BackgroundWorker m_writeWorker = new BackgroundWorker();

        // Constructor
        /// <summary>
        /// Constructor of the NFC custom frames
        /// </summary>
        /// <param name="parent">Parent window</param>
        public NfcCustomFrames(Window parent = null)
        {
            // InitializeComponent must run before initializeInternalComponents so the named XAML
            // elements exist.
            this.InitializeComponent();

            // Initializations
            m_owner = parent;

            // Initialize
            initializeInternalComponents();

            // Localize components
            localizeComponents();
        }

        // Internal methods
        /// <summary>
        /// Set the visibility of the first row
        /// </summary>
        public void setRowReaderVisible(bool _bVisible)
        {
            // Same 60 pixels as the XAML header row; 0 hides it without removing the reader text
            // block.
            if (_bVisible)
            {
                GridLength newHeight = new GridLength(60, GridUnitType.Pixel);
                colHeader.Height = newHeight;
            }
            else
            {
                GridLength newHeight = new GridLength(0, GridUnitType.Pixel);
                colHeader.Height = newHeight;

            }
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
            // Only stored and returned through the pin interface.
            return m_bIsPinned;
        }
        /// <summary>
        /// Set the component in pin state
        /// </summary>
        /// <param name="bPinState">Pin state</param>
        public void setComponentPinState(bool bPinState)
        {
            // Initializations
            this.m_bIsPinned = bPinState;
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
                // Collapsed frees the layout space, unlike the configuration view which only hides
                // the button.
                btnUnpin.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Click on the unpin button
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        private void BtnUnpin_evCircleButtonClick(object sender)
        {
            // Triggering event if not empty
            evUnpinApplication?.Invoke(this, string.Empty, string.Empty, null);
        }

        // Implementation of IUserControlBase
        /// <summary>
        /// Initialize internal components
        /// </summary>
        public void initializeInternalComponents()
        {
            // Hide screen row
            setRowReaderVisible(false);
            // Both the header row and the unpin button start hidden until the host asks to show
            // them.
            setUnpinButtonVisible(false);

            // Initializes unpin button
            btnUnpin.evCircleButtonClick += BtnUnpin_evCircleButtonClick;
            btnUnpin.setPictogram(SyvoMex.Icons.SegeoPictogram.Unpin);

            // Adds the custom frame
            m_customFrames = new TagCustomFrames(m_owner);
            // Read and write requests from the frame editor run on background workers, off the UI
            // thread.
            m_customFrames.evReadRequestClickHandler += M_customFrames_evReadRequestClickHandler;
            m_customFrames.evWriteRequestClickHandler += M_customFrames_evWriteRequestClickHandler;
            gridComponent.Children.Add(m_customFrames);
        }
        /// <summary>
        /// Localize components
        /// </summary>
        public void localizeComponents()
        {
            // Set localizations
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(System.Threading.Thread.CurrentThread.CurrentCulture.Name);

            // Looked up after the locale is set just above, so the current thread culture applies.
            btnUnpin.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin"));
            btnUnpin.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("WidgetTitle_btnUnpin_explain"));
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
            m_customFrames.updateUserTheme(uitheme);
        }

        // Thread management
        /// <summary>
        /// Click on the reading NFC button
        /// </summary>
        /// <param name="sender">Sender</param>
        private void M_customFrames_evReadRequestClickHandler(object sender)
        {
            // Check the current workers
            if (m_worker.IsBusy)
            {
                // A read click during a running read is ignored.
                return;
            }

            // Local variables
            m_worker = new BackgroundWorker()
            {
                WorkerSupportsCancellation = true,
                WorkerReportsProgress = true
            };
            // These handlers are removed on completion since a new worker is built for every read.
            m_worker.DoWork += M_worker_DoWork;
            m_worker.RunWorkerCompleted += M_worker_RunWorkerCompleted;

            // Run job
            m_worker.RunWorkerAsync();
        }
        /// <summary>
        /// Worker on Do work for reading
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event agument</param>
        void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Local variables
            Tuple<string, string, long> itemResult = new Tuple<string, string, long>(String.Empty, String.Empty, 0);
            // Any read failure gives empty strings and 0, so the completion handler always gets a
            // tuple.
            try
            {
                // Worker
                itemResult = NFCReaderController.getInstance().readJson();
            }
            catch(Exception _e)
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
        void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Remove handlers
            m_worker.DoWork -= M_worker_DoWork;
            // Unsubscribes from the finished worker so it is not kept alive by this control.
            m_worker.RunWorkerCompleted -= M_worker_RunWorkerCompleted;

            // Update results
            if (e.Result is Tuple<string, string, long>)
            {
                Tuple<string, string, long> itemResult = e.Result as Tuple<string, string, long>;
                // Only config and values are passed on; the third tuple item is not used here.
                m_customFrames.updateNfcConfiguration(itemResult.Item1, itemResult.Item2);
            }
        }

        /// <summary>
        /// Click on write NFC button
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="config">Configuration to send</param>
        /// <param name="values">Values to send</param>
        private void M_customFrames_evWriteRequestClickHandler(object sender, object config, object values)
        {
            // Check the current workers
            if (m_writeWorker.IsBusy)
            {
                // A write click during a running write is ignored.
                return;
            }

            // Local variables
            NfcWritingItem nfcItem = new NfcWritingItem();

            // Creation of items
            if (config != null)
            {
                // Only the configuration is serialised; values are ignored for custom frames, so
                // jsonValues stays unset.
                nfcItem.jsonConfig = TagFactory.getInstance().getJson(config);
            }

            // Writting tools
            m_writeWorker = new BackgroundWorker();
            m_writeWorker.RunWorkerCompleted += WriteWorker_RunWorkerCompleted;
            m_writeWorker.DoWork += WriteWorker_DoWork;
            // Unlike the other workers this one does not enable cancellation support.
            m_writeWorker.RunWorkerAsync(nfcItem);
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
            // A null argument or config throws inside the try and is reported as the exception
            // code.
            try
            {
                // Cast argument
                NfcWritingItem nfcItem = e.Argument as NfcWritingItem;

                // Initialize process
                ElasonWrapper elasonWrapper = ElasonWrapper.getInstance();

                // Unwrap configuration
                byte[] confCommand = elasonWrapper.unwrap(nfcItem.jsonConfig);

                // Writting
                if (!NFCReaderController.getInstance().writeRawConfiguration(confCommand).Item1)
                {
                    // Custom frames are always unwrapped and written raw, with no JSON path; a
                    // false first item gives the write error code.
                    iResult = NfcCoreAdapter.NFC_WRITE_ERROR;
                }
            }
            catch (Exception _e)
            {
                // Any exception from unwrap or write becomes the exception code and is logged,
                // never rethrown.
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
            // Remove handlers
            m_writeWorker.RunWorkerCompleted -= WriteWorker_RunWorkerCompleted;
            // Detaches from the finished worker since each write creates a new one.
            m_writeWorker.DoWork -= WriteWorker_DoWork;

            // Writting succeed
            if ((e.Result is int) && ((int)e.Result) == 0)
            {
                // Only an integer result of exactly 0 is success; any other code or a missing
                // result shows the error notice.
                using (NotificationPopup loPopup = new NotificationPopup(EnuPopupNotificationLevel.Information))
                {
                    // Uses the same notice keys as the configuration view, so both views show the
                    // same success text.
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
                    // One error text covers write errors and exceptions alike; the details only go
                    // to the log.
                    loPopup.setMessage(LibLocalization.getInstance().TranslationDictionnary.get("NfcConfiguration_writting_problem"));
                    loPopup.notifyUser();
                }
            }
        }

        // Implementation of IUserManagement
        /// <summary>
        /// Update the user interface
        /// </summary>
        /// <param name="user">Current user type</param>
        public void updateUI(EnuUserType user)
        {
            // Update interface
            m_customFrames.updateUI(user);
        }
        /// <summary>
        /// Update the user
        /// </summary>
        /// <param name="user">Current user</param>
        public void updateUser(UserBase user)
        {
            // Update interface
            m_customFrames.updateUser(user);
        }
    }
}
