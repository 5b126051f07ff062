/*
 * Runs one production step that writes an Elason tag configuration over NFC and reads it back to
 * confirm the write. StartProcess takes the single tag key from the parent batch container, checks
 * that the tag is not rejected, and starts a BackgroundWorker. DoWork reads the tag on the reader
 * and builds the configuration from the stored production config. It then writes that
 * configuration with retries and marks the tag in TagProductionController. The completion handler
 * settles the tag's ResultState according to the parallel mode, then either raises onCompleted or
 * restarts the step, and records the step time. m_iTagKey, m_tagConfig and the per-tag mutex are
 * shared between these stages.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachineUpdate;
using static LanlaDor.Controller.StateMachineUpdate.ProdResult;
using LanlaDor.Model.Production;
using LanlaDor.Views.Production.StatesConfiguration;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.WindowsAPICodePack.Dialogs;
using LanlaDor.Properties;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.Common;
using Newtonsoft.Json.Linq;

namespace LanlaDor.Controller.StateMachine.Elason
{
    /// <summary>
    /// Registered as the ElasonTagCustomize step with a tag-transformation action. Its result
    /// reaches listeners through onCompleted, together with the configuration that was written.
    /// </summary>
    public class SmiElasonTagWriteCustomizationNfc : StateMachineItem
    {
        #region Constant

        /// <summary>
        /// Pause before each write attempt after the first. With I_MAX_RETRY this allows at most
        /// five pauses, 10 seconds of waiting in total.
        /// </summary>
        private const int I_MAX_WAIT_MS = 2000;

        /// <summary>
        /// Bound for the write-and-verify loop. The counter starts at 0 and the loop runs while it
        /// is at most this value, so a tag gets up to six write attempts.
        /// </summary>
        private const int I_MAX_RETRY = 5;

        /// <summary>
        /// Virtual MAC value compared case-insensitively with the stored config. When the stored
        /// value equals it, the copied value is left as is, neither upper-cased nor stripped of
        /// colons.
        /// </summary>
        private const string DEFAULT_VIRTUAL_MAC_ADDRESS = "000000000000";

        #endregion

        #region Members

        /// <summary>
        /// Configuration for the current run. It first holds the tag read from the reader, is then
        /// replaced by a copy of the stored production config, adjusted and written, and is finally
        /// handed to onCompleted.
        /// </summary>
        private TagElasonBase m_tagConfig;
        /// <summary>
        /// Set when a tag's mutex has been taken. The completion handler clears it on entry and
        /// releases a mutex only if its own branches set it again.
        /// </summary>
        private bool m_bReleaseTag = false;
        /// <summary>
        /// Running tag index used only on the automatic-tester path. After each verified write the
        /// tag key becomes this value and the index grows by one, so successive tags get keys 0, 1,
        /// 2 and so on.
        /// </summary>
        private ulong m_iIndexTagList = 0;

        /// <summary>
        /// Key of the tag this run works on, with -1 meaning none. StartProcess fills it from the
        /// batch, DoWork may reset it to -1 or replace it with the running index, and the
        /// completion handler skips all tag updates when it is -1.
        /// </summary>
        private int m_iTagKey = -1;

        #endregion

        #region Constructor
        /// <summary>
        /// constructor for the instance of the controller
        /// </summary>
        public SmiElasonTagWriteCustomizationNfc()
        {
            initializeComponents();
        }

        /// <summary>
        /// constructor used by copy system
        /// </summary>
        /// <param name="smi"></param>
        public SmiElasonTagWriteCustomizationNfc(SmiElasonTagWriteCustomizationNfc smi)
        {
            // The copy takes the step type first, then a cloned mapping item, a new transition
            // configuration only when the source has one, and the source's GUI adapter file path.
            initializeComponents();

            // copy transition configuration
            m_oMapItem = ToolsMapping.clone(smi.m_oMapItem);

            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }

            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }

        /// <summary>
        /// Initialize component
        /// </summary>
        private void initializeComponents()
        {
            this.updateType(EnuStateMachineStepsAvailable.ElasonTagCustomize);
            this.m_eStepAction = LanlaDor.Controller.StateMachineUpdate.EnuTagTransformation.TagTransformation;
        }
        #endregion

        #region Public

        /// <summary>
        /// set Scanner data
        /// </summary>
        /// <param name="obj"></param>
        public override void setConfig(object obj)
        {
            // The base class stores the configuration before listeners are notified, so they see
            // the new values.
            base.setConfig(obj);

            onNotifyChanged();
        }

        /// <summary>
        /// check if condition is succeed
        /// </summary>
        /// <returns></returns>
        public override bool isConditionSucceed()
        {
            // Cleared at the start of DoWork and set at the end of the completion handler whatever
            // the write result. True therefore means the run finished, not that it succeeded; the
            // outcome travels through onCompleted.
            return m_bConditionMet;
        }

        /// <summary>
        /// start NFC scan
        /// </summary>
        /// <returns></returns>
        public override int StartProcess()
        {
            // When a previous run is still busy, it is cancelled and m_bRestartProcess is set,
            // before anything it uses is replaced. The completion handler then starts the step
            // again instead of reporting completion.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;

                // Returned even though the cancel request was sent, because the actual restart
                // happens later in the completion handler.
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // Init Statistics
            if (EnuParallelStateMachine.Parallel != this.m_eParallelStateMachine) // Not added in the //
            {
                // Statistics are reset only for steps not run in parallel. The completion handler
                // fills DStepTime only when StrKey still matches this step's key.
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = this.m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = this.m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }                
            
            // Arriving from any state other than active or active-with-error counts as a reset, so
            // the list of tags already processed OK is emptied.
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active) &&
                !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                // clear last tag ok if reset
                m_lstrLastTagsOk.Clear();
            }
    
            m_eStateRunning = EnuStateRunning.state_running;

            // init variable
            m_bReleaseTag = false;
            

            // init worker
            m_worker.DoWork -= new DoWorkEventHandler(M_worker_DoWork);
            // Together with the DoWork removal above, these removals make the additions below
            // attach each handler exactly once, however often StartProcess runs. Removing a
            // handler that is not attached does nothing.
            m_worker.ProgressChanged -= new ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);

            m_worker.DoWork += new DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged += new ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);
            
            // Both flags must be on; otherwise ReportProgress in DoWork and CancelAsync in cancel
            // throw InvalidOperationException.
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            try
            {
                // get associated tags from batch (to avoid the retrieval of all the tags in the board in ALL the virtual jigs)  
                if (ProductionController.getInstance().isStepKeyContained(this.m_strKeyParent) && 
                    ProductionController.getInstance().getStepFromKey(this.m_strKeyParent) is StateMachineContainer)
                {
                    // The worker starts only when the parent is a batch container holding exactly
                    // one tag key. A missing parent, any other container or a rejected tag falls
                    // through to the error exit below.
                    if ((ProductionController.getInstance().getStepFromKey(this.m_strKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch) &&
                        (ProductionController.getInstance().getStepFromKey(this.m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count == 1) // associated batch with this ESTT
                    {
                        // Example: a batch with liTagKeys = [7] makes this run work on tag 7.
                        m_iTagKey = (ProductionController.getInstance().getStepFromKey(this.m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];
                        if (m_iTagKey != -1)
                        {
                            // Tags rejected by code or by user are not written; the step ends with
                            // an error instead.
                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode) && // check for Rejected tags
                                !TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser))  // check for Rejected tags
                            {
                                // start worker
                                try
                                {
                                    // Raised before RunWorkerAsync so that listeners see the start
                                    // before the worker's first progress report.
                                    onStartedProgress(null);

                                    m_worker.RunWorkerAsync();

                                    return StateMachineErrors.I_ERROR_OK;
                                }
                                catch
                                {
                                    // If starting the worker throws, for example because it is
                                    // still busy, the step is left active with error and KO is
                                    // returned without touching any tag state.
                                    m_eStateRunning = EnuStateRunning.state_activeWithError;

                                    updateRunningState(false);

                                    return StateMachineErrors.I_ERROR_KO;
                                }
                            }
                        }
                    }
                }

                // Reached when the batch checks fail. No worker runs, so this call raises neither
                // the completion handler nor onCompleted.
                m_eStateRunning = EnuStateRunning.state_activeWithError;

                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }
            catch
            {
                // An exception while looking up the parent or the tag ends the step the same way
                // as a failed check.
                m_eStateRunning = EnuStateRunning.state_activeWithError;

                updateRunningState(false);

                return StateMachineErrors.I_ERROR_KO;
            }
        }

        /// <summary>
        /// Try to cancel transition
        /// </summary>
        /// <returns></returns>
        public override int cancel()
        {
            // Cancellation is only requested here. DoWork checks it before reading the tag and
            // after each write, where it skips the read-back for that attempt.
            if (m_worker.IsBusy)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Cancellation is happening while the processing is not finished : {0}", this.GetType()), LogEventType.Warning));
                m_worker.CancelAsync();
            }

            // OK is returned whether or not a run was active.
            return StateMachineErrors.I_ERROR_OK;
        }
        #endregion

        #region Private

        /// <summary>
        /// Get the tag name from the batch list
        /// </summary>
        /// <returns>int tag index</returns>
        private int getTagIncrement()
        {
            // Relies on m_tagConfig already holding the tag read in DoWork, whose name is the
            // value searched for.
            string strTagName = m_tagConfig.properties.name.value.ToString();

            if ((ProductionController.getInstance().getStepFromKey(this.m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count > 0)
            {
                // id start from 0 to the last index _index_last
                for (int i = 0; i <= (ProductionController.getInstance().getStepFromKey(this.m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0]; i++)
                {
                    // Returns the first index from 0 up to the batch's first key whose stored tag
                    // name equals the read name. Example: with batch key 3 and names A, B, C, D at
                    // indexes 0 to 3, reading D gives 3, which matches the key; reading C gives 2,
                    // and DoWork drops the tag.
                    if (TagProductionController.getInstance().getTagName(i).Equals(strTagName))
                    {
                        // id already initialized by Tag
                        return i;
                    }
                }
            }
            // Returned when the batch is empty or no index up to the key has that name. DoWork
            // then treats the read tag as not belonging to this batch.
            return -1;
        }
        #endregion

        #region Event
    
        /// <summary>
        /// manage end of worker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Starts from active-with-error, so any path below that finds no usable tag ends as a
            // failure. The release flag is cleared so that only a mutex taken in this handler is
            // released here.
            m_eStateRunning = EnuStateRunning.state_activeWithError;
            m_bReleaseTag = false;

            bool bResult = false;

            ///////////////////////
            // Worker is a success
            if (e != null)
            {
                if (e.Cancelled)
                {
                    bResult = false;
                }
                else if (e.Result != null)
                {
                    // Holds the bVerify value set by DoWork, which is false when no tag was
                    // processed; a cancelled run counts as a failure.
                    bResult = (bool)e.Result;
                }
            }

            // -1 here means DoWork found no matching tag, so the tag table is not touched.
            if (-1 != m_iTagKey)
            {
                // Assumed active unless a mode branch below finds the tag not validly processed by
                // this step. Example: after a verified write DoWork set CurrentSmi to this step's
                // key and the state to ProcessedValid, so no branch downgrades it.
                m_eStateRunning = LanlaDor.Controller.StateMachineUpdate.EnuStateRunning.state_active;

                // In Parallel mode, a tag this step did not claim and that is not already valid is
                // rejected by code. Both branches of the container check do the same.
                if (EnuParallelStateMachine.Parallel == this.m_eParallelStateMachine) // all are tested
                {
                    if ((ProductionController.getInstance().isStepKeyContained(this.m_strKeyParent)) &&
                            (ProductionController.getInstance().getStepFromKey(this.m_strKeyParent) is StateMachineContainer) &&
                            (ProductionController.getInstance().getStepFromKey(this.m_strKeyParent) as StateMachineContainer).isConditionSucceed())
                    {
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != this.m_strKey
                            && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = LanlaDor.Controller.StateMachineUpdate.EnuStateRunning.state_activeWithError;

                            // The tag's mutex is held while its result state changes; it is
                            // released after the mode branches, through m_bReleaseTag.
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                            this.m_bReleaseTag = true;

                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.RejectedByCode;
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("The Tag : " + m_iTagKey + " was rejected", LogEventType.Warning));
                        }
                    }
                    else
                    {
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != this.m_strKey
                            && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = LanlaDor.Controller.StateMachineUpdate.EnuStateRunning.state_activeWithError;

                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                            this.m_bReleaseTag = true;

                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.RejectedByCode;
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("The Tag : " + m_iTagKey + " was rejected", LogEventType.Warning));
                        }
                    }
                }
                else if (EnuParallelStateMachine.Main == this.m_eParallelStateMachine ||
                      EnuParallelStateMachine.Both == this.m_eParallelStateMachine) // only the tested ones are updated
                {
                    // In Main or Both mode, a tag last claimed by another step is marked processed
                    // unvalid under its mutex. A tag claimed by this step but not valid is marked
                    // the same way without taking the mutex.
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != this.m_strKey)
                    {
                        m_eStateRunning = LanlaDor.Controller.StateMachineUpdate.EnuStateRunning.state_activeWithError;

                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        this.m_bReleaseTag = true;

                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid; // not the same tag
                    }
                    else if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = LanlaDor.Controller.StateMachineUpdate.EnuStateRunning.state_activeWithError;

                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                    }
                }

                if (m_bReleaseTag)
                {
                    // Released on the same thread that called WaitOne in this handler, as a Mutex
                    // requires.
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                }
            }
            else
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            // Set before updateRunningState and onCompleted, so anything they trigger sees the
            // step as finished.
            m_bConditionMet = true;

            // update state
            if (this.m_eStateRunning.Equals(EnuStateRunning.state_running))
            {
                m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (this.m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            updateRunningState(false);

            // When a restart is pending, onCompleted is not raised, so the next run supplies the
            // outcome. The step starts again, on the tag now in the batch.
            if (this.m_bRestartProcess) // restart the step with waiting task
            {
                StartProcess();
                this.m_bRestartProcess = false;
            }
            else
            {
                // The outcome and the written configuration go to listeners. bResult is false
                // after cancellation, after any failure and when no tag matched.
                onCompleted(bResult, m_tagConfig);
            }
                    
            // Set statistics time
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(this.m_strKey))
            {
                // Elapsed seconds since StartProcess filled TimeStart; for example, a completion
                // 12.5 s after TimeStart stores 12.5. Skipped when another step has since replaced
                // StepStatistics, which includes parallel runs where this step never set it.
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        /// <summary>
        /// manage progress event from worker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Forwards the worker's percentage (0, 33, 66 or 100 from DoWork) and the step text to
            // the step's progress listeners.
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// Function loop connecting the NFC to write the configuration and checking the integrity
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Cleared first so that isConditionSucceed reads false for the whole run. e.Result
            // defaults to false for every path that does not reach verification.
            m_bConditionMet = false;
            e.Result = false;
            // Key of the tag whose mutex this method holds, or -1. It is kept apart from m_iTagKey
            // because the automatic-tester path replaces m_iTagKey before the release.
            int iLockedTagKey = -1;

            try
            {
                // manage NFC connection
                m_worker.ReportProgress(0, Resources.SmiBluePuckTagEnableNfc_Step_ManageNfcConnection);

                // Open and close log events bracket the run. The catch also logs the close, so
                // both events appear on failure.
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(this.GetType()));

                // check if device is enable
                if (!NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty) &&
                    !this.m_worker.CancellationPending)
                {
                    // Read NFC Tag
                    Tuple<object, object, long> tple = NFCReaderController.getInstance().readTag();

                    // The read result is kept only when it is an Elason tag. Its name is what
                    // getTagIncrement matches against the batch.
                    if (tple.Item1 is TagElasonBase)
                    {
                        m_tagConfig = (tple.Item1 as TagElasonBase);
                    }

                    // The run continues only when the read tag's name first appears at the batch
                    // key's index. Otherwise the key is set to -1 below and nothing is written.
                    if (-1 != m_iTagKey && m_iTagKey == getTagIncrement())
                    {
                        // clone to avoid update configuration tag
                        m_tagConfig = new TagElasonBase();
                        // From here on, the tag read from the reader is used only for the type
                        // check before the configuration is applied.
                        m_tagConfig.copy(TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase);
                    
                        // Try to take the tag
                        if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode) && // check for Rejected tags
                            !TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser) && // check for Rejected tags
                            ( !TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.ProcessedUnvalid) || // tag already valid
                              TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey)) // transitionnal invalid tag
                        {
                            // WaitOne is called only when the tag passes the rejection and state
                            // checks. iLockedTagKey records which tag's mutex is held, so it is
                            // released exactly once, further down in this method.
                            if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                            {
                                // The completion handler clears m_bReleaseTag on entry, so the
                                // release of this mutex is the one done later in this method.
                                m_bReleaseTag = true;
                                iLockedTagKey = m_iTagKey;
                                // Pending with this step as CurrentSmi marks the tag as being
                                // worked on here. The claim check after verification lets it
                                // through again because CurrentSmi matches.
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.Pending;
                                // update last state
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = this.m_strKey;
                            }
                        }

                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Current configuration write in tag : "));

                        // Apply configuration
                        if (tple.Item1 is TagElasonBase) // readability for wrapped tag
                        {
                            // Enable tag for test
                            m_tagConfig.properties.enable.value = 1;

                            // Custom frame
                            if ((TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase).custom_frame?.value != null)
                            {
                                int iCustomFrame;

                                // The custom frame is copied only when the stored ble_frame_type
                                // parses to 1. Example: a stored 1 copies the frame and sets
                                // ble_frame_type to 1; 0, a non-number or a missing field leaves
                                // the copied config as it is.
                                if ((TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase).properties?.ble_frame_type?.value != null && 
                                    int.TryParse((TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase).properties?.ble_frame_type?.value.ToString(), out iCustomFrame) && 
                                    iCustomFrame == 1) 
                                {
                                    if (m_tagConfig.custom_frame == null)
                                    {
                                       m_tagConfig.custom_frame = new JsonField();
                                    }
                                    
                                    m_tagConfig.custom_frame.value = (TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase).custom_frame.value.ToString();

                                    if (m_tagConfig.properties.ble_frame_type == null)
                                    {
                                       m_tagConfig.properties.ble_frame_type = new JsonField();
                                    }
                                    m_tagConfig.properties.ble_frame_type.value = 1;           
                                }
                            }

                            // Virtual Mac Address
                            if ((TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase).properties?.virtual_mac_address?.value != null &&
                                (TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase).properties.virtual_mac_address.value.ToString().ToLower() != DEFAULT_VIRTUAL_MAC_ADDRESS.ToLower())
                            {                            
                                // A stored virtual MAC other than the default constant is
                                // normalized: upper case, colons removed. For example,
                                // aa:bb:cc:dd:ee:ff becomes AABBCCDDEEFF.
                                if (m_tagConfig.properties.virtual_mac_address == null)
                                {
                                    m_tagConfig.properties.virtual_mac_address = new JsonField();
                                }
                                m_tagConfig.properties.virtual_mac_address.value = (TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase).properties.virtual_mac_address.value.ToString().ToUpper().Replace(":", "");
                            }

                            // Backup tag parameters
                            if((TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase).production.production_cold_chain_mode != null)
                            {
                                if(m_tagConfig.production.production_cold_chain_mode == null)
                                {
                                    m_tagConfig.production.production_cold_chain_mode = new JsonField();
                                }
                                // Copied only when the stored production section has the cold
                                // chain field; the value is taken as it is.
                                m_tagConfig.production.production_cold_chain_mode.value = (TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase).production.production_cold_chain_mode.value;
                            }

                            // Get password from the shop floor by pre-programming
                            if (m_tagConfig.security == null)
                            {
                                // Security and its read-only password field are created when
                                // missing, so the assignment below never meets a null.
                                m_tagConfig.security = new ElasonSecurityProperties();
                            }

                            if (m_tagConfig.security.password_authenticate_ro == null)
                            {
                                m_tagConfig.security.password_authenticate_ro = new JsonField();
                            }
                            m_tagConfig.security.password_authenticate_ro.value = "<TAG_PASSWORD>";

                            // log configuration without security properties
                            TagElasonBase tagLog = new TagElasonBase();
                            // The log copy has security removed, so the password field set above
                            // never reaches the production log. m_tagConfig keeps it for the
                            // write.
                            tagLog.copy(m_tagConfig);
                            tagLog.security = null;
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(tagLog.toJson()));
                        }

                        // manage configuration writing
                        m_worker.ReportProgress(33, Resources.SmiBluePuckTagEnableNfc_Step_WritingConfiguration);

                        // bVerify becomes true only when the written config reads back equal;
                        // iRetryCount counts the attempts made.
                        bool bVerify = false;
                        int iRetryCount = 0;

                        do
                        {
                            // retry waiting time
                            if (iRetryCount > 0)
                            {
                                // There is no pause before the first attempt. Each later attempt
                                // waits I_MAX_WAIT_MS, so six failed attempts include 10 seconds
                                // of waiting.
                                Thread.Sleep(I_MAX_WAIT_MS);
                            }

                            // Set tag in JSON format
                            string strDataWrap = TagFactory.getInstance().getJson(m_tagConfig);

                            // write raw configuration
                            byte[] yfTag = ElasonWrapper.getInstance().unwrap(strDataWrap);

                            // Item1 of the write result signals success. A failed write or a
                            // pending cancellation skips the read-back and leaves bVerify false,
                            // and the loop tries again while attempts remain.
                            if (NFCReaderController.getInstance().writeRawConfiguration(yfTag).Item1 && 
                                !this.m_worker.CancellationPending) // check if cancellation is requested
                            {
                                // manage configuration verification
                                m_worker.ReportProgress(66, Resources.SmiBluePuckTagEnableNfc_Step_MatchConfiguration);

                                // Read configuration
                                Tuple<object, object, long> tpleRead = NFCReaderController.getInstance().readTag();

                                // A read that does not return an Elason tag leaves bVerify false
                                // for this attempt.
                                if (tpleRead.Item1 is TagElasonBase)
                                {
                                    // clone object
                                    TagElasonBase tag = new TagElasonBase();
                                    // On the written side, firmware version, app info, release
                                    // state and Elason version are cleared on a copy before Equals
                                    // is called with the read-back tag.
                                    tag.copy(m_tagConfig);

                                    // Remove non relevant properties for comparison
                                    tag.version_firm = null;
                                    tag.info_app = null;
                                    tag.release_state = null;
                                    tag.version_elason = null;

                                    bVerify = tag.Equals(tpleRead.Item1 as TagElasonBase);
                                }
                            }

                            // Update iterator
                            iRetryCount++;

                        } while ((!bVerify) && (iRetryCount <= I_MAX_RETRY));

                        // save Tag reading
                        e.Result = bVerify;

                        if (bVerify)
                        {
                            // The verified write is taken as final here. On the automatic tester
                            // path, the tag key is replaced by the running list index, so the
                            // later status update acts on that tag and not on the batch tag.
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Configuration Read and Write are Valid"));

                            // set name automatically ?
                            if (ProductionController.getInstance().getAutomaticTester())
                            {
                                // The ulong index is cast to int to become the tag key. The name
                                // goes into the config passed to onCompleted only after the write,
                                // so the tag itself does not receive it here.
                                m_iTagKey = (int)m_iIndexTagList;
                                string strName = TagProductionController.getInstance().getTagFromKey(m_iTagKey).getTagName();
                                m_tagConfig.properties.name.value = strName;
                                m_iIndexTagList++;                               
                            }

                            // Try to take the tag
                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode) && // check for Rejected tags
                            !TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser) && // check for Rejected tags
                                                                                                                                        (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.ProcessedUnvalid) || // tag already valid
                                                                                                                                         TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey)) // transitionnal invalid tag
                            {
                                // The release below acts on the tag whose mutex was taken at
                                // the claim above, not on this one.
                                this.m_bReleaseTag = true;
                                // The same rejection and state checks as the first claim decide
                                // whether this tag is counted. A counted tag passes through
                                // Pending, gets this step as CurrentSmi, has its transformation
                                // count raised by one and ends ProcessedValid.
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.Pending;
                                // update last state
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = this.m_strKey;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation++;

                                // Tag Okay
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.ProcessedValid;
                            }
                        }
                        else
                        {
                            // On failure the tag keeps Pending from the claim, or its earlier
                            // state when the claim checks failed. The completion handler then
                            // settles it.
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC CONFIGURATION IS INVALID !", LogEventType.Error));
                        }

                        // release mutex
                        if (iLockedTagKey != -1)
                        {
                            // The local is cleared before the release, so the catch below cannot
                            // release the same mutex a second time if anything after this throws.
                            int iKey = iLockedTagKey;
                            iLockedTagKey = -1;
                            TagProductionController.getInstance().getTagFromKey(iKey).mutTag.ReleaseMutex();
                        }
                    }
                    else
                    {
                        // A read tag that does not match the batch key clears the key. The
                        // completion handler then ends the step with an error and leaves the tag
                        // table alone.
                        m_iTagKey = -1;
                    }
                }

                ////////////////////   
                // process Finished 

                // indicate end
                m_worker.ReportProgress(100, Resources.SmiBluePuckTagEnableNfc_Step_Configuration);

                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(this.GetType()));
            }
            catch (Exception ex)
            {
                // Exceptions from reading, writing or the tag table end the run here. e.Result
                // keeps whatever was last assigned, which is false unless verification had already
                // finished.
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent (string.Format("Nfc reading / writing failed {0}", ex.Message), LogEventType.Error));
                if (iLockedTagKey != -1)
                {
                    // Released here, on the worker thread that took it, when the exception came
                    // before the normal release.
                    TagProductionController.getInstance().getTagFromKey(iLockedTagKey).mutTag.ReleaseMutex();
                }
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(this.GetType()));
            }
        }

        #endregion
    }
}
