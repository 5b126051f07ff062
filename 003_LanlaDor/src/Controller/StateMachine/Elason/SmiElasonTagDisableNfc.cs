/*
 * Disables an NFC tag by reading its configuration, setting its enable property to 0, writing it
 * back and checking the read-back until it matches. StartProcess runs first. It picks the single
 * tag key from the parent batch container and starts a BackgroundWorker. M_worker_DoWork then does
 * the NFC read, write and verify on the worker thread. It claims the production tag under that
 * tag's mutTag mutex and marks it ProcessedValid on success. M_worker_RunWorkerCompleted sets the
 * final running state, may reject or invalidate the tag, and then either restarts the step or
 * raises onCompleted. m_tagConfig, m_iTagKey and m_bReleaseTag carry state from one phase to the
 * next.
 */
using System.ComponentModel;
using System.Xml.Serialization;

using JalnotorCommunicationLibrary.Nfc.NfcReader;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Views.Production.StatesConfiguration;

using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper;

using System;
using System.Security;
using System.Threading;
using System.Xml.Schema;

namespace LanlaDor.Controller.StateMachine.Elason
{
    /// <summary>
    /// SmiElasonTagDisableNfc : A state machine step that reads the Elason tag configuration over NFC,
    /// disables the tag and writes the configuration back.
    /// </summary>
    [Serializable]
    public class SmiElasonTagDisableNfc : StateMachineUpdate.StateMachineItem
    {
        /// <summary>
        /// Pause in milliseconds before each retry of the write-and-verify loop. With I_MAX_RETRY
        /// there are at most five pauses, about 10 s of waiting in total.
        /// </summary>
        private const int I_MAX_WAIT_MS = 2000;
        /// <summary>
        /// Highest attempt counter at which another pass is still made. The counter starts at 0 and
        /// is tested with &lt;=, so 5 allows six write-and-verify passes.
        /// </summary>
        private const int I_MAX_RETRY = 5;

        /// <summary>
        /// Configuration read from the tag with enable forced to 0. It is what gets written, the
        /// reference for the read-back check, and what onCompleted receives. It keeps its previous
        /// value when a read returns no TagElasonBase.
        /// </summary>
        private TagElasonBase m_tagConfig;
        /// <summary>
        /// Set when this step has taken the tag's mutTag with WaitOne. Every ReleaseMutex call in
        /// this class is guarded by it.
        /// </summary>
        private bool m_bReleaseTag;
        /// <summary>
        /// Next tag key used in automatic tester mode. It grows by one after each valid write and
        /// is never reset here, so runs take keys 0, 1, 2 in turn.
        /// </summary>
        private ulong m_iIndexTagList;
        /// <summary>
        /// Key of the tag being processed, with -1 meaning none. StartProcess sets it from the
        /// batch and DoWork sets it to -1 when the tag on the reader does not match. Completion
        /// uses it to choose between active and error.
        /// </summary>
        private int m_iTagKey = -1;
  
        /// <summary>
        /// Only sets the step type and action; everything else keeps the base defaults.
        /// </summary>
        public SmiElasonTagDisableNfc()
        {
            initializeComponents();
        }
        /// <summary>
        /// Clones the map item and copies the transition configuration only when the source has
        /// one. Runtime fields such as m_tagConfig and m_iTagKey are not copied, so the new step
        /// starts with key -1.
        /// </summary>
        public SmiElasonTagDisableNfc(SmiElasonTagDisableNfc smi)
        {
            initializeComponents();

            m_oMapItem = ToolsMapping.clone(smi.m_oMapItem);

            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }

            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }

