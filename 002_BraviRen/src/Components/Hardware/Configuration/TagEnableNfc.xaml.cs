/*
 * A WPF panel that shows whether a tag's enable flag is on, off or unknown, and lets the user
 * re-read it or force it on or off over NFC. The panel does no NFC work itself. It raises request
 * events, and its waits end when updateNfcConfiguration stores a parsed reply or when
 * reportWriteFinished marks a write as done. Two BackgroundWorkers run these slow sequences off
 * the UI thread. They poll mutex-guarded fields every 100 ms until an answer arrives or about six
 * seconds pass, and retry failed reads after a two-second pause. Their completion handlers turn
 * the parsed tag objects, or the verified boolean, into the displayed state. The automatic ON/OFF
 * buttons only raise watch requests and switch the panel to a prompt asking the user to approach
 * the tag.
 */
using BraviRen.Components.Basics;
using BraviRen.Tools;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Lora.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Controls;

namespace BraviRen.Components.Hardware.Configuration
{

    /// <summary>
    /// Logique d'interaction pour TagEnableNfc.xaml
    /// </summary>
    public partial class TagEnableNfc : UserControl, IUserControlBase, IUserTheme, INfcInterface
    {
        #region Attributs
        /// <summary>
        /// Retry limit for reads. The loops increment the counter and then test count &lt;= 5, so a
        /// read is attempted up to six times.
        /// </summary>
        private const int I_MAX_RETRY = 5;
        /// <summary>
        /// Pause after a read that produced no configuration, before the next attempt.
        /// </summary>
        private const int I_MAX_WAIT_MS = 2000;
        /// <summary>
        /// Polling interval used by waitReadUpdate and waitWriteFinished while they check the
        /// shared fields.
        /// </summary>
        private const int I_TIME_UPDATE_WAIT_MS = 100;
        /// <summary>
        /// Timeout for a single read or write wait. The wait counter is tested before it is
        /// incremented, so a wait ends on its 62nd 100 ms sleep, about 6.2 s.
        /// </summary>
        private const int I_TIME_MAX_TIMEOUT_NFC_WAIT = 6000;

        private String m_strHardwareName = string.Empty;

        /// <summary>
        /// Guards config, values and write_status. The worker threads poll these fields, and
        /// updateNfcConfiguration and reportWriteFinished set them from whichever thread calls
        /// them.
        /// </summary>
        private Mutex mutex = new Mutex();
        /// <summary>
        /// Progress of a write. It is Pending while waitWriteFinished polls, Finished_Success once
        /// reportWriteFinished runs, and Finished_Failed when the wait times out.
        /// </summary>
        protected enum enuWriteEvent
        {
            None,
            Pending,
            Finished_Success,
            Finished_Failed
        }
        /// <summary>
        /// Modes of the automatic feedback panel, applied by showProgressAutoManagement. hide
        /// brings back the manual buttons; the other modes show the panel with a prompt or a busy
        /// animation.
        /// </summary>
        public enum userFeedbackTagState
        {
            hide,
            approach,
            working,
            remove
        }
        /// <summary>
        /// Which automatic watch button is engaged. None means neither. Each button's handler
        /// resets the other button's icon, so only one shows Stop at a time.
        /// </summary>
        protected enum enuStateAutomatic
        {
            AutomaticON,
            AutomaticOFF,
            None
        }
        private enuWriteEvent write_status;

        /// <summary>
        /// Last reply parsed by updateNfcConfiguration. waitReadUpdate clears both fields and
        /// treats a non-null config as the end of its wait. The refresh completion handler allows
        /// values to be null and then falls back to config.
        /// </summary>
        private object config;
        private object values;

        /// <summary>
        /// Raised to ask for an NFC read, for a write of the given configuration and values
        /// objects, or for a watch-mode change. This class only raises them and then waits on the
        /// shared fields for the outcome.
        /// </summary>
        public event NfcReadRequestClickHandler evReadNfcRequest;
        public event NfcWriteRequestClickHandler evWriteNfcRequest;
        public event NfcWatchRequestClickHandler evWatchNfcrequest;

        /// <summary>
        /// These instances are replaced in initializeInternalComponents. The replacements are the
        /// ones that get wired, added to the section and localized.
        /// </summary>
        private CircleButton cbtnRefresh = new CircleButton();
        private CircleButton cbtnAutomaticON = new CircleButton();
        private CircleButton cbtnAutomaticOFF = new CircleButton();

        /// <summary>
        /// The refresh worker only reads the state. The force-state worker reads, edits, writes and
        /// re-reads it. Each worker is guarded only by its own IsBusy.
        /// </summary>
        private BackgroundWorker workerRefreshNfc = new BackgroundWorker();
        private BackgroundWorker workerForceState = new BackgroundWorker();

        private enuStateAutomatic automatic_state = enuStateAutomatic.None;

        #endregion

