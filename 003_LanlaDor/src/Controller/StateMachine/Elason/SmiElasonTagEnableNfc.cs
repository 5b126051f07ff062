/*
 * Runs a production step that enables an Elason tag over NFC. StartProcess picks the one tag of
 * the parent batch container, copies its configuration and starts a BackgroundWorker. On the
 * worker thread, M_worker_DoWork builds a new configuration from that copy with enable set to 1,
 * extra fields when the production technology is BLE, and a read-only password. It writes the
 * configuration as raw bytes through the NFC reader, then reads the tag back and compares. The
 * tag's shared production result is updated under the tag's mutTag, and
 * M_worker_RunWorkerCompleted settles the final result state and then either restarts the step or
 * raises onCompleted.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachineUpdate;
using static LanlaDor.Controller.StateMachineUpdate.ProdResult;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Views.Production.StatesConfiguration;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Wrapper;
using System;
using System.ComponentModel;
using System.Linq;

namespace LanlaDor.Controller.StateMachine.Elason
{
    /// <summary>
    /// Serializable state machine step whose type is ElasonTagEnable and whose action is a tag
    /// transformation, both set in initializeComponents.
    /// </summary>
    [Serializable]
    public class SmiElasonTagEnableNfc : StateMachineItem
    {
        /// <summary>
        /// Copy of the batch tag's configuration taken in StartProcess. DoWork builds the written
        /// configuration from it, and onCompleted receives it. If the tag's config is not a
        /// TagElasonBase, it keeps whatever it held before.
        /// </summary>
        private TagElasonBase m_tagConfig = null;

        /// <summary>
        /// True while this step is treated as holding the tag's mutTag, so the matching
        /// ReleaseMutex runs. StartProcess and the completion handler reset it.
        /// </summary>
        private bool m_bReleaseTag = false;

        /// <summary>
        /// Key of the tag taken from the parent batch container. -1 means no tag was picked, and
        /// StartProcess then fails.
        /// </summary>
        private int m_iTagKey = -1;

        public SmiElasonTagEnableNfc()
        {
            initializeComponents();
        }
        /// <summary>
        /// Copies only the mapping item, the transition configuration and the GUI adapter file. The
        /// tag key, tag configuration and running state are not taken from the source step.
        /// </summary>
        public SmiElasonTagEnableNfc(SmiElasonTagEnableNfc smi)
        {
            initializeComponents();
            m_oMapItem = ToolsMapping.clone(smi.m_oMapItem);
            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }
        void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.ElasonTagEnable);
            m_eStepAction = EnuTagTransformation.TagTransformation;
        }
        /// <summary>
        /// The change notification is raised after the base has applied the object, so listeners
        /// see the new configuration.
        /// </summary>
        public override void setConfig(Object obj)
        {
            base.setConfig(obj);
            onNotifyChanged();
        }
        /// <summary>
        /// DoWork clears m_bConditionMet when it starts, and the completion handler sets it to true
        /// whatever the outcome. It therefore marks a finished run, not a successful write.
        /// </summary>
        public override bool isConditionSucceed()
        {
            return m_bConditionMet;
        }
        public override int StartProcess()
        {
            // A worker still busy from an earlier run is cancelled rather than started twice,
            // before anything it uses is replaced. m_bRestartProcess makes the completion handler
            // start the step again instead of reporting completion.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // Only a step outside a parallel branch replaces the controller's shared step
            // statistics. A parallel step leaves the current record alone, and the key check at
            // the end of the completion handler keeps it from writing its time into that record.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active) && !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                // fresh start
                m_lstrLastTagsOk.Clear();
            }
            m_eStateRunning = EnuStateRunning.state_running;
            m_bReleaseTag = false;
            // Handlers are removed before they are added, so repeated starts on the same worker
            // never subscribe them twice. A double subscription would run the work and the
            // completion logic twice per run.
            m_worker.DoWork -= M_worker_DoWork;
            m_worker.ProgressChanged -= M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted -= M_worker_RunWorkerCompleted;

            m_worker.DoWork += M_worker_DoWork;
            m_worker.ProgressChanged += M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted += M_worker_RunWorkerCompleted;

            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;
            try
            {
                // The step runs only inside a parent container that repeats per batch and holds
                // exactly one tag key. For example, a batch with keys [7] gives m_iTagKey 7, while
                // a batch with two keys or a non-batch parent falls through to the KO return.
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent)
                    &&
                   ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer
                    &&
                    (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch)
                    &&
                    1 == (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count
                    )
                {
                    m_iTagKey = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];
                    // A tag already rejected by code or by the user is not processed again.
                    if (-1 != m_iTagKey
                        && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode) == false
                        && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser) == false
                    )
                    {
                        try
                        {
                            if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).config is TagElasonBase)
                            {
                                m_tagConfig= new TagElasonBase();
                                m_tagConfig.copy(TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase);
                            }
                            // Start progress is raised synchronously before RunWorkerAsync, so it
                            // comes ahead of any progress report from the worker.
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
                // Any failed precondition leaves the step in activeWithError and returns KO
                // without starting the worker.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }
            catch
            {
                // An exception while looking up the parent or the tag is handled like a failed
                // precondition: activeWithError, a running-state update and KO.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }
            updateRunningState(false);
            return StateMachineErrors.I_ERROR_KO;
        }
        public override int cancel()
        {
            // Cancellation is only requested, and OK is returned either way. DoWork checks
            // CancellationPending before the write and before the read-back, and its result stays
            // false if it stops there.
            if (m_worker.IsBusy)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Cancellation is happening while the processing is not finished : {0}", GetType()), LogEventType.Warning));
                m_worker.CancelAsync();
            }
            return StateMachineErrors.I_ERROR_OK;
        }
        /// <summary>
        /// Runs after DoWork and turns its bool result and the tag's production state into the
        /// step's final state. It then either restarts the step or raises onCompleted.
        /// </summary>
        void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_eStateRunning = EnuStateRunning.state_activeWithError;
            m_bReleaseTag = false;

            // Cancelled is checked before Result because BackgroundWorker throws when Result is
            // read on a cancelled run. A cancelled run or a null result counts as failure.
            bool lSuccess = false;
            if (e != null)
            {
                if (true == e.Cancelled)
                {
                    lSuccess = false;
                }
                else if (e.Result != null)
                {
                    lSuccess = (bool)e.Result;
                }
            }
            // The step starts from active here. The checks below downgrade it to activeWithError
            // when the tag did not end up processed by this step.
            m_eStateRunning = EnuStateRunning.state_active;
            if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
            {
                // In a parallel branch, a tag last claimed by another step that is not
                // ProcessedValid is rejected by code under its mutex. Both branches apply this
                // rule, whether or not the parent container's condition has succeeded.
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent)
                    &&
                   ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer
                    &&
                    (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed()
                    )
                {
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey
                        && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.RejectedByCode;
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                    }
                }
                else if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey
                     && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                    m_bReleaseTag = true;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.RejectedByCode;
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                }
            }
            else if (EnuParallelStateMachine.Main == m_eParallelStateMachine
                     ||
                     EnuParallelStateMachine.Both == m_eParallelStateMachine)
            {
                // In the main branch, a tag last claimed by another step is marked
                // ProcessedUnvalid under the mutex. A tag still claimed by this step but not
                // ProcessedValid, for example after a failed read-back, is also marked
                // ProcessedUnvalid.
                if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                    m_bReleaseTag = true;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                }
                else if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                }
            }
            // Releases the mutex taken by one of the rejection branches above.
            if (m_bReleaseTag)
            {
                TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
            }
            m_bConditionMet = true;

            if (m_eStateRunning.Equals(EnuStateRunning.state_running))
            {
                m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            updateRunningState(false);

            // A pending restart starts the step again, on the tag now in the batch, instead of
            // signalling completion, so onCompleted fires only for the final run.
            if (m_bRestartProcess)
            {
                StartProcess();
                m_bRestartProcess = false;
            }
            else
            {
                // onCompleted receives m_tagConfig, the configuration copied from the batch tag,
                // not the one built and written in DoWork.
                onCompleted(lSuccess, m_tagConfig);
            }
            // Only the statistics record started by this step gets a duration, taken as the
            // seconds from TimeStart to now.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }
        void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Passes the worker's percentage and resource text to the step's progress listeners.
            onReportProgress(e.ProgressPercentage, e.UserState);
        }
        /// <summary>
        /// Runs on the worker thread. It builds, writes and verifies the enabled configuration,
        /// reports progress at 0, 33, 66 and 100, and stores true in e.Result only when the
        /// read-back matches.
        /// </summary>
        void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            m_bConditionMet = false;
            e.Result = false;
            try
            {
                m_worker.ReportProgress(0, Resources.SmiBluePuckTagEnableNfc_Step_ManageNfcConnection);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));
                // Nothing is written when no reader is selected or cancellation was requested. The
                // step then jumps to 100 percent with a result of false.
                if (false == NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty)
                    && false == m_worker.CancellationPending)
                {
                    // When m_tagConfig is null, this stays a default TagElasonBase, and that
                    // default is serialized and written.
                    TagElasonBase newTagConfig = new TagElasonBase();
                 
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Current configuration write in tag : "));
                    if (null != m_tagConfig)
                    {
                        // Filling a new object from the JSON of m_tagConfig means the field
                        // changes below are made on newTagConfig, not on m_tagConfig.
                        newTagConfig.fromJson(m_tagConfig.toJson());

                        // A missing JSON field is created before its value is set, so the written
                        // configuration carries it.
                        if (null == newTagConfig.properties.enable)
                        {
                            newTagConfig.properties.enable = new JalnotorTagClassLibrary.JalnotorTags.Common.Json.JsonField();
                        }
                        newTagConfig.properties.enable.value = 1;
                        // BLE production also sets the frame type, the virtual MAC, the MAC
                        // address type and the cold-chain mode. The last two are set only when the
                        // source configuration already has them.
                        if (ProductionController.getInstance().ETechno.Equals(JalnotorTagTechno.Ble))
                        {
                            if (null == newTagConfig.properties.ble_frame_type)
                            {
                                newTagConfig.properties.ble_frame_type = new JalnotorTagClassLibrary.JalnotorTags.Common.Json.JsonField();
                            }
                            newTagConfig.properties.ble_frame_type.value = 0;
                            newTagConfig.properties.virtual_mac_address.value = "000000000000";

                            if (null != newTagConfig.properties.mac_address_type)
                            {
                                newTagConfig.properties.mac_address_type.value = 1;
                            }
                            if (newTagConfig.production.production_cold_chain_mode != null)
                            {
                                newTagConfig.production.production_cold_chain_mode.value = 0;
                            }
                        }
                        //*set password
                        if (newTagConfig.security == null)
                        {
                            newTagConfig.security = new JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.Common.ElasonSecurityProperties();
                        }
                        if (null == newTagConfig.security.password_authenticate_ro)
                        {
                            newTagConfig.security.password_authenticate_ro= new JalnotorTagClassLibrary.JalnotorTags.Common.Json.JsonField();
                        }
                        string strPasswordRo = "XXXXXXXX";
                        newTagConfig.security.password_authenticate_ro.value = strPasswordRo;
                        // The password literal is replaced with asterisks in the JSON before it is
                        // logged.
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(newTagConfig.toJson().Replace(strPasswordRo, "********")));
                    }

                    // Claims the tag for this step unless it was rejected, or was marked
                    // ProcessedUnvalid by another step. WaitOne blocks until the tag's mutex is
                    // free.
                    if (false == TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode)
                    && false == TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser)
                    && !(TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.ProcessedUnvalid)
                        && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey)
                    )
                    {
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                        {
                            m_bReleaseTag = true;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.Pending;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                        }
                    }

                    m_worker.ReportProgress(33, Resources.SmiBluePuckTagEnableNfc_Step_WritingConfiguration);

                    // The tag factory serializes the configuration, and the wrapper turns it into
                    // the exec-mode command bytes that writeRawConfiguration sends.
                    string strJson = JalnotorTagClassLibrary.JalnotorTags.TagFactory.getInstance().getJson(newTagConfig);
                    Byte[] strHexConfig = ElasonWrapper.getInstance().unwrap(strJson, ElasonWrapper.EnuCommandMode.ElasonCommandExec);

                    Tuple<bool, long> lResultWrite = NFCReaderController.getInstance().writeRawConfiguration(strHexConfig);
                    // Item1 of the write result is the success flag. After a failed write or a
                    // cancellation, the read-back is skipped and e.Result stays false.
                    if (lResultWrite.Item1 && false == m_worker.CancellationPending)
                    {
                        m_worker.ReportProgress(66, Resources.SmiBluePuckTagEnableNfc_Step_MatchConfiguration);

                        bool bResult = false;
                        Tuple<object, object, long> lReadResult = NFCReaderController.getInstance().readTag();
                        // The expected value is the written configuration with firmware version,
                        // app info, release state and Elason version set to null. The tag read
                        // back is compared against it with Equals.
                        if (null != lReadResult && null != lReadResult.Item1 && lReadResult.Item1 is TagElasonBase)
                        {
                            TagElasonBase lNfcTagRead = new TagElasonBase();
                            lNfcTagRead.copy(newTagConfig);
                            lNfcTagRead.version_firm = null;
                            lNfcTagRead.info_app = null;
                            lNfcTagRead.release_state = null;
                            lNfcTagRead.version_elason = null;
                            bResult = lNfcTagRead.Equals(lReadResult.Item1 as TagElasonBase);
                        }
                        e.Result = bResult;
                        if (bResult)
                        {
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Configuration Read and Write are Valid"));
                            // A verified write counts one more transformation and marks the tag
                            // ProcessedValid. This is skipped if the tag was rejected or was
                            // marked ProcessedUnvalid by another step; ProcessedUnvalid set by
                            // this step still allows it.
                            if (false == TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode)
                                &&
                                false == TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser)
                                &&
                                (
                                    (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.ProcessedUnvalid)
                                    &&
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey)
                                    ||
                                    false == TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(EnuProdResultState.ProcessedUnvalid)
                                )
                            )
                            {
                                m_bReleaseTag = true;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.Pending;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation++;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.ProcessedValid;
                            }
                        }
                        else
                        {
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC CONFIGURATION IS INVALID !", LogEventType.Error));
                        }
                    }
                    // Releases the mutex claimed above, so the completion handler can take it
                    // again.
                    if (m_bReleaseTag)
                    {
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                    }
                }

                m_worker.ReportProgress(100, Resources.SmiBluePuckTagEnableNfc_Step_Configuration);

                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
            }
            catch (Exception exc)
            {
                // A failure while building, writing or reading is logged and closes the log
                // section, and the mutex is released if it was claimed. e.Result keeps its last
                // value, which is false unless the read-back had already matched.
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Nfc reading / writing failed {0}", exc.Message), LogEventType.Error));
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
                if (m_bReleaseTag)
                {
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                }
            }
        }
    }
}
