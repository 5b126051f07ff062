/*
 * Reads the blue puck configuration from the current NFC reader, sets its EN property to 0, writes
 * it back and reads it again to check the write. StartProcess checks that the parent container
 * holds a batch of exactly one usable tag, then starts a background worker. The worker's DoWork
 * does the NFC work off the calling thread, and its completion handler settles the final step and
 * tag states. Both share m_iTagKey and m_tagConfig, and each takes the tag's mutTag while changing
 * its production result. Listeners get the outcome through onCompleted.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachine.Common;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace LanlaDor.Controller.StateMachine.BluePuck
{
    /// <summary>
    /// A state machine step of type BluePuckTagDisable whose single worker runs one pass at a time;
    /// a start while busy becomes a cancel plus a restart.
    /// </summary>
    [Serializable]
    public class SmiBluePuckTagDisableNfc : StateMachineUpdate.StateMachineItem
    {
        /// <summary>
        /// Pause before each write attempt after the first; with I_MAX_RETRY this adds at most 5 ×
        /// 2000 ms = 10 s of waiting.
        /// </summary>
        private const int I_MAX_WAIT_MS = 2000;
        /// <summary>
        /// Upper bound of the write loop counter, which runs 0 to 5, so a write is tried at most
        /// six times.
        /// </summary>
        private const int I_MAX_RETRY = 5;
        /// <summary>
        /// Batch tag key this pass works on. StartProcess takes it from the parent container, and
        /// DoWork sets it to -1 when the tag read does not match. A value of -1 sends the
        /// completion handler to the error state.
        /// </summary>
        private int m_iTagKey = -1;

        /// <summary>
        /// Configuration last read from the reader, with EN forced to 0. It is what gets written,
        /// what getTagIncrement matches by name and what onCompleted receives. A read that returns
        /// no TagBleBase300 leaves it unchanged.
        /// </summary>
        private TagBleBase300? m_tagConfig = null;

        /// <summary>
        /// True while the completion handler holds the tag's mutTag, so that handler releases it
        /// once; it is reset at each start and at the top of completion.
        /// </summary>
        private bool m_bReleaseTag = false;

        /// <summary>
        /// Next tag key handed out in automatic tester mode after a verified write; it grows by one
        /// per success and is cast to int where used.
        /// </summary>
        private UInt64 m_iIndexTagList = 0;
        /// <summary>
        /// Only the step type and tag action are set; all other state starts from field defaults.
        /// </summary>
        public SmiBluePuckTagDisableNfc() : base()
        {
            initializeComponents();
        }

        /// <summary>
        /// Copies only the mapping item, the transition configuration and the GUI adapter file
        /// path; run state such as m_iTagKey and m_tagConfig starts fresh.
        /// </summary>
        public SmiBluePuckTagDisableNfc(SmiBluePuckTagDisableNfc smi) : base()
        {
            initializeComponents();

            m_oMapItem = Mapping.ToolsMapping.clone(smi.m_oMapItem);
            if (smi.TransitionConfiguration != null)
                m_transitionConfig = new Views.Production.StatesConfiguration.TransitionConfiguration(smi.TransitionConfiguration);
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }

        /// <summary>
        /// Shared by both constructors so that a copy reports the same step type and
        /// TagTransformation action as a new instance.
        /// </summary>
        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.BluePuckTagDisable);
            m_eStepAction = StateMachineUpdate.EnuTagTransformation.TagTransformation;
        }

        /// <summary>
        /// The base class stores the configuration before listeners are told it changed.
        /// </summary>
        public override void setConfig(object obj)
        {
            base.setConfig(obj);
            onNotifyChanged();
        }

        public override int StartProcess()
        {
            // If a run is still busy it is cancelled and flagged for restart, before anything it
            // uses is replaced; the completion handler then starts the step again instead of
            // reporting completion.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // Only a step outside a parallel branch replaces the global step statistics; a
            // parallel step leaves the current statistics object in place.
            if (StateMachineUpdate.EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }
            // The list of last good tags survives only when the step has already finished a pass,
            // active or with error; any other state starts with an empty list.
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active) && !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
                m_lstrLastTagsOk.Clear();

            m_eStateRunning = EnuStateRunning.state_running;
            m_bReleaseTag = false;

            // Handlers are removed before being added so repeated starts on the same worker keep
            // one subscription each; without the removal each event would fire once per earlier
            // start.
            m_worker.DoWork -= new DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged -= new ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);

            m_worker.DoWork += new System.ComponentModel.DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged += new ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            // The pass starts only when the parent step exists, is a StateMachineContainer
            // repeating by Batch and holds exactly one tag key, that key is not -1, and the tag is
            // not rejected by code or user. The key is stored in m_iTagKey inside the condition,
            // so it changes only after the earlier checks pass; a batch [7] whose tag 7 is
            // RejectedByUser sets m_iTagKey to 7 but still fails.
            try
            {
                //// We validate SMI fail conditions
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) == true &&
                    ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer &&
                    (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch) &&
                    1 == (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count &&
                    -1 != (m_iTagKey = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0]) &&
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(StateMachineUpdate.ProdResult.EnuProdResultState.RejectedByCode) == false &&
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(StateMachineUpdate.ProdResult.EnuProdResultState.RejectedByUser) == false)
                {
                    // onStartedProgress is raised before the worker starts; if RunWorkerAsync
                    // throws, the empty catch falls through to the error path below.
                    try
                    {
                        onStartedProgress(null);
                        m_worker.RunWorkerAsync();
                        return StateMachineErrors.I_ERROR_OK;
                    }
                    catch
                    { }
                }

                // Reached when a check fails or the worker could not start. The step ends as
                // activeWithError without running DoWork or calling onCompleted.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);

                return StateMachineErrors.I_ERROR_KO;
            }
            catch (Exception)
            {
                // An exception while reading the parent or tag state ends the step the same way as
                // a failed check.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }
        }

        /// <summary>
        /// DoWork sets m_bConditionMet to false when it begins, and the completion handler sets it
        /// to true whatever the outcome. So during a pass this is false, and after the handler it
        /// is true.
        /// </summary>
        public override bool isConditionSucceed()
        {
            return m_bConditionMet;
        }

        /// <summary>
        /// Only asks the worker to stop; DoWork looks at CancellationPending before reading and
        /// after each write call, where it skips the read-back. Returns I_ERROR_OK whether or not a
        /// pass was busy.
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

        /// <summary>
        /// Get tag key from the same tag acquired with an increment
        /// </summary>
        /// <returns></returns>
        private int getTagIncrement()
        {

            // Increment the variable in the batch list
            ProductionController.getInstance().getIncrementVariable();
            // Name of the tag just read; it stays empty when m_tagConfig or its Name value is
            // missing.
            string strTagName = string.Empty;
            if (m_tagConfig != null)
            {
                if (m_tagConfig.properties?.Name?.value != null)
                {
                    strTagName = m_tagConfig.properties.Name.value.ToString();
                }
            }
            // Scans keys from 0 up to the batch's first key, inclusive, and returns the lowest key
            // whose stored name equals the name read. Example: batch [3], with the name matching
            // tags 2 and 3, returns 2, so DoWork's test m_iTagKey == getTagIncrement() fails for
            // key 3. An empty batch or no match gives -1. The cast relies on StartProcess having
            // checked that the parent is a container.
            if ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count > 0)
            {
                int maxKey = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];
                for (int i = 0; i <= maxKey; i++)
                {
                    if (TagProductionController.getInstance().getTagName(i).Equals(strTagName))
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Settles the final state once DoWork ends. It starts from activeWithError, and only a
        /// valid tag keeps the step active. A tag this step claimed but did not finish, or one last
        /// claimed by another step and not finished validly, downgrades it. A tag last claimed by
        /// another step is rejected or marked unvalid under its mutTag.
        /// </summary>
        private void M_worker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            m_eStateRunning = EnuStateRunning.state_activeWithError;
            m_bReleaseTag = false;
            bool bCSVConfigurationGenerationEnabled = false;
            // Get the result value.
            if (e != null)
            {
                // A cancelled pass reports false; otherwise the bool DoWork stored in e.Result is
                // what onCompleted receives.
                if (e.Cancelled)
                    bCSVConfigurationGenerationEnabled = false;
                else
                {
                    if (e.Result != null)
                        bCSVConfigurationGenerationEnabled = (bool)e.Result;
                }
            }

            // We add some conditions for a running step
            if (-1 != m_iTagKey)
            {
                // Assume success, then downgrade below when the tag was not finished by this step.
                m_eStateRunning = EnuStateRunning.state_active;
                // In a parallel branch, a tag whose CurrentSmi is another step and whose result is
                // not ProcessedValid is rejected by code. Both outcomes of the container check
                // apply this same rule.
                if (StateMachineUpdate.EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
                {
                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) == true &&
                        ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer &&
                        (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed())
                    {
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey &&
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != StateMachineUpdate.ProdResult.EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            // The tag's mutTag is taken before its result changes, and
                            // m_bReleaseTag ensures the single release after the branches.
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                            m_bReleaseTag = true;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = StateMachineUpdate.ProdResult.EnuProdResultState.RejectedByCode;
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(String.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                        }
                    }
                    else
                    {
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey &&
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != StateMachineUpdate.ProdResult.EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                            m_bReleaseTag = true;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = StateMachineUpdate.ProdResult.EnuProdResultState.RejectedByCode;
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(String.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                        }
                    }
                }
                else if (StateMachineUpdate.EnuParallelStateMachine.Main == m_eParallelStateMachine ||
                         StateMachineUpdate.EnuParallelStateMachine.Both == m_eParallelStateMachine)
                {
                    // On the main path a tag last claimed by another step is marked
                    // ProcessedUnvalid under its mutTag. A tag this step claimed but did not leave
                    // ProcessedValid is marked ProcessedUnvalid without taking the mutex.
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = StateMachineUpdate.ProdResult.EnuProdResultState.ProcessedUnvalid;
                    }
                    else if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != StateMachineUpdate.ProdResult.EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = StateMachineUpdate.ProdResult.EnuProdResultState.ProcessedUnvalid;
                    }
                }

                // Releases the mutex taken in one of the branches above, on the same thread that
                // took it.
                if (m_bReleaseTag)
                {
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                }
            }
            else
            {
                // No tag key, whether from a failed start check or a name mismatch in DoWork, ends
                // in the error state.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }
            // All this step logic is done ok
            m_bConditionMet = true;

            /// Update the status of all SMI
            if (m_eStateRunning.Equals(EnuStateRunning.state_running))
                m_eStateRunning = EnuStateRunning.state_active;
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
                m_eStateRunning = EnuStateRunning.state_activeWithError;

            // The final state is published before listeners are notified or a restart begins.
            updateRunningState(false);

            // A pending restart from StartProcess takes the place of onCompleted, so listeners are
            // told only once, after the last run. The step starts again, on the tag now in the
            // batch.
            if (m_bRestartProcess)
            {
                StartProcess();
                m_bRestartProcess = false;
            }
            else
            {
                onCompleted(bCSVConfigurationGenerationEnabled, m_tagConfig);
            }

            // Only the step that created the statistics in StartProcess records the elapsed time,
            // so a parallel step never overwrites another step's figure; a pass that took 3.5 s
            // stores 3.5.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
        }

        /// <summary>
        /// Forwards the percentage and status text to the step's progress listeners; DoWork reports
        /// them at 0, 33, 66 and 100.
        /// </summary>
        private void M_worker_ProgressChanged(object? sender, ProgressChangedEventArgs e)
        {
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// Runs on the worker thread: it reads the tag, disables it, claims the batch tag, writes
        /// with retries and verifies by read-back. iHeldTagKey records whose mutTag this thread
        /// holds, so the normal path and the catch each release it at most once.
        /// </summary>
        private void M_worker_DoWork(object? sender, DoWorkEventArgs e)
        {
            // Cleared first so isConditionSucceed reads false during the pass; the result stays
            // false unless a verified write sets it.
            m_bConditionMet = false;
            e.Result = false;
            int iHeldTagKey = -1;
            try
            {
                m_worker.ReportProgress(0, Resources.SmiBluePuckTagEnableNfc_Step_ManageNfcConnection);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(this.GetType()));

                // With no current reader name or with a pending cancel, no NFC work is done,
                // m_iTagKey is kept and the pass only reports 100.
                if (NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty) == false &&
                    m_worker.CancellationPending == false)
                {
                    var m_tupleTagRead = NFCReaderController.getInstance().readTag();

                    // Only a TagBleBase300 result replaces m_tagConfig, as a new instance filled
                    // by copy(); any other result leaves the earlier configuration in place.
                    if (m_tupleTagRead.Item1 is TagBleBase300)
                    {
                        m_tagConfig = new TagBleBase300();
                        m_tagConfig.copy(m_tupleTagRead.Item1 as TagBleBase300);
                    }
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Current configuration write in tag : "));
                    m_tagConfig.properties.EN.value = 0; // Bluepuck is disabled
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(m_tagConfig.toJson()));
                    // The write goes ahead only when the tag read is the batch tag, matched by
                    // name through getTagIncrement; otherwise m_iTagKey becomes -1 and the
                    // completion handler ends in error.
                    if (m_iTagKey != -1 && m_iTagKey == this.getTagIncrement())
                    {
                        // A tag that is rejected, or marked unvalid by another step, is not
                        // claimed, and the write below is skipped.
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(StateMachineUpdate.ProdResult.EnuProdResultState.RejectedByCode) == false &&
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(StateMachineUpdate.ProdResult.EnuProdResultState.RejectedByUser) == false &&
                            (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(StateMachineUpdate.ProdResult.EnuProdResultState.ProcessedUnvalid) == false ||
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey))
                        {
                            // WaitOne blocks until the tag's mutex is free. Once it is held, the
                            // tag is marked Pending with this step as CurrentSmi, which is how the
                            // completion handler later recognises it as this step's tag.
                            if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                            {
                                m_bReleaseTag = true;
                                iHeldTagKey = m_iTagKey;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = StateMachineUpdate.ProdResult.EnuProdResultState.Pending;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                            }
                        }
                        /// Writing configuration.
                        m_worker.ReportProgress(33, Resources.SmiBluePuckTagEnableNfc_Step_WritingConfiguration);
                        // Up to six attempts: the first writes at once, each later one waits
                        // I_MAX_WAIT_MS, and the loop stops at the first read-back that equals
                        // m_tagConfig. If the tag was not claimed, iHeldTagKey is -1, the write is
                        // skipped and the loop exits after one pass.
                        bool bReadTagFine = false;
                        int i = 0;
                        do
                        {
                            if (i > 0)
                            {
                                System.Threading.Thread.Sleep(I_MAX_WAIT_MS);
                            }
                            // The held-key test comes first so an unclaimed tag is never written;
                            // the cancel test comes after the write call, so a cancel skips only
                            // the verification.
                            if (iHeldTagKey != -1 && NFCReaderController.getInstance().writeTag(m_tagConfig, null).Item1 &&
                                false == m_worker.CancellationPending)
                            {
                                m_worker.ReportProgress(66, Resources.SmiBluePuckTagEnableNfc_Step_MatchConfiguration);
                                var m_tupleTagReadThatWasWritten = NFCReaderController.getInstance().readTag();
                                if (m_tupleTagReadThatWasWritten.Item1 is TagBleBase300)
                                {
                                    TagBleBase300 m_tagReadThatWasWritten = new TagBleBase300();
                                    m_tagReadThatWasWritten.copy(m_tupleTagReadThatWasWritten.Item1 as TagBleBase300);

                                    // Success is decided by TagBleBase300.Equals between the
                                    // read-back and the configuration that was written.
                                    bReadTagFine = m_tagReadThatWasWritten.Equals(m_tagConfig);
                                }
                            }
                            i = i + 1;
                        } while (!bReadTagFine && iHeldTagKey != -1 && i <= I_MAX_RETRY);
                        e.Result = bReadTagFine;
                        if (bReadTagFine)
                        {
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Configuration Read and Write are Valid"));
                            // In automatic tester mode the key is replaced by the next list index,
                            // and that tag's stored name goes into m_tagConfig after the write.
                            // With m_iIndexTagList = 2 the step records key 2, and the next
                            // success uses 3. The new name reaches onCompleted, not the physical
                            // tag.
                            if (ProductionController.getInstance().getAutomaticTester())
                            {
                                m_iTagKey = (int)m_iIndexTagList;
                                string strTagName = TagProductionController.getInstance().getTagFromKey(m_iTagKey).getTagName();

                                m_tagConfig.properties.Name.value = strTagName;
                                m_iIndexTagList++;
                            }

                            // Applies the claim rule to the key now in m_iTagKey, which can differ
                            // in tester mode. transformation counts one more completed
                            // transformation, and the result ends as ProcessedValid.
                            if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(StateMachineUpdate.ProdResult.EnuProdResultState.RejectedByCode) == false &&
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(StateMachineUpdate.ProdResult.EnuProdResultState.RejectedByUser) == false &&
                                (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(StateMachineUpdate.ProdResult.EnuProdResultState.ProcessedUnvalid) == false ||
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey))
                            {
                                // The mutex released below is the one taken at the claim above.
                                m_bReleaseTag = true;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = StateMachineUpdate.ProdResult.EnuProdResultState.Pending;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation++;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = StateMachineUpdate.ProdResult.EnuProdResultState.ProcessedValid;
                            }
                        }
                        else
                        {
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC CONFIGURATION IS INVALID !", LogEventType.Error));
                        }

                        // Released on the thread that took it; iHeldTagKey is cleared so the catch
                        // cannot release it a second time if a later call throws.
                        if (iHeldTagKey != -1)
                        {
                            TagProductionController.getInstance().getTagFromKey(iHeldTagKey).mutTag.ReleaseMutex();
                            iHeldTagKey = -1;
                        }
                    }
                    else
                    {
                        // A mismatch tells the completion handler that no tag was processed, so
                        // the step ends in error.
                        m_iTagKey = -1;
                    }
                }

                /// DONE
                m_worker.ReportProgress(100, Resources.SmiBluePuckTagEnableNfc_Step_Configuration);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(this.GetType()));
            }
            catch (Exception ex)
            {
                ///Shows error
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(String.Format("Nfc reading / writing failed {0}", ex.Message), LogEventType.Error));
                // Any reader, writer or tag failure lands here, and the mutex is released only if
                // this thread still holds it.
                if (iHeldTagKey != -1)
                {
                    TagProductionController.getInstance().getTagFromKey(iHeldTagKey).mutTag.ReleaseMutex();
                }
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(this.GetType()));
            }

        }
    }
}