        /// <summary>
        /// Public
        /// </summary>
        public string StrHardwareName 
        { get { return m_strHardwareName; } 
            set => m_strHardwareName = value;
        }

        #region Constructeurs

        /// <summary>
        /// InitializeComponent must run first because both following calls use the named XAML
        /// elements. localizeComponents runs after initializeInternalComponents so the tooltips
        /// land on the button instances that are actually shown.
        /// </summary>
        public TagEnableNfc()
        {
            InitializeComponent();

            initializeInternalComponents();
            localizeComponents();

        }
        #endregion
        #region Fonctions
        #region Fonctions Private
        /// <summary>
        /// Builds the three header buttons, wires both workers and sets the starting look: default
        /// theme, progress hidden, state unknown, manual buttons visible.
        /// </summary>
        public void initializeInternalComponents()
        {
            wTitle.setPictogram(SegeoPictogram.PowerButton);
            wTitle.setUnpinButtonVisible(false);

            cbtnRefresh = new CircleButton();
            cbtnRefresh.setPictogram(SegeoPictogram.Refresh);
            cbtnRefresh.evCircleButtonClick += CbtnRefresh_evCircleButtonClick;

            cbtnAutomaticON = new CircleButton();
            cbtnAutomaticON.setPictogram(SegeoPictogram.StatusCircleCheckmark);
            cbtnAutomaticON.evCircleButtonClick += CbtnAutomaticON_evCircleButtonClick;

            cbtnAutomaticOFF = new CircleButton();
            cbtnAutomaticOFF.setPictogram(SegeoPictogram.PowerButton);
            cbtnAutomaticOFF.evCircleButtonClick += CbtnAutomaticOFF_evCircleButtonClick;
            // The buttons appear in the section in the order they are added: ON, OFF, then
            // refresh.
            sectionParameters.addFeatures(cbtnAutomaticON);
            sectionParameters.addFeatures(cbtnAutomaticOFF);
            sectionParameters.addFeatures(cbtnRefresh);

            // WorkerReportsProgress must be true, otherwise every ReportProgress call in the
            // DoWork handlers throws InvalidOperationException.
            workerRefreshNfc.DoWork += WorkerRefreshNfc_DoWork;
            workerRefreshNfc.ProgressChanged += WorkerRefreshNfc_ProgressChanged;
            workerRefreshNfc.RunWorkerCompleted += WorkerRefreshNfc_RunWorkerCompleted;
            workerRefreshNfc.WorkerReportsProgress = true;

            workerForceState.DoWork += WorkerForceState_DoWork;
            workerForceState.ProgressChanged += WorkerForceState_ProgressChanged;
            workerForceState.RunWorkerCompleted += WorkerForceState_RunWorkerCompleted;
            workerForceState.WorkerReportsProgress = true;

            // The workers report progress as percentages, so the bar spans 0 to 100.
            progression.Minimum = 0;
            progression.Maximum = 100;

            updateUserTheme(new UserTheme().component);

            showProgression(false);
            updateStateUnknown();

            showProgressAutoManagement(userFeedbackTagState.hide);

        }

        /// <summary>
        /// Toggles automatic ON mode. From None or OFF, it raises the watch request with true as
        /// the first flag, first with false and then with true as the second. It then resets the
        /// OFF button icon, shows Stop on this button and prompts the user to approach the tag.
        /// Pressed again while ON, it raises the request with false as the second flag, restores
        /// its icon and hides the panel.
        /// </summary>
        private void CbtnAutomaticON_evCircleButtonClick(object sender)
        {
            if (automatic_state.Equals(enuStateAutomatic.None) || automatic_state.Equals(enuStateAutomatic.AutomaticOFF))
            {
                evWatchNfcrequest?.Invoke(this, true, false);
                cbtnAutomaticOFF.setPictogram(SegeoPictogram.PowerButton);
                evWatchNfcrequest?.Invoke(this, true, true);
                cbtnAutomaticON.setPictogram(SegeoPictogram.Stop);
                automatic_state = enuStateAutomatic.AutomaticON;

                showProgressAutoManagement(userFeedbackTagState.approach);
            }
            else
            {
                evWatchNfcrequest?.Invoke(this, true, false);
                cbtnAutomaticON.setPictogram(SegeoPictogram.StatusCircleCheckmark);
                automatic_state = enuStateAutomatic.None;
                showProgressAutoManagement(userFeedbackTagState.hide);
            }
        }

