/*
 * Disables a Quuppa tag over NFC: it writes the tag's configuration with EN and AccEN set to 0,
 * reads it back and checks that the two match. StartProcess accepts only a parent batch container
 * holding exactly one non-rejected tag. It copies that tag's configuration into m_tagQp and starts
 * the BackgroundWorker. DoWork locks the tag's mutex, marks the tag Pending under this step's key,
 * writes, verifies and sets ProcessedValid on a match. The completion handler then settles the
 * tag's result state by parallel mode, updates the running state and either restarts the step or
 * reports completion. m_tagQp, m_bReleaseTag and m_bConditionMet are shared between the UI-side
 * calls and the worker thread.
 */
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachineUpdate;
using static LanlaDor.Controller.StateMachineUpdate.ProdResult;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Tools;
using LanlaDor.Views.Production.StatesConfiguration;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using System;
using System.ComponentModel;

namespace LanlaDor.Controller.StateMachine.Quuppa
{
    /// <summary>
    /// The Serializable attribute applies to the class declared below; the comment block in between
    /// does not separate them.
    /// </summary>
    [SerializableAttribute]

    /*******************************************************
    * This class is part of the finite state machine that  *
    * we use for the Quuppa product configuration          *
    *******************************************************/
    public class SmiQuuppaTagDisableNfc : StateMachineUpdate.StateMachineItem
    {
        #region Private

        /// <summary>
        /// Filled in StartProcess from the batch tag's configuration and then edited by DoWork. The
        /// completion handler uses its MAC address to look up the tag key again.
        /// </summary>
        JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration.TagQp m_tagQp = null;
        int m_iTagKey = -1;
        /// <summary>
        /// True while this code holds the tag's mutex, so the matching ReleaseMutex runs. It is
        /// reset at the start of StartProcess and of the completion handler.
        /// </summary>
        bool m_bReleaseTag = false;

        #endregion

        #region Constructors

        public SmiQuuppaTagDisableNfc()
        {
            initializeComponents();
        }

        /// <summary>
        /// Only the map item (through ToolsMapping.clone), a new copy of the transition
        /// configuration and the GUI adapter file are taken from smi. The step type and action are
        /// set afresh by initializeComponents.
        /// </summary>
        public SmiQuuppaTagDisableNfc(SmiQuuppaTagDisableNfc smi)
        {
            initializeComponents();
            m_oMapItem = LanlaDor.Controller.Mapping.ToolsMapping.clone(smi.m_oMapItem);
            if (smi.TransitionConfiguration != null) m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }

        private void initializeComponents()
        {
            // Registers the step type and marks the step as one that transforms the tag.
            updateType(EnuStateMachineStepsAvailable.QuuppaTagDisableNfc);
            m_eStepAction = EnuTagTransformation.TagTransformation;
        }

        #endregion

        #region Configuration

        /// <summary>
        /// Defers to the base, then raises the change notification so listeners see the new
        /// configuration.
        /// </summary>
        public override void setConfig(object obj)
        {
            base.setConfig(obj);
            onNotifyChanged();
        }

        /// <summary>
        /// m_bConditionMet is cleared at the start of DoWork and set in the completion handler. It
        /// therefore reads false while a run is in progress and true after it ends, whether the tag
        /// passed or not.
        /// </summary>
        public override bool isConditionSucceed()
        {
            return m_bConditionMet;
        }

        #endregion

        #region Process

        /// <summary>
        /// Only requests cancellation. DoWork checks CancellationPending before the NFC work and
        /// after the write. This method reports OK even while a run is still winding down.
        /// </summary>
        public override int cancel()
        {
            if (m_worker.IsBusy)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Cancellation is happening while the processing is not finished : {0}", GetType()), LogEventType.Warning));
                m_worker.CancelAsync();
            }
            return StateMachineErrors.I_ERROR_OK;
        }