        /// <summary>
        /// Shared by both constructors so every instance is typed as ElasonTagDisable and acts as a
        /// tag transformation.
        /// </summary>
        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.ElasonTagDisable);
            m_eStepAction = EnuTagTransformation.TagTransformation;
        }

        //-------------------------- Overridden methods --------------

        public override void setConfig(Object obj)
        {
            // The base applies the configuration first, so the listeners notified next see the new
            // values.
            base.setConfig(obj);
            onNotifyChanged();
        }

        /// <summary>
        /// m_bConditionMet is cleared when DoWork starts and set at the end of completion whatever
        /// the outcome. A true value means the last run finished, not that the write was valid.
        /// </summary>
        public override bool isConditionSucceed()
        {
            return m_bConditionMet; // Return true if step is condition 100% succeed !
        }
        public override int StartProcess()
        {
            // If a previous run is still busy, that run is cancelled and a restart is flagged,
            // before anything it uses is replaced. The restart happens in RunWorkerCompleted, and
            // this call reports that the worker was busy.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // Statistics are replaced only for non-Parallel steps. A Parallel step leaves the
            // controller's current entry alone, and completion writes the time only into an entry
            // keyed with this step.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }
            // Step is reload but it was currently active, do not reload, mean the step was already passed!
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active) && !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                // Last good tags are kept when the step re-enters while still active, and are
                // emptied on a fresh start.
                m_lstrLastTagsOk.Clear();
            }
            m_eStateRunning = EnuStateRunning.state_running;

            // Each run starts without holding any tag mutex.
            m_bReleaseTag = false;

            // Handlers are removed before being added, so repeated StartProcess calls on the same
            // worker attach each handler once. Without this, completion would run once per earlier
            // call.
            m_worker.DoWork -= M_worker_DoWork;
            m_worker.ProgressChanged -= M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted -= M_worker_RunWorkerCompleted;

            m_worker.DoWork += M_worker_DoWork;
            m_worker.ProgressChanged += M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted += M_worker_RunWorkerCompleted;

            // Both flags must be set before RunWorkerAsync: BackgroundWorker throws
            // InvalidOperationException from ReportProgress or CancelAsync when the matching flag
            // is false.
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            try
            {
                // The worker starts only when the parent is a StateMachineContainer in Batch mode
                // holding exactly one tag key, and that tag is neither RejectedByCode nor
                // RejectedByUser. A batch {4} gives m_iTagKey 4, while {4,5} or an empty batch
                // fall through to the error return.
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent))
                {
                    if (ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
                    {
                        if ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch) &&
                             1 == (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count)
                        {
                            m_iTagKey = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];
                            if (-1 != m_iTagKey)
                            {
                                if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                                {
                                    if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                                    {
                                        try
                                        {
                                            // Listeners are told the step started before the
                                            // worker can report any progress.
                                            onStartedProgress(null);
                                            m_worker.RunWorkerAsync();

                                            return StateMachineErrors.I_ERROR_OK;
                                        }
                                        catch
                                        {
                                            // If RunWorkerAsync throws, the step ends with error
                                            // and the handlers stay attached.
                                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                                            updateRunningState(false);
                                            return StateMachineErrors.I_ERROR_KO;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached when any precondition fails. The worker is not started, yet m_iTagKey
                // may already hold the batch key set above.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }
            catch
            {
                // An exception thrown while looking up the parent or the tag also ends the step
                // with error.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }

        }
        /// <summary>
        /// Only requests cancellation, and DoWork checks it just before the first read and after
        /// each write. Completion still runs and decides the final state, and OK is returned
        /// whether or not a run was busy.
        /// </summary>
        public override int cancel()
        {
            if (m_worker.IsBusy)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(String.Format("Cancellation is happening while the processing is not finished : {0}", this.GetType()), LogEventType.Warning));
                m_worker.CancelAsync();
            }

            return StateMachineErrors.I_ERROR_OK;
        }

        /// <summary>
        /// Maps the name in m_tagConfig back to a key by scanning keys 0 up to the batch's first
        /// key, inclusive, and returning the first match, or -1. With batch key 3 and a name equal
        /// to getTagName(2), it returns 2, so DoWork's check against m_iTagKey fails.
        /// </summary>
        private int getTagIncrement()
        {
            ProductionController.getInstance().getIncrementVariable();
            string tName = m_tagConfig.properties.name.value.ToString();

            if ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count > 0)
            {
                int iLastElement = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];
                for (int i = 0; i <= iLastElement; i++)
                {
                    if (TagProductionController.getInstance().getTagName(i).Equals(tName))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        //--------------------- Private -------------------------------

        private void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Starts from error; only the branch for a known tag key raises it to active.
            m_eStateRunning = EnuStateRunning.state_activeWithError;

            m_bReleaseTag = false;
            bool bConfigChanged = false;

            // A cancelled run counts as unchanged and is checked first, since reading Result after
            // cancellation throws. Otherwise Result is the bool set by DoWork.
            if (null != e)
            {
                if (e.Cancelled)
                {
                    bConfigChanged = false;
                }
                else if (null != e.Result)
                {
                    bConfigChanged = (bool)e.Result;
                }
            }

            // A key of -1 means DoWork found no matching tag, so the step ends with error and the
            // tag's result is left untouched.
            if (-1 != m_iTagKey)
            {
                m_eStateRunning = EnuStateRunning.state_active;

                // In Parallel mode the tag is set to RejectedByCode when another step last claimed
                // it and it is not ProcessedValid. Both branches below apply this same test,
                // whether or not the parent container's condition succeeded.
                if (EnuParallelStateMachine.Parallel.Equals(m_eParallelStateMachine))
                {
                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer &&
                          (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed())
                    {
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey &&
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            // The mutex is held while the shared result changes, and m_bReleaseTag
                            // lets the common release below free it.
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                            m_bReleaseTag = true;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(String.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                        }
                    }
                    else if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey &&
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(String.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                    }
                }
                else if (EnuParallelStateMachine.Main.Equals(m_eParallelStateMachine) || EnuParallelStateMachine.Both.Equals(m_eParallelStateMachine))
                {
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                    }
                    else if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                    }
                }

                if (m_bReleaseTag)
                {
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                }
            }
            else
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }
            // Set whatever the outcome, so isConditionSucceed shows the run is over.
            m_bConditionMet = true;
            if (m_eStateRunning.Equals(EnuStateRunning.state_running))
            {
                m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }
            // The final state is published before the restart or the onCompleted call below.
            updateRunningState(false);



            // If a restart was requested while the worker was busy, the step is started again
            // here, on the tag now in the batch, and onCompleted is not raised for this run.
            if (m_bRestartProcess)
            {
                StartProcess();
                m_bRestartProcess = false;
            }
            else
            {
                // Listeners get whether the read-back matched, together with the configuration
                // that was written, with enable set to 0.
                onCompleted(bConfigChanged, m_tagConfig);
            }
            // Elapsed seconds are stored only when the statistics entry was created by this step's
            // StartProcess.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        /// <summary>
        /// Forwards the percentages DoWork reports (0, 33, 66 and 100) and their resource texts to
        /// the step's listeners.
        /// </summary>
        private void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        private void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Result defaults to false, so any early exit reports that the configuration did not
            // change.
            m_bConditionMet = false;
            e.Result = false;

            try
            {
                m_worker.ReportProgress(0, Resources.SmiBluePuckTagEnableNfc_Step_ManageNfcConnection);

                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(this.GetType()));

                // With no reader selected or a pending cancellation nothing is read or written.
                // The run still reports 100 and leaves m_iTagKey as StartProcess set it.
                if (!NFCReaderController.getInstance().NfcReaderCurrent.Equals(String.Empty) && !m_worker.CancellationPending)
                {
                    var t = NFCReaderController.getInstance().readTag();

                    var logEvent = new ProductionLogEvent("Current configuration write in tag : ");
                    ProductionLogger.getInstance().addLogEvent(logEvent);

                    // Only a TagElasonBase read replaces m_tagConfig. The change of enable to 0 is
                    // made on a copy, not on the object returned by the reader.
                    if (t.Item1 is TagElasonBase)
                    {
                        m_tagConfig = new TagElasonBase();
                        m_tagConfig.copy(t.Item1 as TagElasonBase);
                        m_tagConfig.properties.enable.value = 0;

                        logEvent = new ProductionLogEvent(m_tagConfig.toJson());
                        ProductionLogger.getInstance().addLogEvent(logEvent);
                    }

                    // The tag on the reader must be the one StartProcess chose: its name, mapped
                    // back to a key, must equal m_iTagKey. Otherwise the key becomes -1 and
                    // completion ends with error.
                    if (-1 != m_iTagKey && m_iTagKey == getTagIncrement())
                    {
                        // The tag is claimed as Pending with CurrentSmi set to this step only when
                        // it is not rejected and not ProcessedUnvalid by another step. The write
                        // below runs even if the claim is skipped.
                        if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                        {
                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                            {
                                if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedUnvalid) || TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey)
                                {
                                    // WaitOne has no timeout, so the worker blocks until the tag's
                                    // mutex is free.
                                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                                    {
                                        m_bReleaseTag = true;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.Pending;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                                    }
                                }
                            }
                        }

                        m_worker.ReportProgress(33, Resources.SmiBluePuckTagEnableNfc_Step_WritingConfiguration);
                        bool bConfigIsValid = false;
                        int iCpt = 0;
                        do
                        {
                            if (iCpt > 0)
                            {
                                Thread.Sleep(I_MAX_WAIT_MS);
                            }
                            // Each attempt rebuilds the JSON from m_tagConfig and turns it into
                            // raw bytes in diagService mode, so every retry sends the same
                            // configuration.
                            var s = JalnotorTagClassLibrary.JalnotorTags.TagFactory.getInstance().getJson(m_tagConfig);
                            
                            byte[] bBuf = ElasonWrapper.getInstance().unwrap(s, ElasonWrapper.EnuCommandMode.diagService);

                            // The read-back happens only when the write reports success in Item1
                            // and no cancellation is pending. A failed write simply counts as a
                            // failed attempt.
                            if (NFCReaderController.getInstance().writeRawConfiguration(bBuf).Item1 && !m_worker.CancellationPending)
                            {
                                m_worker.ReportProgress(66, Resources.SmiBluePuckTagEnableNfc_Step_MatchConfiguration);
                                var bRead = NFCReaderController.getInstance().readTag();

                                // A copy of the written configuration, with firmware version, app
                                // info, release state and version_elason set to null, is compared
                                // with the read-back tag through TagElasonBase.Equals.
                                if (bRead.Item1 is TagElasonBase)
                                {
                                    TagElasonBase tagElasonConfig = new TagElasonBase();
                                    tagElasonConfig.copy(m_tagConfig);
                                    tagElasonConfig.version_firm = null;
                                    tagElasonConfig.info_app = null;
                                    tagElasonConfig.release_state = null;
                                    tagElasonConfig.version_elason = null;
                                    bConfigIsValid = tagElasonConfig.Equals(bRead.Item1 as TagElasonBase);
                                }
                            }
                            // Attempts run at counter 0 through 5. After a sixth failure the
                            // counter reaches 6 and the loop ends with false.
                            iCpt++;
                        } while (!bConfigIsValid && iCpt <= I_MAX_RETRY);

                        e.Result = bConfigIsValid; //Result is the state of the configuration in the tag after the writing process

                        if (bConfigIsValid)
                        {
                            logEvent = new ProductionLogEvent("NFC Configuration Read and Write are Valid");
                            ProductionLogger.getInstance().addLogEvent(logEvent);

                            // In automatic tester mode the claimed tag is released, and the step
                            // moves to the key in m_iIndexTagList. It locks that tag and copies
                            // its name into m_tagConfig in memory only, after the write. With
                            // m_iIndexTagList at 0, this run uses key 0 and the next uses key 1.
                            if (ProductionController.getInstance().getAutomaticTester())
                            {
                                if (m_bReleaseTag)
                                {
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                                    m_bReleaseTag = false;
                                }
                                m_iTagKey = (int)m_iIndexTagList;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                                m_bReleaseTag = true;
                                var tagName = TagProductionController.getInstance().getTagFromKey(m_iTagKey).getTagName();
                                m_tagConfig.properties.name.value = tagName;
                                m_iIndexTagList++;
                            }

                            // Same ownership test as the claim. When it passes, the tag goes
                            // Pending then ProcessedValid and its transformation count rises by
                            // one.
                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                            {
                                if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                                {
                                    if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedUnvalid) || TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey)
                                    {
                                        // The mutex was taken at the claim above, or for the
                                        // automatic tester just above; the release below depends
                                        // only on this flag.
                                        m_bReleaseTag = true;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.Pending;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation++;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedValid;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The tag keeps the state set by the claim, Pending, so completion in
                            // Main or Both mode turns it into ProcessedUnvalid.
                            logEvent = new ProductionLogEvent("NFC CONFIGURATION IS INVALID !", LogEventType.Error);
                            ProductionLogger.getInstance().addLogEvent(logEvent);
                        }
                        // Common release for the valid and invalid outcomes. The flag stays true
                        // here and completion sets it back to false.
                        if (m_bReleaseTag)
                        {
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                        }
                    }
                    else
                    {
                        // Reached when the tag on the reader maps to another key or to none.
                        m_iTagKey = -1;
                    }
                }
                m_worker.ReportProgress(100, Resources.SmiBluePuckTagEnableNfc_Step_Configuration);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(this.GetType()));
            }
            catch (Exception exNfc)
            {
                // Any exception from the reader, the wrapper or the controllers is logged here.
                // Result keeps its last assigned value, the 100 progress report is skipped, and
                // the mutex is released if held.
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(String.Format("Nfc reading / writing failed {0}", exNfc.Message), LogEventType.Error));
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(this.GetType()));
                if (m_bReleaseTag)
                {
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                }
            }
        }
    }
}