        /// <summary>
        /// Mirror of the ON handler, with false as the first flag. Switching directly from ON to
        /// OFF goes through the first branch and restores the ON button's icon.
        /// </summary>
        private void CbtnAutomaticOFF_evCircleButtonClick(object sender)
        {
            if (automatic_state.Equals(enuStateAutomatic.None) || automatic_state.Equals(enuStateAutomatic.AutomaticON))
            {
                evWatchNfcrequest?.Invoke(this, false, false);
                cbtnAutomaticON.setPictogram(SegeoPictogram.StatusCircleCheckmark);
                evWatchNfcrequest?.Invoke(this, false, true);
                cbtnAutomaticOFF.setPictogram(SegeoPictogram.Stop);
                automatic_state = enuStateAutomatic.AutomaticOFF;
                showProgressAutoManagement(userFeedbackTagState.approach);
            }
            else
            {
                evWatchNfcrequest?.Invoke(this, false, false);
                cbtnAutomaticOFF.setPictogram(SegeoPictogram.PowerButton);
                automatic_state = enuStateAutomatic.None;
                showProgressAutoManagement(userFeedbackTagState.hide);
            }
        }

        /// <summary>
        /// Sets the translation locale from the current thread's culture name, then looks up each
        /// title, section name and tooltip by its key.
        /// </summary>
        public void localizeComponents()
        {
            LibLocalization.getInstance().TranslationDictionnary.setCurrentLocale(Thread.CurrentThread.CurrentCulture.Name);
            wTitle.setTitle(LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_wTitle"));
            sectionParameters.setSectionName(LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_SectionTagState"));
            sectionController.setSectionName(LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_SectionActionner"));
            sectionUserAutomaticFeedback.setSectionName(LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_sectionUserAutomaticFeedback"));

            cbtnRefresh.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_cbtnRefresh"));
            cbtnRefresh.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_cbtnRefresh_explanation"));
            cbtnAutomaticON.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_cbtnAutomaticON"));
            cbtnAutomaticON.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_cbtnAutomaticON_explanation"));
            cbtnAutomaticOFF.setTooltipTitle(LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_cbtnAutomaticOFF"));
            cbtnAutomaticOFF.setTooltipExplanation(LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_cbtnAutomaticOFF_explanation"));
        }


        /// <summary>
        /// Uses Hidden rather than Collapsed, so the progress bar and its status text keep their
        /// layout space between runs.
        /// </summary>
        private void showProgression(bool bVisible)
        {
            if (bVisible == true)
            {
                progression.Visibility = System.Windows.Visibility.Visible;
                tbStateUpdateDisplay.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                tbStateUpdateDisplay.Visibility = System.Windows.Visibility.Hidden;
                progression.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Mise à jour de l'intercace de la configuration avec l'état du tag
        /// </summary>
        /// <param name="obj"></param>
        private void updateState(Object obj)
        {
            // Dispatches on the runtime type of what a read produced. Each case pulls out an
            // enable value and calls updateState again, and overload resolution plus this
            // dispatcher turn it into on, off or unknown. The first matching type wins, so the
            // order of checks matters. A type that matches no case leaves the display unchanged.
            if (obj == null)
            {
                // The null literal binds to the bool? overload, because bool? converts to object
                // but not the reverse, so this shows the unknown state.
                updateState(null);
            }
            else if (obj is byte || obj is Int16 || obj is long || obj is UInt16 || obj is UInt32 || obj is UInt64)
            {
                // A number counts as on only when it equals 1. For example, a byte 1 becomes 1L
                // and shows on, while a UInt16 2 shows off.
                Int64 value = Convert.ToInt64(obj);
                bool bValue = 0x01 == value ? true : false;
                updateState(bValue);
            }
            else if (obj is int)
            {
                // A boxed int gets the same rule as the other integer types: 1 is on, anything
                // else is off.
                Int64 value = (int)obj;
                bool bValue = 0x01 == value ? true : false;
                updateState(bValue);
            }
            else if (obj is TagWleValues)
            {
                // Values objects expose their flag directly as enable.
                updateState((obj as TagWleValues).enable);
            }
            else if (obj is TagBleValues)
            {
                updateState((obj as TagBleValues).enable);
            }
            else if (obj is TagLoraValues)
            {
                updateState((obj as TagLoraValues).enable);
            }
            else if (obj is TagBleBase300)
            {
                // The properties object and its EN entry are both checked for null before the
                // value is read; if either is missing, the state shows unknown.
                if ((((obj as TagBleBase300)).properties != null) && ((((obj as TagBleBase300)).properties.EN) != null))
                {
                    updateState(((obj as TagBleBase300)).properties.EN.value);
                }
                else
                {
                    updateState(null);
                }
            }
            else if (obj is TagBle)
            {
                if ((((obj as TagBle)).properties != null) && (((obj as TagBle)).properties.EN) != null)
                {
                    updateState(((obj as TagBle)).properties.EN.value);
                }
                else
                {
                    updateState(null);
                }
            }
            else if (obj is TagQp)
            {
                if ((((obj as TagQp)).properties != null) && (((obj as TagQp)).properties.EN) != null)
                {
                    updateState(((obj as TagQp)).properties.EN.value);
                }
                else
                {
                    updateState(null);
                }
            }
            else if (obj is TagLora)
            {
                if ((((obj as TagLora)).properties != null) && (((obj as TagLora)).properties.EN) != null)
                {
                    updateState(((obj as TagLora)).properties.EN.value);
                }
                else
                {
                    updateState(null);
                }
            }
            else if (obj is TagWle)
            {
                if ((((obj as TagWle)).properties != null) && (((obj as TagWle)).properties.EN) != null)
                {
                    updateState(((obj as TagWle)).properties.EN.value);
                }
                else
                {
                    updateState(null);
                }
            }
            else if (obj is TagElasonBase)
            {
                // This tag family names its flag enable instead of EN, with the same null checks.
                if ((((obj as TagElasonBase)).properties != null) && (((obj as TagElasonBase)).properties.enable != null))
                {
                    updateState(((obj as TagElasonBase)).properties.enable.value);
                }
                else
                {
                    updateState(null);
                }
            }
        }

        /// <summary>
        /// null shows a question mark with the generic unknown text. true shows the checkmark with
        /// on text, and false shows the power pictogram with off text.
        /// </summary>
        public void updateState(bool? bState)
        {
            if (bState == null)
            {
                lblPictoStateTag.Content = SegeoPictogram.StatusCircleQuestionMark.StrValue;
                tbTagStateDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("Generic_Unknown");
            }
            else
            {
                if ((bool)bState)
                {
                    lblPictoStateTag.Content = SegeoPictogram.StatusCircleCheckmark.StrValue;
                    tbTagStateDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("Generic_On");
                }
                else
                {
                    lblPictoStateTag.Content = SegeoPictogram.PowerButton.StrValue;
                    tbTagStateDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("Generic_Off");
                }
            }
        }
        /// <summary>
        /// Uses the same pictogram as updateState(null) but a different text key. It is shown at
        /// start-up and whenever a worker ends without a result.
        /// </summary>
        public void updateStateUnknown()
        {
            lblPictoStateTag.Content = SegeoPictogram.StatusCircleQuestionMark.StrValue;
            tbTagStateDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("Generic_StateUnknown");
        }
        /// <summary>
        /// Shows the error pictogram with its own localized text.
        /// </summary>
        public void updateStateError()
        {
            lblPictoStateTag.Content = SegeoPictogram.StatusCircleErrorX.StrValue;
            tbTagStateDisplay.Text = LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_StateError");
        }
        /// <summary>
        /// Uses Collapsed rather than Hidden, so the manual ON/OFF controls give up their space
        /// while the automatic feedback panel is shown.
        /// </summary>
        public void showUserStateManagementButtons(bool visible)
        {
            if (visible == true)
            {
                gridStateController.Visibility = System.Windows.Visibility.Visible;
                sectionController.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                gridStateController.Visibility = System.Windows.Visibility.Collapsed;
                sectionController.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// hide stops the animation, collapses the panel and brings back the manual buttons. Any
        /// other mode hides the manual buttons and shows the panel. approach and remove stop the
        /// animation and show a pictogram with a prompt, while working runs the animation in place
        /// of the prompt.
        /// </summary>
        public void showProgressAutoManagement(userFeedbackTagState state)
        {
            if (state.Equals(userFeedbackTagState.hide))
            {
                autoProgress.Stop();
                sectionUserAutomaticFeedback.Visibility = System.Windows.Visibility.Collapsed;
                gridDisplayUserAutomaticFeedback.Visibility = System.Windows.Visibility.Collapsed;
                showUserStateManagementButtons(true);
            }
            else
            {
                showUserStateManagementButtons(false);
                sectionUserAutomaticFeedback.Visibility = System.Windows.Visibility.Visible;
                gridDisplayUserAutomaticFeedback.Visibility = System.Windows.Visibility.Visible;
                if (state.Equals(userFeedbackTagState.approach))
                {
                    autoProgress.Stop();
                    autoProgress.Visibility = System.Windows.Visibility.Hidden;
                    lblPictoStateTagUserFeedback.Visibility = System.Windows.Visibility.Visible;
                    tbTagUserFeedback.Visibility = System.Windows.Visibility.Visible;
                    lblPictoStateTagUserFeedback.Text = SegeoPictogram.StreetsideSplitMinimize.StrValue;
                    tbTagUserFeedback.Text = LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_tag_approach");
                }
                else if (state.Equals(userFeedbackTagState.working))
                {
                    autoProgress.Start();
                    autoProgress.Visibility = System.Windows.Visibility.Visible;
                    lblPictoStateTagUserFeedback.Visibility = System.Windows.Visibility.Hidden;
                    tbTagUserFeedback.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (state.Equals(userFeedbackTagState.remove))
                {
                    autoProgress.Stop();
                    autoProgress.Visibility = System.Windows.Visibility.Hidden;
                    lblPictoStateTagUserFeedback.Visibility = System.Windows.Visibility.Visible;
                    tbTagUserFeedback.Visibility = System.Windows.Visibility.Visible;
                    lblPictoStateTagUserFeedback.Text = SegeoPictogram.StreetsideSplitExpand.StrValue;
                    tbTagUserFeedback.Text = LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_tag_remove");
                }

            }
        }
        #endregion 

        #region Fonctions Utilisateurs
        /// <summary>
        /// Ignored while a refresh is running, since RunWorkerAsync on a busy BackgroundWorker
        /// throws InvalidOperationException.
        /// </summary>
        private void CbtnRefresh_evCircleButtonClick(object sender)
        {
            if (workerRefreshNfc.IsBusy == true) return;
            showProgression(true);
            workerRefreshNfc.RunWorkerAsync();
        }
        #endregion
        #endregion
        #region Gestion asynchrone du demande NFC
        /// <summary>
        /// This reads the tag, retrying up to six times. A timed-out read, whose Tuple holds a
        /// null configuration, is stored as a null result, so the loop retries.
        /// </summary>
        private void WorkerRefreshNfc_DoWork(object sender, DoWorkEventArgs e)
        {
            int iCountRetry = 0;
            // Progress starts at 10 and moves (100 - 10) / 5 = 18 points per attempt, giving 28
            // after the first attempt, 46 after the second, and so on.
            double dProgressStep = (double)(100 - 10) / 5;
            double dProgressValuePrecent = 10;
            do
            {
                workerRefreshNfc.ReportProgress((int)dProgressValuePrecent, LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_ReadingTag"));
                evReadNfcRequest?.Invoke(this);
                Tuple<object, object> readResult = waitReadUpdate();
                // Only a tuple whose configuration is non-null is kept as the result. A null
                // result both ends the loop condition check and tells the completion handler to
                // show unknown.
                e.Result = (readResult.Item1 != null) ? readResult : null;
                iCountRetry += 1;
                dProgressValuePrecent += dProgressStep;
                if (e.Result == null)
                {
                    workerRefreshNfc.ReportProgress((int)dProgressValuePrecent, LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_ReadingRetry"));
                    // The pause also follows the last failed attempt. A tag that never answers
                    // therefore holds the worker for six rounds of about 6.2 s plus 2 s, roughly
                    // 49 s.
                    Thread.Sleep(I_MAX_WAIT_MS);
                }
                else
                {
                    workerRefreshNfc.ReportProgress((int)dProgressValuePrecent, LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_ReadingTagComplete"));
                }


            } while ((e.Result == null) && (iCountRetry <= I_MAX_RETRY));
            // The bar is set to 100 whether or not the read succeeded; the completion handler
            // decides which state to show.
            workerRefreshNfc.ReportProgress(100, LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_ReadingTagComplete"));

        }
        /// <summary>
        /// BackgroundWorker raises this on the thread that started the worker, here the UI thread
        /// of the click, so WPF elements can be set directly.
        /// </summary>
        private void WorkerRefreshNfc_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progression.Value = e.ProgressPercentage;
            tbStateUpdateDisplay.Text = e.UserState as string;
        }
        /// <summary>
        /// A kept tuple shows its values object when there is one, otherwise the configuration
        /// object, both through updateState(Object). A null result shows unknown. The progress
        /// display is hidden in every case.
        /// </summary>
        private void WorkerRefreshNfc_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result != null)
            {
                if (e.Result is Tuple<object, object>)
                {
                    if ((e.Result as Tuple<object, object>).Item2 != null)
                    {
                        updateState((e.Result as Tuple<object, object>).Item2);
                    }
                    else
                    {
                        updateState((e.Result as Tuple<object, object>).Item1);
                    }
                }

            }
            else
            {
                updateStateUnknown();
            }
            showProgression(false);
        }
        #endregion
        #region WorkerForceState
        /// <summary>
        /// Sets the tag's enable flag to the bool passed to RunWorkerAsync. It reads the tag,
        /// changes only the flag in the parsed objects, sends them back as a write, then re-reads
        /// and reports the flag found in the new read. The result is that boolean, or null when the
        /// first read never succeeded or any step throws.
        /// </summary>
        private void WorkerForceState_DoWork(object sender, DoWorkEventArgs e)
        {

            bool state = false;

            try
            {
                int iCountRetry = 0;
                // After the reading text at 10, progress starts at 30 and moves 2 points per
                // attempt, so six failed reads reach 42.
                int iProgressStep = 2;
                bool bState = (bool)e.Argument;

                workerForceState.ReportProgress(10, LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_ReadingTag"));

                double dProgressValuePrecent = 30;
                Tuple<Object, Object> result = null;
                do
                {
                    evReadNfcRequest?.Invoke(this);
                    result = waitReadUpdate();
                    e.Result = result;
                    iCountRetry += 1;
                    dProgressValuePrecent += iProgressStep;
                    if (result.Item1 == null)
                    {
                        workerForceState.ReportProgress((int)dProgressValuePrecent, LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_ReadingRetry"));
                        Thread.Sleep(I_MAX_WAIT_MS);
                    }
                    else
                    {
                        workerForceState.ReportProgress((int)dProgressValuePrecent, LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc__ReadingTagComplete"));
                    }


                } while ((result.Item1 == null) && (iCountRetry <= I_MAX_RETRY));

                // Without a configuration the tag is left untouched, and the result is set to null
                // further down.
                if (result.Item1 != null)
                {
                    workerForceState.ReportProgress(40, LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_UpdateConfig"));
                    // Only the first matching branch applies. Values objects take a bool; tag
                    // objects take 1 or 0 in their EN or enable entry. For example, a TagBle read
                    // with bState false gets EN.value = 0 and is sent in the write request. A
                    // missing properties or EN entry throws, and the catch below turns that into a
                    // null result.
                    if (result.Item2 is TagWleValues)
                    {
                        (result.Item2 as TagWleValues).enable = bState;
                    }
                    else if (result.Item2 is TagBleValues)
                    {
                        (result.Item2 as TagBleValues).enable = bState;
                    }
                    else if (result.Item1 is TagBleBase300)
                    {
                        (result.Item1 as TagBleBase300).properties.EN.value = bState ? 1 : 0;
                    }
                    else if (result.Item1 is TagBle)
                    {
                        (result.Item1 as TagBle).properties.EN.value = bState ? 1 : 0;
                    }
                    else if (result.Item1 is TagQp)
                    {
                        (result.Item1 as TagQp).properties.EN.value = bState ? 1 : 0;
                    }
                    else if (result.Item2 is TagLoraValues)
                    {
                        (result.Item2 as TagLoraValues).enable = bState;
                    }
                    else if (result.Item1 is TagLora)
                    {
                        (result.Item1 as TagLora).properties.EN.value = bState ? 1 : 0;
                    }
                    else if (result.Item1 is TagWle)
                    {
                        (result.Item1 as TagWle).properties.EN.value = bState ? 1 : 0;
                    }
                    else if (result.Item1 is TagElasonBase)
                    {
                        (result.Item1 as TagElasonBase).properties.enable.value = bState ? 1 : 0;
                    }

                    // The write request carries both objects as edited above. The wait ends on
                    // reportWriteFinished or after about 6.2 s, and the worker goes on to verify
                    // either way.
                    workerForceState.ReportProgress(50, LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_WritingTagComplete"));
                    evWriteNfcRequest?.Invoke(this, result.Item1, result.Item2);
                    waitWriteFinished();

                    workerForceState.ReportProgress(90, LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_CheckingConfiguration"));
                    // iCountRetry is not reset, so the verification read shares the retry budget
                    // with the first read. After a first read that succeeded on attempt 1, it may
                    // try up to five times; after six first-read attempts, it runs exactly once.
                    // Its progress restarts at 90 and moves 2 points per attempt.
                    Tuple<Object, Object> result_check = null;
                    dProgressValuePrecent = 90;
                    do
                    {
                        evReadNfcRequest?.Invoke(this);
                        result_check = waitReadUpdate();
                        e.Result = result_check;
                        iCountRetry += 1;
                        dProgressValuePrecent += iProgressStep;
                        if (result_check.Item1 == null)
                        {
                            workerForceState.ReportProgress((int)dProgressValuePrecent, LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_ReadingRetry"));
                            Thread.Sleep(I_MAX_WAIT_MS);
                        }
                        else
                        {
                            workerForceState.ReportProgress((int)dProgressValuePrecent, LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_ReadingTagComplete"));
                        }


                    } while ((result_check.Item1 == null) && (iCountRetry <= I_MAX_RETRY));
                    workerForceState.ReportProgress(100, LibLocalization.getInstance().TranslationDictionnary.get("TagEnableNfc_CheckingConfiguration"));
                    if (result_check != null)
                    {

                        // The reported flag comes from the verification read, converted by
                        // getBooleanValue. The branch is chosen from the first read's objects,
                        // checking the values classes before the tag classes. If no branch
                        // matches, state stays false.
                        if (result.Item2 is TagWleValues)
                        {
                            ((TagWleValues)(result.Item2)).enable.Equals(((TagWleValues)(result_check.Item2)).enable);
                            state = getBooleanValue(((TagWleValues)(result_check.Item2)).enable);
                        }
                        else if (result.Item2 is TagBleValues)
                        {
                            ((TagBleValues)(result.Item2)).enable.Equals(((TagBleValues)(result_check.Item2)).enable);
                            state = getBooleanValue(((TagBleValues)(result_check.Item2)).enable);
                        }
                        else if (result.Item2 is TagLoraValues)
                        {
                            ((TagLoraValues)(result.Item2)).enable.Equals(((TagLoraValues)(result_check.Item2)).enable);
                            state = getBooleanValue(((TagLoraValues)(result_check.Item2)).enable);
                        }
                        else if (result.Item1 is TagBleBase300)
                        {
                            ((object)((GenericProperties)(result.Item1 as TagBleBase300).properties).EN.value).Equals((object)((GenericProperties)(result_check.Item1 as TagBleBase300).properties).EN.value);
                            state = getBooleanValue((result_check.Item1 as TagBleBase300).properties.EN.value);
                        }
                        else if (result.Item1 is TagBle)
                        {
                            ((object)(result.Item1 as TagBle).properties.EN.value).Equals((((object)(result_check.Item1 as TagBle).properties.EN.value)));
                            state = getBooleanValue((result_check.Item1 as TagBle).properties.EN.value);
                        }
                        else if (result.Item1 is TagQp)
                        {
                            ((object)(result.Item1 as TagQp).properties.EN.value).Equals((((object)(result_check.Item1 as TagQp).properties.EN.value)));
                            state = getBooleanValue((result_check.Item1 as TagQp).properties.EN.value);
                        }
                        else if (result.Item1 is TagLora)
                        {
                            ((object)(result.Item1 as TagLora).properties.EN.value).Equals((((object)(result_check.Item1 as TagLora).properties.EN.value)));
                            state = getBooleanValue((result_check.Item1 as TagLora).properties.EN.value);
                        }
                        else if (result.Item1 is TagWle)
                        {
                            state = getBooleanValue((result_check.Item1 as TagWle).properties.EN.value);
                        }
                        else if (result.Item1 is TagElasonBase)
                        {
                            ((object)(result.Item1 as TagElasonBase).properties.enable.value).Equals((((object)(result_check.Item1 as TagElasonBase).properties.enable.value)));
                            state = getBooleanValue((result_check.Item1 as TagElasonBase).properties.enable.value);
                        }


                    }
                }
                // A successful first read yields the verified flag as a bool. A failed first read
                // yields null, so the UI shows unknown.
                e.Result = (result.Item1 != null) ? state : null;
            }
            catch (Exception ex)
            {
                // Any exception is logged and treated like a failed read, so the completion
                // handler falls back to the unknown state.
                e.Result = null;
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }

        }
        /// <summary>
        /// Treats an integer flag as on only when it equals 1, and passes a bool through unchanged.
        /// Any other value or type, or null, gives false, for example a long 2 or an sbyte 1.
        /// </summary>
        private bool getBooleanValue(Object o)
        {
            if (o is Int64)
            {
                return ((Int64)o == 1) ? true : false;
            }
            else if (o is Int32)
            {
                return ((Int32)o == 1) ? true : false;
            }
            else if (o is Int16)
            {
                return ((Int16)o == 1) ? true : false;
            }
            else if (o is byte)
            {
                return ((byte)o == 1) ? true : false;
            }
            else if (o is UInt32)
            {
                return ((UInt32)o == 1) ? true : false;
            }
            else if (o is UInt16)
            {
                return ((UInt16)o == 1) ? true : false;
            }
            else if (o is UInt32)
            {
                return ((UInt32)o == 1) ? true : false;
            }
            else if (o is UInt64)
            {
                return ((UInt64)o == 1) ? true : false;
            }
            else if (o is Boolean)
            {
                return (Boolean)o;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same display update as the refresh worker's progress handler.
        /// </summary>
        private void WorkerForceState_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progression.Value = e.ProgressPercentage;
            tbStateUpdateDisplay.Text = e.UserState as string;
        }
        /// <summary>
        /// A bool result calls the bool? overload, which is preferred over the object one because
        /// bool? converts to object. A null result shows unknown. The progress display is hidden
        /// either way.
        /// </summary>
        private void WorkerForceState_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result != null)
            {
                if (e.Result is bool)
                {
                    updateState((bool)e.Result);
                }

            }
            else
            {
                updateStateUnknown();
            }
            showProgression(false);
        }
        #endregion
        #region Button events
        /// <summary>
        /// Click handlers wired in the XAML. Each starts the force-state worker with the wanted
        /// flag, unless that worker is already busy.
        /// </summary>
        private void btnForceON_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (workerForceState.IsBusy == true) return;
            showProgression(true);
            workerForceState.RunWorkerAsync(true);
        }

        private void btnForceOFF_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (workerForceState.IsBusy == true)
            {
                return;
            }
            showProgression(true);
            workerForceState.RunWorkerAsync(false);

        }
        #endregion

        #region Colors Management
        /// <summary>
        /// Delegates to the UITheme overload with the theme's component colors.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        /// <summary>
        /// Child controls receive the whole theme. This panel's own elements use two brushes:
        /// background for fills and button backgrounds, and text_main for outlines, text, borders
        /// and the busy animation.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            wTitle.updateUserTheme(uitheme);
            cbtnRefresh.updateUserTheme(uitheme);
            cbtnAutomaticON.updateUserTheme(uitheme);
            cbtnAutomaticOFF.updateUserTheme(uitheme);
            sectionParameters.updateUserTheme(uitheme);
            sectionController.updateUserTheme(uitheme);
            sectionUserAutomaticFeedback.updateUserTheme(uitheme);



            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            elInner.Fill = ColorAdapter.getBrush(uitheme.background);
            elStateOffInner.Fill = ColorAdapter.getBrush(uitheme.background);
            elStateOnInner.Fill = ColorAdapter.getBrush(uitheme.background);
            btnForceOFF.Background = ColorAdapter.getBrush(uitheme.background);
            btnForceON.Background = ColorAdapter.getBrush(uitheme.background);

            elOuter.Fill = ColorAdapter.getBrush(uitheme.text_main);
            elStateOffOuter.Fill = ColorAdapter.getBrush(uitheme.text_main);
            elStateOnOuter.Fill = ColorAdapter.getBrush(uitheme.text_main);
            tbTagStateDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lblPictoStateTag.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbStateUpdateDisplay.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbFroceOn.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbFroceOff.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnForceOFF.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
            btnForceON.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);
            lbSteteOnlPictoStateTag.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            lbSteteOfflPictoStateTag.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            gridDisplayUserAutomaticFeedback.Background = ColorAdapter.getBrush(uitheme.background);
            autoProgress.setColor(ColorAdapter.getBrush(uitheme.text_main));
        }


        #endregion
        #region Fonctions Réentrante
        /// <summary>
        /// Clears the shared reply, then polls every 100 ms until updateNfcConfiguration stores a
        /// non-null configuration or about 6.2 s pass. Because of the clear, only a reply stored
        /// after this call begins can end the wait. On timeout both tuple items are null, which the
        /// callers treat as a failed read.
        /// </summary>
        private Tuple<object, object> waitReadUpdate()
        {
            // WaitOne without a timeout blocks until the mutex is free, so the guarded block runs
            // unless the call throws.
            if (mutex.WaitOne())
            {
                config = null;
                values = null;
                mutex.ReleaseMutex();
            }
            bool bFinished = false;
            int iWaitTime = 0;
            do
            {
                Thread.Sleep(I_TIME_UPDATE_WAIT_MS);
                if (mutex.WaitOne())
                {
                    if (config != null)
                    {
                        bFinished = true;
                    }
                    mutex.ReleaseMutex();
                }
                if (iWaitTime > I_TIME_MAX_TIMEOUT_NFC_WAIT)
                {
                    bFinished = true;
                }
                iWaitTime += I_TIME_UPDATE_WAIT_MS;

            } while (bFinished == false);


            return new Tuple<object, object>(config, values);
        }
        /// <summary>
        /// Polls every 100 ms until reportWriteFinished sets Finished_Success. After about 6.2 s it
        /// records Finished_Failed and stops waiting.
        /// </summary>
        private bool waitWriteFinished()
        {
            bool bState = false;
            bool bFinished = false;
            // Reset before polling, so a Finished_Success left over from an earlier write does not
            // end this wait at once.
            write_status = enuWriteEvent.Pending;
            int iWaitTime = 0;
            do
            {
                Thread.Sleep(I_TIME_UPDATE_WAIT_MS);
                if (mutex.WaitOne())
                {
                    if (write_status.Equals(enuWriteEvent.Finished_Success))
                    {
                        bFinished = true;
                    }
                    mutex.ReleaseMutex();
                }
                if (iWaitTime > I_TIME_MAX_TIMEOUT_NFC_WAIT)
                {
                    if (mutex.WaitOne())
                    {
                        write_status = enuWriteEvent.Finished_Failed;
                        mutex.ReleaseMutex();
                    }
                    bFinished = true;
                }
                iWaitTime += I_TIME_UPDATE_WAIT_MS;

            } while (bFinished == false);

            return bState;
        }
        /// <summary>
        /// Takes the configuration and values text of a read. TagFactory parses it into the object
        /// pair that the waits and updateState work with. A null parse result stores nothing, so a
        /// waiting read keeps polling until it times out. It returns true in either case.
        /// </summary>
        public bool updateNfcConfiguration(string config, string values)
        {
            Tuple<Object, Object> results = TagFactory.getInstance().getTagProperties(config, values);
            if (results != null)
            {
                if (mutex.WaitOne())
                {
                    this.config = results.Item1;
                    this.values = results.Item2;
                    mutex.ReleaseMutex();
                }

            }
            return true;
        }
        /// <summary>
        /// Ends a pending waitWriteFinished with success. It must come after the wait has begun,
        /// because a call made before then is overwritten when waitWriteFinished sets Pending.
        /// </summary>
        public void reportWriteFinished()
        {
            if (mutex.WaitOne())
            {
                write_status = enuWriteEvent.Finished_Success;
                mutex.ReleaseMutex();
            }

        }
        #endregion





    }
}