        public override int StartProcess()
        {
            // A run that is still busy is cancelled and flagged for restart, before anything it
            // uses is replaced. The completion handler then starts the step again.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // Step timing is kept only outside parallel mode, for one tag. The completion handler
            // fills in DStepTime only if these statistics still carry this step's key.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }

            // The list of tags last processed correctly is cleared unless the step is already
            // active, with or without error. Repeated runs of an active step therefore keep it.
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active) &&
                !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                m_lstrLastTagsOk.Clear();
            }

            m_eStateRunning = EnuStateRunning.state_running;
            m_bReleaseTag = false;
            // Handlers are removed before they are added, so repeated StartProcess calls leave
            // exactly one subscription each. Otherwise one RunWorkerAsync would run DoWork and the
            // completion handler several times.
            m_worker.DoWork -= M_worker_DoWork;
            m_worker.ProgressChanged -= M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted -= M_worker_RunWorkerCompleted;
            m_worker.DoWork += M_worker_DoWork;
            m_worker.ProgressChanged += M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted += M_worker_RunWorkerCompleted;
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            // The worker starts only when every test below holds: the parent is a
            // StateMachineContainer, it repeats by batch, and it holds exactly one tag key. That
            // key must not be -1, and the tag must not be rejected by code or by user. Every other
            // case falls through to the activeWithError state and a KO return.
            try
            {
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) &&
                    ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
                {
                    if (((StateMachineContainer)ProductionController.getInstance().getStepFromKey(m_strKeyParent)).ERepeatCondition.Equals(
                        EnuContainerRepeatCondition.Batch) &&
                        1 == ((StateMachineContainer)ProductionController.getInstance().getStepFromKey(m_strKeyParent)).TagBatch.liTagKeys.Count)
                    {
                        int iTagKey = ((StateMachineContainer)ProductionController.getInstance().getStepFromKey(m_strKeyParent)).TagBatch.liTagKeys[0];

                        if (-1 != iTagKey)
                        {
                            if (!TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState.Equals(
                                EnuProdResultState.RejectedByCode) &&
                                !TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState.Equals(
                                EnuProdResultState.RejectedByUser))
                            {
                                try
                                {
                                    // The step works on its own TagQp filled through copy, so
                                    // setting EN and AccEN later edits that instance rather than
                                    // the reference held by the tag. Any exception in copying or
                                    // starting the worker ends in KO.
                                    m_tagQp = new TagQp();
                                    m_tagQp.copy(TagProductionController.getInstance().getTagFromKey(iTagKey).config as TagQp);

                                    // Progress start is signalled before the worker runs, so
                                    // listeners see it ahead of any ReportProgress call.
                                    onStartedProgress(null);

                                    m_worker.RunWorkerAsync();
                                    return StateMachineErrors.I_ERROR_OK;
                                }
                                catch
                                {
                                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                                    updateRunningState(false);
                                    return StateMachineErrors.I_ERROR_KO;
                                }
                            }
                        }
                    }
                }

                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }
            catch
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }
        }

        /// <summary>
        /// Runs when DoWork ends, normally or by cancellation. It starts by assuming an error, then
        /// upgrades the state only if a tag was processed.
        /// </summary>
        private void M_worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            m_eStateRunning = EnuStateRunning.state_activeWithError;
            m_bReleaseTag = false;

            // bRes is false on cancellation or a missing result; otherwise it is the bool that
            // DoWork left in e.Result.
            bool bRes = false;
            if (null != e)
            {
                if (e.Cancelled)
                {
                    bRes = false;
                }
                else if (null != e.Result)
                {
                    bRes = (bool)e.Result;
                }
            }

            if (null != m_tagQp)
            {
                int key = TagProductionController.getInstance().getKeyFromIdentifier(m_tagQp.properties.MacAddr.value.ToString());
                m_eStateRunning = EnuStateRunning.state_active;

                // In parallel mode, while the parent container's condition holds, a tag that is
                // neither claimed by this step nor ProcessedValid is set to RejectedByCode and
                // logged. When the condition does not hold, the same test sets the tag to
                // ProcessedValid.
                if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
                {
                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) &&
                        ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer &&
                        ((StateMachineContainer)ProductionController.getInstance().getStepFromKey(m_strKeyParent)).isConditionSucceed())
                    {
                        if (TagProductionController.getInstance().getTagFromKey(key).prodResult.CurrentSmi != m_strKey &&
                            TagProductionController.getInstance().getTagFromKey(key).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            TagProductionController.getInstance().getTagFromKey(key).mutTag.WaitOne();
                            m_bReleaseTag = true;
                            TagProductionController.getInstance().getTagFromKey(key).prodResult.ResultState = EnuProdResultState.RejectedByCode;
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", key), LogEventType.Warning));
                        }
                    }
                    else if (TagProductionController.getInstance().getTagFromKey(key).prodResult.CurrentSmi != m_strKey &&
                        TagProductionController.getInstance().getTagFromKey(key).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(key).mutTag.WaitOne();
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(key).prodResult.ResultState = EnuProdResultState.ProcessedValid;
                    }
                }
                else if (EnuParallelStateMachine.Main == m_eParallelStateMachine ||
                    EnuParallelStateMachine.Both == m_eParallelStateMachine)
                {
                    // In Main or Both mode, a tag claimed by another step becomes ProcessedUnvalid
                    // under the mutex. A tag claimed by this step but not ProcessedValid becomes
                    // ProcessedUnvalid without taking the mutex. For example, CurrentSmi equal to
                    // m_strKey with a ProcessedValid result leaves the state active and the tag
                    // untouched.
                    if (TagProductionController.getInstance().getTagFromKey(key).prodResult.CurrentSmi != m_strKey)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(key).mutTag.WaitOne();
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(key).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                    }
                    else if (TagProductionController.getInstance().getTagFromKey(key).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(key).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                    }
                }

                // Releases only a mutex taken in this handler, which is why m_bReleaseTag was
                // reset at its start.
                if (m_bReleaseTag) TagProductionController.getInstance().getTagFromKey(key).mutTag.ReleaseMutex();
            }
            // The condition is marked met whatever bRes is, so isConditionSucceed turns true once
            // any run finishes.
            m_bConditionMet = true;
            if (m_eStateRunning.Equals(EnuStateRunning.state_running)) m_eStateRunning = EnuStateRunning.state_active;
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError)) m_eStateRunning = EnuStateRunning.state_activeWithError;

            updateRunningState(false);

            // Set by StartProcess when the worker was still busy. The step is started again, on the
            // tag now in the batch, instead of reporting completion for the cancelled run.
            if (m_bRestartProcess)
            {
                StartProcess();
                m_bRestartProcess = false;
            }
            else
            {
                // Listeners receive the verification result and the configuration that was
                // written.
                onCompleted(bRes, m_tagQp);
            }

            // Records elapsed seconds since TimeStart; a run that started 2.5 seconds earlier
            // stores 2.5.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = (DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart)).TotalSeconds;
            }
        }

        private void M_worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// Runs on the worker thread. e.Result stays false unless the read-back matches what was
        /// written.
        /// </summary>
        private void M_worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            m_bConditionMet = false;
            e.Result = false;

            try
            {
                m_worker.ReportProgress(0, Resources.SmiBluePuckTagEnableNfc_Step_ManageNfcConnection);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));

                // With no current NFC reader name, or with cancellation already requested, nothing
                // is written and only the 100 progress report and the log close follow.
                if (!NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty) && !m_worker.CancellationPending)
                {
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Current configuration write in tag : "));

                    int key = TagProductionController.getInstance().getKeyFromIdentifier(m_tagQp.properties.MacAddr.value.ToString());

                    // WaitOne blocks until the tag's mutex is free. The tag is marked Pending
                    // under this step's key, which the completion handler and the match check
                    // below use to see that this step claimed it.
                    if (TagProductionController.getInstance().getTagFromKey(key).mutTag.WaitOne())
                    {
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(key).prodResult.ResultState = EnuProdResultState.Pending;
                        TagProductionController.getInstance().getTagFromKey(key).prodResult.CurrentSmi = m_strKey;
                    }

                    if (null != m_tagQp)
                    {
                        // Setting both EN and AccEN to 0 is the whole change written to the tag.
                        // The resulting configuration is logged as JSON.
                        m_tagQp.properties.EN.value = 0;
                        m_tagQp.properties.AccEN.value = 0;
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(m_tagQp.toJson()));
                    }

                    // Progress runs 0, 33, 66 and 100 across connection, write, comparison and
                    // end.
                    m_worker.ReportProgress(33, Resources.SmiBluePuckTagEnableNfc_Step_WritingConfiguration);

                    // Item1 of writeTag is the success flag. The read-back is skipped if the write
                    // fails or cancellation is pending, which leaves the result false.
                    if (NFCReaderController.getInstance().writeTag(m_tagQp, null).Item1 && !m_worker.CancellationPending)
                    {
                        m_worker.ReportProgress(66, Resources.SmiBluePuckTagEnableNfc_Step_MatchConfiguration);

                        bool bMatching = false;

                        // A match needs Item1 of readTag to be a TagQp whose copy equals m_tagQp
                        // under TagQp.Equals. Any other read result counts as a mismatch.
                        Tuple<object, object, long> readTag = NFCReaderController.getInstance().readTag();

                        if (readTag.Item1 is TagQp)
                        {
                            TagQp tagRead = new TagQp();
                            tagRead.copy(readTag.Item1 as TagQp);
                            bMatching = m_tagQp.Equals(tagRead);
                        }

                        e.Result = bMatching;

                        if (bMatching)
                        {
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Configuration Read and Write are Valid"));
                            // The transformation counter and ProcessedValid are applied only while
                            // this step is still the tag's current step.
                            if (TagProductionController.getInstance().getTagFromKey(key).prodResult.CurrentSmi == m_strKey)
                            {
                                TagProductionController.getInstance().getTagFromKey(key).transformation++;
                                TagProductionController.getInstance().getTagFromKey(key).prodResult.ResultState = EnuProdResultState.ProcessedValid;
                            }
                            e.Result = true;
                        }
                        else
                        {
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC CONFIGURATION IS INVALID !", LogEventType.Error));
                        }
                    }

                    // A Mutex belongs to the thread that acquired it, so it has to be released
                    // here on the worker thread rather than in the completion handler.
                    if (m_bReleaseTag) TagProductionController.getInstance().getTagFromKey(key).mutTag.ReleaseMutex();
                }

                m_worker.ReportProgress(100, Resources.SmiBluePuckTagEnableNfc_Step_Configuration);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
            }
            catch (Exception ex)
            {
                // A failure is logged and the log section closed, and a mutex held by this thread
                // is released. e.Result keeps whatever value it had when the exception was thrown.
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Nfc reading / writing failed {0}", ex.Message), LogEventType.Error));
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
                if (m_bReleaseTag)
                {
                    int key = TagProductionController.getInstance().getKeyFromIdentifier(m_tagQp.properties.MacAddr.ToString());
                    TagProductionController.getInstance().getTagFromKey(key).mutTag.ReleaseMutex();
                }
            }
        }

        #endregion
    }
}
