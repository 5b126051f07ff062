/*
 * Reads a Wirepas tag's configuration over an NFC reader, checks it against the configuration held
 * for the single tag of the parent batch container, and sets that tag's production result.
 * StartProcess resets the run state, finds the tag key, copies its TagWle configuration and starts
 * the background worker. M_worker_DoWork does the reads and writes the shared tag record while
 * holding the tag's mutTag mutex. M_worker_RunWorkerCompleted turns the worker result into the
 * step's running state, adjusts the tag's result state for the parallel mode, records the step
 * time and reports completion. Shared state lives in the ProductionController and
 * TagProductionController singletons.
 */
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachineUpdate;
using static LanlaDor.Controller.StateMachineUpdate.ProdResult;
using LanlaDor.Error;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Views.Dialog.WizardSheet;
using LanlaDor.Views.Production.StatesConfiguration;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace LanlaDor.Controller.StateMachine.Wirepas
{
    /// <summary>
    /// State machine step that is cloned through its copy constructor; the run-time fields below
    /// are rebuilt by StartProcess on each run rather than carried over.
    /// </summary>
    [Serializable()]
    public class SmiWirepasConfigureNfc : StateMachineItem
    {
        #region Members

        private string m_strFirmwareVersion = string.Empty;
        private List<String> m_lstrRecords = new List<string>();
        /// <summary>
        /// Key of the tag being produced; stays -1 until StartProcess finds a batch container
        /// holding exactly one tag.
        /// </summary>
        private int m_iTagKey = -1;
        /// <summary>
        /// Private copy of the tag's TagWle configuration, taken in StartProcess; its title is what
        /// the tag read over NFC must match.
        /// </summary>
        private TagWle m_tagWle;
        /// <summary>
        /// Reset to true at each start; a false value together with a failed result sends the
        /// completed handler down the invalid-type branch instead of updating the tag.
        /// </summary>
        private bool m_bConfigTypeValid = true;
        /// <summary>
        /// True while this step holds the tag's mutTag mutex, so the same handler that called
        /// WaitOne also releases it.
        /// </summary>
        private bool m_bReleaseTag = false;
        private bool m_bAlreadyDone = false;

        #endregion

        #region Getters and Setters

        /// <summary>
        /// Not written by the XmlSerializer, so a deserialized step gets its value from
        /// ProductionController through initializeComponents.
        /// </summary>
        [XmlIgnore]
        public string StrFirmwareVersion
        {
            get { return m_strFirmwareVersion; }
            set { m_strFirmwareVersion = value; }
        }

        [XmlIgnore]
        public List<String> LstrRecords
        {
            get { return m_lstrRecords; }
            set { m_lstrRecords = value; }
        }

        #endregion

        #region Ctor
        /// <summary>
        /// Each new step starts with the records and firmware version currently held by
        /// ProductionController.
        /// </summary>
        public SmiWirepasConfigureNfc()
        {
            initializeComponents();
        }

        public SmiWirepasConfigureNfc(SmiWirepasConfigureNfc smi)
        {
            // initializeComponents first loads the controller's records; the lines below then
            // replace them with the source step's own values.
            initializeComponents();

            m_oMapItem = ToolsMapping.clone(smi.OMapItem);
            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
            // The list is cleared and refilled in place because m_oCurrentStateObject points at
            // this same list instance; a new list would leave that reference on the old contents.
            m_lstrRecords.Clear();
            foreach (string strRecord in smi.LstrRecords)
            {
                m_lstrRecords.Add(strRecord);
            }
            m_strFirmwareVersion = smi.StrFirmwareVersion;
        }

        private void initializeComponents()
        {
            this.updateType(EnuStateMachineStepsAvailable.WirepasConfigureNfc);
            // The current state object and m_lstrRecords are the same list, so later changes to
            // the records are seen through it.
            m_oCurrentStateObject = m_lstrRecords;
            m_eStepAction = EnuTagTransformation.TagTransformation;

            m_lstrRecords.Clear();
            foreach (string strRecord in ProductionController.getInstance().LstrRecords)
            {
                m_lstrRecords.Add(strRecord);
            }
            m_strFirmwareVersion = ProductionController.getInstance().StrVersionFirmware;
        }
        #endregion

        #region Configuration
        public override void setConfig(Object obj)
        {
            base.setConfig(obj);
            // Listeners are notified after the base class has applied the new configuration.
            onNotifyChanged();
        }
        #endregion

        #region Process State Machine

        public override int cancel()
        {
            // CancelAsync only sets CancellationPending; DoWork checks it after the NFC read
            // returns, so the cancel takes effect at that point. The method returns I_ERROR_OK
            // whether or not a run was active.
            if (m_worker.IsBusy)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Cancellation is happening while " +
                                                              "the processing is not finished : {0}", GetType()),
                                                               LogEventType.Warning));
                m_worker.CancelAsync();
            }

            return StateMachineErrors.I_ERROR_OK;
        }

        public override bool isConditionSucceed()
        {
            // Reports the field set by the completed handler, which is true after any run that
            // reached the tag-update branch, not the worker's own read result.
            return m_bConditionMet;
        }

        public override int StartProcess()
        {
            // A busy worker is asked to cancel, before anything it uses is replaced, and the
            // restart flag makes the completed handler start the step again.
            if (m_worker.IsBusy == true)
            {
                // Cancel the asynchronous operation.
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // Step statistics are only restarted for a non-parallel step; a parallel step leaves
            // the running entry untouched.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }
            // The list of last good tags survives a restart from an active state and is emptied
            // otherwise.
            if (!(m_eStateRunning.Equals(EnuStateRunning.state_active)) &&
                !(m_eStateRunning.Equals(EnuStateRunning.state_activeWithError)))
            {
                m_lstrLastTagsOk.Clear();
            }

            m_bConfigTypeValid = true;
            m_eStateRunning = EnuStateRunning.state_running;
            m_bReleaseTag = false;
            // Clearing the copied configuration makes the null check below fail unless this run
            // finds a valid TagWle again.
            m_tagWle = null;

            if (OMapItem == null)
            {
                return StateMachineErrors.I_ERROR_MAP_ITEM_IS_NOT_DEFINE;
            }

            // We Remove The Event handler if it had
            m_worker.DoWork -= new DoWorkEventHandler(M_worker_DoWork);
            // Removing before adding keeps exactly one subscription per handler no matter how
            // often StartProcess runs, since removing a handler that is not attached does nothing.
            m_worker.ProgressChanged -= new ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);

            // We associate the event handler to the worker
            m_worker.DoWork += new DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged += new ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);

            // true to support progress-reporting
            m_worker.WorkerReportsProgress = true;
            // true to support cancellation
            m_worker.WorkerSupportsCancellation = true;

            try
            {
                // The tag key and its configuration are only taken when the parent container runs
                // in batch mode with exactly one tag; otherwise m_tagWle stays null and the step
                // fails below.
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) &&
                    ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
                {
                    // Example: a Batch container with TagBatch.liTagKeys = [42] sets m_iTagKey to
                    // 42; with two keys or a non-batch repeat condition no key is taken.
                    if ((ProductionController.getInstance().getStepFromKey(m_strKeyParent)
                        as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch)
                        && 1 == (ProductionController.getInstance().getStepFromKey(m_strKeyParent)
                        as StateMachineContainer).TagBatch.liTagKeys.Count)
                    {
                        m_iTagKey = (ProductionController.getInstance().getStepFromKey(m_strKeyParent)
                            as StateMachineContainer).TagBatch.liTagKeys[0];
                        // check config type
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).config is TagWle)
                        {
                            // A copy is made so that later changes to the stored tag configuration
                            // do not affect the title compared in DoWork or the configuration
                            // passed to onCompleted.
                            m_tagWle = new TagWle();
                            m_tagWle.copy(TagProductionController.getInstance().
                                getTagFromKey(m_iTagKey).config as TagWle);
                        }
                        else
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            updateRunningState(false);
                            return StateMachineErrors.I_ERROR_KO;
                        }
                    }
                }
                // Reached with a null configuration when there is no parent container, no
                // single-tag batch, or the key lookup failed; the step is marked active with
                // error.
                if (null == m_tagWle)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    updateRunningState(false);
                    return StateMachineErrors.I_ERROR_KO;
                }
                // Listeners are told the step started before the worker thread begins its NFC
                // read.
                onStartedProgress(null);

                m_worker.RunWorkerAsync();
                return StateMachineErrors.I_ERROR_OK;
            }
            catch
            {
                // Any exception thrown while looking up the parent or tag, or by RunWorkerAsync,
                // ends as an error state and I_ERROR_KO rather than propagating.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }
        }

        // This event handler deals with the results of the
        // background operation.
        void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bool bConditionMet = false;
            // Shows an error dialog before the result is evaluated; in the code here DoWork only
            // ever sets this flag to false.
            if (m_bAlreadyDone)
            {
                BaseError error = new BaseError();
                error.StrErrorMessage = Properties.Resources.UcTagBleConfigureNfc_AlreadyDoneTag;
                WizardFactory.getInstance().getErrorDisplay(error).ShowDialog();
            }
            m_bReleaseTag = false;

            // The worker result counts only when the run was not cancelled, raised no exception
            // and set a Result; a DoWork that returns early without setting e.Result therefore
            // gives false.
            if (e != null)
            {
                if (e.Cancelled == true)
                {
                    bConditionMet = false;
                }
                else if (e.Error == null && e.Result != null)
                {
                    bConditionMet = (bool)e.Result;
                }
            }

            if (!bConditionMet && (false == m_bConfigTypeValid))
            {
                onCompleted(bConditionMet, Properties.Resources.UcConfigureNfc_InvalidType);
            }
            else
            {
                // Update the tag status on the finished process
                if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
                {
                    // In parallel mode, when the parent container already reports success and
                    // another step owns the tag without a valid result, the tag is rejected by
                    // code; otherwise such a tag is marked ProcessedValid.
                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) &&
                        ProductionController.getInstance().getStepFromKey(m_strKeyParent)
                        is StateMachineContainer && (ProductionController.getInstance().
                        getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed())
                    {
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi
                        != m_strKey && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                        {
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                            m_bReleaseTag = true;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState =
                                EnuProdResultState.RejectedByCode;
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format
                                ("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                        }
                    }
                    else
                    {
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi
                            != m_strKey && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                        {
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                            m_bReleaseTag = true;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState =
                                EnuProdResultState.ProcessedValid;
                        }
                    }
                }
                else if (EnuParallelStateMachine.Main == m_eParallelStateMachine || EnuParallelStateMachine.Both == m_eParallelStateMachine)
                {
                    // In main or both mode a tag last handled by another step becomes
                    // ProcessedUnvalid; when this step handled it, only a result other than
                    // ProcessedValid is downgraded to ProcessedUnvalid.
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi
                        != m_strKey)
                    {
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState =
                            EnuProdResultState.ProcessedUnvalid;
                    }
                    else if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                    {
                        // This write is made without taking the tag mutex, unlike the other
                        // branches.
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState =
                        EnuProdResultState.ProcessedUnvalid;
                    }
                }
                // Releases the mutex only if one of the branches above took it, so each WaitOne
                // here is paired with one ReleaseMutex.
                if (m_bReleaseTag)
                {
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                }

                // The step's condition is reported met after every run that reaches this branch,
                // even when the worker's read failed; the read result itself goes to onCompleted.
                m_bConditionMet = true;
                // Moves the running state to its matching finished state, e.g.
                // state_runningWithError becomes state_activeWithError; other states stay as they
                // are.
                if (m_eStateRunning.Equals(EnuStateRunning.state_running))
                {
                    m_eStateRunning = EnuStateRunning.state_active;
                }
                else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                }
                updateRunningState(false);

                // A restart queued by StartProcess while the worker was still busy is run now that
                // the previous run has finished, on the tag now in the batch, and onCompleted is
                // skipped for this run.
                if (m_bRestartProcess)
                {
                    // BackgroundWorker is no longer busy while this handler runs, so the restarted
                    // run is not refused as busy.
                    StartProcess();
                    m_bRestartProcess = false;
                }
                else if (m_tagWle != null)
                {
                    // The completion payload carries the configuration copied at start and no
                    // value.
                    TagProduction tagProd = new TagProduction();
                    tagProd.config = m_tagWle;
                    tagProd.value = null;
                    onCompleted(bConditionMet, tagProd);
                }
            }
            // The time is recorded only when the statistics entry belongs to this step. Example:
            // TimeStart 10:00:00.0 and completion at 10:00:02.5 give DStepTime 2.5 seconds.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract
                    (ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Forwards the worker's progress to listeners on the thread that raised
            // ProgressChanged.
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Flags are reset at the start of each run so a value left from a previous run cannot
            // release a mutex or show a dialog.
            m_bConditionMet = false;
            m_bAlreadyDone = false;
            m_bReleaseTag = false;

            // Blocks on the NFC read; cancellation is only checked after it returns.
            Tuple<object, object, long> tuple = NFCReaderController.getInstance().readTag();
            if (m_worker.CancellationPending)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(
                                        "Process detect a cancellation, leaving the processing thread", LogEventType.Warning));
                e.Cancel = true;
                // Setting e.Cancel makes the completed handler treat the run as cancelled and
                // ignore the result.
                e.Result = false;
            }
            else if (tuple != null && tuple.Item2 == null && tuple.Item1 is TagWle)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(
                    "NFC Configuration Read tag to update ID value Success"));
                // A tag is refused when its title differs from the configured one, or when a list
                // of allowed RC values exists and its FW_RS is not in it; with an empty list any
                // FW_RS passes.
                if (!(tuple.Item1 as TagWle).title.Equals(m_tagWle.title) ||
                    (TagProductionController.getInstance().GetAvailableRc().Count > 0
                    && !TagProductionController.getInstance().GetAvailableRc().Contains((tuple.Item1 as TagWle).FW_RS)))
                {
                    // Not the same tag type
                    m_worker.ReportProgress(100, Resources.SmiBluePuckTagEnableNfc_Step_Configuration);
                    // The early return leaves e.Result unset, so the completed handler sees false;
                    // no mutex has been taken yet.
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Invalid firmware version or rc",
                        LogEventType.Warning));
                    ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
                    return;
                }

                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent((tuple.Item1 as TagWle).toJson()));

                Tuple<byte[], long> tupleRead = NFCReaderController.getInstance().readRawByte();
                // The card id is built from the first eight raw bytes; a shorter read leaves the
                // tag untouched and the result unset.
                if (tupleRead.Item1.Length >= 8)
                {
                    // BitConverter gives "04-A1-..." and removing the dashes gives "04A1...";
                    // eight bytes always give a 16-character hex string.
                    string strKeyTag = BitConverter.ToString((tupleRead.Item1.Take(8).ToArray())).Replace("-", "");

                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format
                        ("NFC Card Id : {0}",strKeyTag)));
                    // "0000000000000000"
                    if (!strKeyTag.Equals("0000000000000000"))
                    {
                        // if the Tag has been rejected
                        if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals
                            (EnuProdResultState.RejectedByCode))
                        {
                            // if the Tag has been rejected
                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals
                                (EnuProdResultState.RejectedByUser))
                            {
                                // If it has been processed previously by other
                                // Unvalid Process with a succeed result
                                // The tag Nfc has been done previously
                                if (!TagProductionController.getInstance().
                                   getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.ProcessedUnvalid) ||
                                   TagProductionController.getInstance().
                                               getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey)
                                {
                                    // Holding the tag mutex keeps these writes from interleaving
                                    // with other steps that change the same tag record.
                                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                                    {
                                        m_bReleaseTag = true;
                                        // The tag is marked Pending and owned by this step before
                                        // its fields change, then set to ProcessedValid once the
                                        // identifier and card id are stored.
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState =
                                            EnuProdResultState.Pending;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation++;

                                        // An identifier is associated only when the copied
                                        // configuration carries an Id value; the null-conditional
                                        // chain skips the call for any missing level.
                                        if (m_tagWle?.properties?.Id?.value != null)
                                        {
                                            TagProductionController.getInstance().AssociateIdentifier(
                                            m_iTagKey, m_tagWle.properties.Id.value.ToString());
                                        }
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).cardId = strKeyTag;

                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState =
                                           EnuProdResultState.ProcessedValid;
                                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(m_tagWle.toJson()));
                                    }
                                }
                            }
                        }
                        // The result is true once the card id passes the comparison above, even
                        // when the state checks skipped the tag update.
                        e.Result = true;
                    }
                }
            }
            // Releases the mutex taken above on the same worker thread, as a Mutex must be
            // released by the thread that owns it.
            if (m_bReleaseTag)
            {
                TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
            }
        }
        #endregion
    }
}
