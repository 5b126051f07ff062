/*
 * Runs one production step that reads an Elason tag over NFC and accepts it into the current
 * batch. StartProcess takes the expected configuration from the single tag in the parent
 * container's batch and then runs M_worker_DoWork on a BackgroundWorker. DoWork checks the read
 * tag's firmware version, application info and release state against that configuration. It then
 * reads the card's 8-byte id, stamps a manufacturing date and, under the tag's mutex, marks the
 * batch tag as processed by this step. M_worker_RunWorkerCompleted then reconciles the tag's
 * result state for the parallel mode, and either restarts the step or reports completion with the
 * configuration.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Views.Production.StatesConfiguration;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace LanlaDor.Controller.StateMachine.Elason
{
    // Define StateMachineStep
    [Serializable]
    public class SmiElasonConfigurationNfc : StateMachineItem
    {
        #region Attributes
        /// <summary>
        /// Holds the expected configuration, filled in StartProcess from the batch tag's config; it
        /// is null until a tag is found. DoWork compares the read tag with it and writes the
        /// manufacturing date into it, and completion passes it on in a TagProduction.
        /// </summary>
        private TagElasonBase m_tagConfig;
        /// <summary>
        /// True while the current thread holds the batch tag's mutex, so each exit path knows
        /// whether ReleaseMutex is owed. DoWork and RunWorkerCompleted each set and clear it.
        /// </summary>
        private bool m_bReleaseTag;
        #endregion
        #region Properties
        /// <summary>
        /// Excluded from XML serialization; the parameterless constructor reloads these values from
        /// ProductionController instead.
        /// </summary>
        [XmlIgnore]
        public List<string> LstrRecords { get => m_lstrRecords; set => m_lstrRecords = value; }
        [XmlIgnore]
        public string StrFirmwareVersion { get => m_strFirmwareVersion; set => m_strFirmwareVersion = value; }
        #endregion

        /// <summary>
        /// Field initializers run before any constructor body, so this list already exists when
        /// initializeComponents clears and refills it.
        /// </summary>
        private string m_strFirmwareVersion = string.Empty;
        private List<string> m_lstrRecords = new List<string>();
        /// <summary>
        /// Key of the batch tag this step works on; it stays -1 until StartProcess finds a
        /// single-tag batch.
        /// </summary>
        private int m_iTagKey = -1;
        // Constructor
        public SmiElasonConfigurationNfc() { initializeComponents(); }
        /// <summary>
        /// initializeComponents first fills defaults from ProductionController, then smi's mapping
        /// item, transition configuration, GUI adapter file, records and firmware version overwrite
        /// them. Records are copied element by element into this step's own list, which
        /// m_oCurrentStateObject still refers to.
        /// </summary>
        public SmiElasonConfigurationNfc(SmiElasonConfigurationNfc smi)
        { initializeComponents(); m_oMapItem = ToolsMapping.clone(smi.OMapItem); if (smi.TransitionConfiguration != null) { m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration); }; m_strGuiAdapterFile = smi.StrGuiAdapterFile; m_lstrRecords.Clear(); foreach (string s in smi.LstrRecords) { m_lstrRecords.Add(s); } m_strFirmwareVersion = smi.StrFirmwareVersion; }
        private void initializeComponents()
        {
            // Called from both constructors, so every instance starts with this step type, the tag
            // transformation action and the controller's current records.
            updateType(EnuStateMachineStepsAvailable.ElasonConfigurationNfc);
            // m_oCurrentStateObject refers to the same list object, so the Clear and Add calls
            // below and in the copy constructor show through it.
            m_oCurrentStateObject = m_lstrRecords;
            m_eStepAction = EnuTagTransformation.TagTransformation;
            m_lstrRecords.Clear();
            foreach (string s in ProductionController.getInstance().LstrRecords) { m_lstrRecords.Add(s); }
            m_strFirmwareVersion = ProductionController.getInstance().StrVersionFirmware;
        }

        #region Methods, functions
        /// <summary>
        /// Used to set configuration of the step
        /// </summary>
        /// <param name="obj">Object which containt configuration</param>
        public override void setConfig(object obj) { base.setConfig(obj); onNotifyChanged(); }
        /// <summary>
        /// Returned if the condition to success is ok
        /// </summary>
        /// <returns></returns>
        public override bool isConditionSucceed() { return m_bConditionMet; }
        /// <summary>
        /// Used to start the process
        /// </summary>
        /// <returns>Return 
        /// -> 0 : Ok
        /// </returns>
        public override int StartProcess()
        {
            // A busy worker is cancelled and flagged for restart, before anything it uses is
            // replaced. RunWorkerCompleted then starts the step again instead of reporting
            // completion.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                // The caller gets an error code even though the step will start again once the
                // running worker stops.
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // Statistics are reset only outside Parallel mode, so a Parallel step leaves the
            // current StepStatistics in place. RunWorkerCompleted writes a duration back only if
            // the stored key is still this step's.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }

            // The list of last accepted tags is kept while the step is already active, with or
            // without error, and cleared in any other state.
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active) && !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                // Clear older result if exist
                m_lstrLastTagsOk.Clear();
            }
            // Cleared so that a failed lookup below leaves null and ends the step with an error,
            // rather than reusing the previous tag's configuration.
            m_tagConfig = null;
            m_eStateRunning = EnuStateRunning.state_running;
            m_bReleaseTag = false;
            //Handling Events
            m_worker.DoWork -= new DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged -= new ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);
            m_worker.DoWork += new DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged += new ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;
            try
            {
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent))
                {
                    if (ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
                    {
                        // A tag is only picked up when the parent container repeats by batch and
                        // holds exactly one tag key. Otherwise m_tagConfig stays null and the step
                        // fails below.
                        if ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch) && 1 == (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count)
                        {
                            // The single key is kept in m_iTagKey, which DoWork and
                            // RunWorkerCompleted use to reach the same tag and its mutex.
                            m_iTagKey = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];
                            m_tagConfig = new TagElasonBase();
                            m_tagConfig.copy(TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase);
                        }
                    }
                }

                // Reached when the parent key is unknown, when the parent is not a container, or
                // when it is not a batch holding exactly one tag.
                if (null == m_tagConfig)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    updateRunningState(false);
                    return StateMachineErrors.I_ERROR_KO;
                }
                // onStartedProgress is raised before the worker starts, so listeners see the start
                // before any progress report.
                onStartedProgress(null);
                m_worker.RunWorkerAsync();
                return StateMachineErrors.I_ERROR_OK;
            }
            catch { m_eStateRunning = EnuStateRunning.state_activeWithError; updateRunningState(false); return StateMachineErrors.I_ERROR_KO; }
        }

        /// <summary>
        /// Returns success without touching the worker; in this class the worker is cancelled only
        /// from StartProcess when it is still busy.
        /// </summary>
        public override int cancel() { return StateMachineErrors.I_ERROR_OK; }
        #endregion

        #region Events and delegates
        /// <summary>
        /// Runs when DoWork ends, including after a cancellation. It takes the step result from e,
        /// then checks whether DoWork recorded this step on the batch tag and marks the tag
        /// rejected or unvalid if it did not.
        /// </summary>
        private void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A few lines down this is replaced by state_active; the branches below set
            // activeWithError again wherever the tag was not accepted here.
            m_eStateRunning = EnuStateRunning.state_activeWithError;

            m_bReleaseTag = false;
            bool result = false;
            if (e != null)
            {
                // A cancelled run counts as failed. Otherwise e.Result holds the bool set by
                // DoWork, which is false on a version mismatch, an unreadable tag, a short or
                // all-zero id, an empty reader or an exception.
                if (e.Cancelled) { result = false; }
                else if (e.Result != null) { result = (bool)e.Result; }
            }
            m_eStateRunning = EnuStateRunning.state_active;
            // In Parallel mode both branches apply the same rule: a tag that this step did not
            // claim and that is not already ProcessedValid is set to RejectedByCode and a warning
            // is logged.
            if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
            {
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer && (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed())
                {
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        // The mutex is taken on this thread, and m_bReleaseTag records it, so the
                        // release after the branches happens on the thread that owns it.
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne(); m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                    }
                }
                else
                {
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne(); m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                    }
                }
            }
            else if (EnuParallelStateMachine.Main == m_eParallelStateMachine || EnuParallelStateMachine.Both == m_eParallelStateMachine)
            {
                // In Main or Both mode, a tag last claimed by another step is marked
                // ProcessedUnvalid under the mutex. A tag claimed here whose state is not
                // ProcessedValid is marked ProcessedUnvalid without taking the mutex.
                if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne(); m_bReleaseTag = true;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                }
                else
                {
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid) { m_eStateRunning = EnuStateRunning.state_activeWithError; TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid; }
                }
            }
            if (m_bReleaseTag) { TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex(); } // Release the tag to process
            // Set whatever the result, so isConditionSucceed reports that the step has ended.
            m_bConditionMet = true;

            // The object passed to onCompleted carries m_tagConfig, with the date written by
            // DoWork, and a null value.
            TagProduction tagConfig = new TagProduction();
            tagConfig.config = m_tagConfig;
            tagConfig.value = null;
            if (m_eStateRunning.Equals(EnuStateRunning.state_running)) { m_eStateRunning = EnuStateRunning.state_active; }
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError)) { m_eStateRunning = EnuStateRunning.state_activeWithError; }
            updateRunningState(false);
            // A pending restart starts the step again, on the tag now in the batch.
            if (m_bRestartProcess) { StartProcess(); m_bRestartProcess = false; }
            else { onCompleted(result, tagConfig); }

            // Stores the duration in seconds since the start time recorded in StartProcess, but
            // only if the statistics still carry this step's key; in Parallel mode StartProcess
            // did not create them.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey)) { ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds; }
        }

        /// <summary>
        /// Forwards the worker's percentage and message to the step's listeners.
        /// </summary>
        private void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e) { onReportProgress(e.ProgressPercentage, e.UserState); }

        /// <summary>
        /// Runs on the worker thread. e.Result starts false and becomes true only after a matching
        /// tag with a non-zero 8-byte id has been read and recorded.
        /// </summary>
        private void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Cleared so that isConditionSucceed reports false while the worker runs.
                m_bConditionMet = false;
                e.Result = false;
                m_worker.ReportProgress(0, Resources.SmiBluePuckTagEnableNfc_Step_ManageNfcConnection);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));
                // When no current reader is set, or a cancellation is already pending, nothing is
                // read and the step finishes with result false.
                if (!NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty) && !m_worker.CancellationPending)
                {
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Nfc connection etablished"));

                    // Read tag config
                    var v_fmtConfig = NFCReaderController.getInstance().readTag();
                    // A cancellation requested during the read discards what was read; setting
                    // e.Cancel makes RunWorkerCompleted see Cancelled.
                    if (m_worker.CancellationPending)
                    {
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Process detect a cancellation, leaving the processing thread", LogEventType.Warning));
                        e.Cancel = true;
                        e.Result = false;
                    }
                    else if (v_fmtConfig != null && v_fmtConfig.Item1 != null)
                    {
                        // Only a TagElasonBase with a null Item2 goes on to the id read. A
                        // non-null Item2 or another tag type leaves the result false, with nothing
                        // logged.
                        if (v_fmtConfig.Item2 == null && v_fmtConfig.Item1 is TagElasonBase)
                        {
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Configuration Read tag to update ID value Success"));
                            // The tag is refused when its firmware version or application info
                            // differs from m_tagConfig, or when GetAvailableRc returns a non-empty
                            // list that lacks its release state as a string. An empty list accepts
                            // any release state.
                            if (!(v_fmtConfig.Item1 as TagElasonBase).version_firm.value.Equals(m_tagConfig.version_firm.value) || !(v_fmtConfig.Item1 as TagElasonBase).info_app.value.Equals(m_tagConfig.info_app.value) ||
                                (TagProductionController.getInstance().GetAvailableRc().Count > 0 && !TagProductionController.getInstance().GetAvailableRc().Contains((v_fmtConfig.Item1 as TagElasonBase).release_state.value.ToString())))
                            {
                                m_worker.ReportProgress(100, Resources.SmiBluePuckTagEnableNfc_Step_Configuration);
                                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Invalid firmware version or rc", LogEventType.Warning));
                                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
                                // Returns with e.Result false and the tag state unchanged, so
                                // RunWorkerCompleted finds the tag not claimed by this step.
                                return;
                            }
                            else
                            {
                                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent((v_fmtConfig.Item1 as TagElasonBase).toJson()));
                            }

                            var v_fmtRawData = NFCReaderController.getInstance().readRawByte(); // read nfc id directly
                            // Fewer than 8 raw bytes leaves the result false.
                            if (v_fmtRawData.Item1.Length >= 8)
                            {
                                // The first 8 bytes become 16 upper-case hex digits: BitConverter
                                // gives text like 04-A1-..., and removing the dashes yields
                                // 04A1....
                                string v_strId = BitConverter.ToString(v_fmtRawData.Item1.Take(8).ToArray()).Replace("-", "");
                                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("NFC Card Id : {0}", v_strId)));
                                // An id whose eight bytes are all zero leaves the result false,
                                // and the tag is not touched.
                                if (!v_strId.Equals("0000000000000000"))
                                {
                                    // Missing production properties and a missing date field are
                                    // created first, so the date assignment below cannot hit a
                                    // null.
                                    if (m_tagConfig.production == null)
                                    {
                                        m_tagConfig.production = new ElasonProductionProperties();
                                    }
                                    if (m_tagConfig.production.production_manufacturing_date == null)
                                    {
                                        m_tagConfig.production.production_manufacturing_date = new JsonField();
                                    }
                                    // Writes the day, month and year modulo 100, each as two
                                    // zero-padded digits; day 7 of month 3 gives 0703 followed by
                                    // the last two digits of the year.
                                    m_tagConfig.production.production_manufacturing_date.value = string.Format("{0}{1}{2}", DateTime.Now.Day.ToString("D2"), DateTime.Now.Month.ToString("D2"), (DateTime.Now.Year % 100).ToString("D2"));


                                    // WaitOne with no timeout blocks until the tag mutex is free,
                                    // so the shared tag is changed only while this thread holds
                                    // it; m_bReleaseTag then records that a release is owed.
                                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                                    {
                                        m_bReleaseTag = true;
                                        // The state passes through Pending and ends as
                                        // ProcessedValid, with CurrentSmi set to this step's key;
                                        // RunWorkerCompleted checks these two values to decide
                                        // whether the tag was accepted here.
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.Pending;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                                        // The transformation counter goes up once for each
                                        // accepted read.
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation++;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).cardId = v_strId;

                                        //Association make with the steap save iid
                                        JalnotorTagTechno v_eTechno = ProductionController.getInstance().ETechno;
                                        // An identifier is associated only for Elason technology
                                        // and only when indentifiant_wp has a non-blank value; the
                                        // null-conditional chain avoids an exception when any part
                                        // of it is missing.
                                        if (v_eTechno.Equals(JalnotorTagTechno.Elason))
                                        {
                                            if (!string.IsNullOrWhiteSpace(m_tagConfig?.properties?.indentifiant_wp?.value?.ToString()))
                                            {
                                                TagProductionController.getInstance().AssociateIdentifier(m_iTagKey, m_tagConfig.properties.indentifiant_wp.value.ToString());
                                            }
                                        }


                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedValid;
                                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(m_tagConfig.toJson()));
                                    }


                                    // Set for any non-zero id, once the mutex section has
                                    // finished.
                                    e.Result = true;
                                }
                            }
                        }
                    }
                    else { ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Configuration Failed, cannot Read the tag and to update ID")); }
                }
                // The final progress report and the close log entry are written on every path
                // except the mismatch return and an exception.
                m_worker.ReportProgress(100, Resources.SmiBluePuckTagEnableNfc_Step_Configuration);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
                // Releases the wait taken in DoWork on the worker thread, which owns the mutex. On
                // the early return for a firmware or release state mismatch this line is skipped;
                // on an exception the catch block releases it instead.
                if (m_bReleaseTag) { m_bReleaseTag = false; TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex(); } // Release the tag to process
            }
            catch (Exception e2)
            {
                if (m_bReleaseTag) { m_bReleaseTag = false; TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex(); } // Release the tag to process
                // The exception is logged and handled here, so RunWorkerCompleted sees no error in
                // e, only a false result.
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Exception occurs in SmiBluePuckConfigurationNfc : {0}", e2.Message), LogEventType.Error));
                e.Result = false; return;
            }
        }
        #endregion
    }
}
