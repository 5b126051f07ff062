/*
 * Runs one production step that reads a BluePuck tag over NFC, checks it against the configuration
 * of the single tag in its parent batch container, and records the card id on that production tag.
 * StartProcess copies that configuration into m_tagConfig and starts a BackgroundWorker.
 * M_worker_DoWork reads the tag and its raw bytes and, when the tag matches, updates the shared
 * production tag while holding its mutex. M_worker_RunWorkerCompleted then sets the tag's result
 * state for the step's parallel mode, releases any mutex it took and reports through onCompleted.
 * The worker handlers rely on m_tagConfig and m_iTagKey, so StartProcess must run first.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Controller.Production;
using LanlaDor.Properties;
using LanlaDor.Views.Production.StatesConfiguration;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V200;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using System.Collections.Generic;
using System;
using Tag = JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300.TagBleBase300;
using ProdResult = LanlaDor.Controller.StateMachineUpdate.ProdResult;
using System.ComponentModel;
using System.Linq;
using LanlaDor.Model.Production;

namespace LanlaDor.Controller.StateMachine.BluePuck
{
    [Serializable]
    public class SmiBluePuckConfigurationNfc : StateMachineItem
    {
        /// <summary>
        /// Taken from ProductionController.StrVersionFirmware at construction, or from the source
        /// item in the copy constructor.
        /// </summary>
        private string m_strFirmwareVersion = string.Empty;

        #region Attributes

        /// <summary>
        /// initializeComponents also stores this same list instance as m_oCurrentStateObject, so
        /// filling it in place shows through both references.
        /// </summary>
        private List<string> m_lstrRecords = new List<string>();
        /// <summary>
        /// Stays -1 until StartProcess reads the single key of the parent batch. Every production
        /// tag lookup in the worker handlers goes through it.
        /// </summary>
        private int m_iTagKey = -1;

        /// <summary>
        /// Set right after a successful mutex WaitOne on the production tag, so ReleaseMutex is
        /// called only by a method that actually took the mutex.
        /// </summary>
        private bool m_bReleaseTag = false;

        // Tag to configure in the end
        private Tag m_tagConfig;

        #endregion Attributes

        #region Methods

        /// <summary>
        /// Fills the records and firmware version from ProductionController. The two properties for
        /// them are marked XmlIgnore, so this is also how an instance built by XmlSerializer gets
        /// them.
        /// </summary>
        public SmiBluePuckConfigurationNfc()
        {
            initializeComponents();
        }

        /// <summary>
        /// Copies the mapping item, transition configuration, GUI adapter file, records and
        /// firmware version of another item. Run state and the loaded tag configuration are not
        /// copied.
        /// </summary>
        public SmiBluePuckConfigurationNfc(SmiBluePuckConfigurationNfc smi)
        {
            initializeComponents();
            m_oMapItem = ToolsMapping.clone(smi.OMapItem);
            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
            // initializeComponents has already filled the list from ProductionController. Without
            // this Clear, the source item's records would be appended after those.
            m_lstrRecords.Clear();
            foreach (string lstrRecord in smi.LstrRecords)
            {
                m_lstrRecords.Add(lstrRecord);
            }
            m_strFirmwareVersion = smi.StrFirmwareVersion;
        }

        /// <summary>
        /// Shared setup for both constructors. It sets the step type and the tag transformation
        /// action, then takes a fresh copy of the controller's record list.
        /// </summary>
        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.BluePuckConfigurationNfc);
            m_oCurrentStateObject = m_lstrRecords;
            m_eStepAction = EnuTagTransformation.TagTransformation;

            m_lstrRecords.Clear();
            foreach (string lstrRecord in ProductionController.getInstance().LstrRecords)
            {
                m_lstrRecords.Add(lstrRecord);
            }
            m_strFirmwareVersion = ProductionController.getInstance().StrVersionFirmware;
        }

        public override void setConfig(object obj)
        {
            base.setConfig(obj);
            // Raised after the base class has applied the configuration, so listeners read the new
            // values.
            onNotifyChanged();
        }

        #endregion Methods

        #region Properties

        [System.Xml.Serialization.XmlIgnore]
        public List<string> LstrRecords
        {
            get => m_lstrRecords;
            set => m_lstrRecords = value;
        }

        [System.Xml.Serialization.XmlIgnore]
        public string StrFirmwareVersion
        {
            get => m_strFirmwareVersion;
            set => m_strFirmwareVersion = value;
        }

        #endregion Properties

        #region StateMachineItem

        public override int StartProcess()
        {
            // A worker still busy from an earlier run is asked to cancel, before anything it uses
            // is replaced, and the restart flag is set. The completed handler then starts the step
            // again instead of reporting a result.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                // Timing statistics are restarted only outside the parallel state machine. In
                // parallel mode the completed handler writes a duration only if the current
                // statistics already carry this step's key.
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = System.DateTime.Now;
            }

            // The list of last good tags is kept when the step is already active, with or without
            // error. It is cleared when starting from any other state.
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active)
                && !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                m_lstrLastTagsOk.Clear();
            }

            // Reset for each run, so a configuration left over from an earlier batch can't pass
            // the null check below.
            m_tagConfig = null;
            m_eStateRunning = EnuStateRunning.state_running;
            m_bReleaseTag = false;

            // Each handler is removed before it is added, so repeated StartProcess calls leave
            // exactly one subscription. Otherwise a later run would fire each handler once per
            // earlier call. Removing a handler that was never added does nothing.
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
                // The parent is looked up by key in ProductionController. A missing parent, or one
                // that is not a StateMachineContainer, leaves m_tagConfig null.
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent))
                {
                    if (ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer container)
                    {
                        // A configuration to compare against is loaded only for a batch container
                        // holding exactly one tag key. Otherwise m_tagConfig stays null and the
                        // step fails below.
                        if (container.ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch)
                            && 1 == container.TagBatch.liTagKeys.Count)
                        {
                            m_iTagKey = container.TagBatch.liTagKeys[0];
                            m_tagConfig = new Tag();
                            // The as cast yields null when the batch tag's config is not a Tag.
                            // Any exception thrown in this block lands in the catch below, which
                            // fails the step.
                            m_tagConfig.copy((TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as Tag));
                        }
                    }
                }

                if (null == m_tagConfig)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    updateRunningState(false);
                    return StateMachineErrors.I_ERROR_KO;
                }

                // The start notification is raised before RunWorkerAsync, so it comes ahead of any
                // progress the worker reports.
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

        /// <summary>
        /// False from the start of M_worker_DoWork until the end of the completed handler, so
        /// callers see the condition only once the result has been settled.
        /// </summary>
        public override bool isConditionSucceed() => m_bConditionMet;

        /// <summary>
        /// Returns OK and leaves the worker alone. Cancelling a busy worker is requested from
        /// StartProcess instead.
        /// </summary>
        public override int cancel()
        {
            return StateMachineErrors.I_ERROR_OK;
        }

        #endregion StateMachineItem

        #region Worker Process

        private void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This value is overwritten just below once the worker's result has been read. The
            // branches that follow may set it back to activeWithError.
            m_eStateRunning = EnuStateRunning.state_activeWithError;
            // Cleared so that the release below reflects only WaitOne calls made in this handler,
            // not the flag the worker set for its own hold.
            m_bReleaseTag = false;
            bool bResult = false;

            if (null != e)
            {
                // Cancelled is checked before Result, because reading Result from a cancelled run
                // throws InvalidOperationException.
                if (e.Cancelled)
                {
                    bResult = false;
                }
                else if (null != e.Result)
                {
                    bResult = (bool)e.Result;
                }
            }

            m_eStateRunning = EnuStateRunning.state_active;

            // In parallel mode both branches apply the same rule, whether or not the container
            // condition succeeded. If another step is the tag's current step and the result is not
            // ProcessedValid, the tag is marked RejectedByCode under its mutex and a warning is
            // logged.
            if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
            {
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent)
                    && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer container
                    && container.isConditionSucceed())
                {
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey
                        && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                    }
                }
                else
                {
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey
                        && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                    }
                }
            }
            else if (EnuParallelStateMachine.Main == m_eParallelStateMachine
                    || EnuParallelStateMachine.Both == m_eParallelStateMachine)
            {
                // In Main or Both mode, the tag becomes ProcessedUnvalid under its mutex when this
                // step is not its current step.
                if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                    m_bReleaseTag = true;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                }
                else
                {
                    // This step is the current one but its result is not valid. The state is
                    // changed without taking the mutex, and m_bReleaseTag stays false.
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                    }
                }
            }

            // The mutex is released on the same thread that took it in this handler, as a Mutex
            // requires.
            if (m_bReleaseTag)
            {
                TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
            }
            m_bConditionMet = true;

            // The configuration handed to onCompleted carries the production date the worker wrote
            // into m_tagConfig.
            TagProduction tag = new TagProduction();
            tag.config = m_tagConfig;
            tag.value = null;

            if (m_eStateRunning.Equals(EnuStateRunning.state_running))
            {
                m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            updateRunningState(false);

            // On a restart, onCompleted is skipped and the step starts again, on the tag now in the
            // batch, so the caller gets only the result of the fresh run and not the cancelled one.
            if (m_bRestartProcess)
            {
                StartProcess();
                m_bRestartProcess = false;
            }
            else
            {
                onCompleted(bResult, tag);
            }

            // StartProcess sets StrKey to this step's key only outside parallel mode. In parallel
            // mode the time is written only if the statistics already belong to this key.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = System.DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        /// <summary>
        /// Forwards the worker's percentage and message to the step's own progress event on the
        /// thread that raised ProgressChanged.
        /// </summary>
        private void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        private void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The result starts as false. Every early exit, cancellation or exception below
                // therefore reports failure unless the success path sets it to true.
                m_bConditionMet = false;
                e.Result = false;
                m_worker.ReportProgress(0, Resources.SmiBluePuckTagEnableNfc_Step_ManageNfcConnection);

                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));

                // The reader is used only when its current name is not empty and no cancellation
                // has been asked for. Otherwise the run goes straight to the final progress report
                // with a false result.
                if (!NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty)
                    && !m_worker.CancellationPending)
                {
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Nfc connection etablished"));

                    // A read counts as successful only when the tuple exists, its second item is
                    // null and its first item is a Tag.
                    Tuple<object, object, long> tagTuple = NFCReaderController.getInstance().readTag();

                    // Cancellation is checked again after the blocking read. Setting e.Cancel
                    // makes the completed handler see Cancelled and report false.
                    if (m_worker.CancellationPending)
                    {
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Process detect a cancellation, leaving the processing thread", LogEventType.Warning));
                        e.Cancel = true;
                        e.Result = false;
                    }
                    else if (null != tagTuple && null == tagTuple.Item2 && tagTuple.Item1 is Tag)
                    {
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Configuration Read tag to update ID value Success"));

                        // The tag is rejected when its title differs from the batch configuration.
                        // It is also rejected when the available RC list is not empty and lacks
                        // the tag's FW_RS: with the list {A, B} and FW_RS C the tag fails, while
                        // with an empty list only the title is checked.
                        if (!(tagTuple.Item1 as Tag).title.Equals(m_tagConfig.title)
                            || (TagProductionController.getInstance().GetAvailableRc().Count > 0 && !TagProductionController.getInstance().GetAvailableRc().Contains((tagTuple.Item1 as Tag).FW_RS)))
                        {
                            m_worker.ReportProgress(100, Resources.SmiBluePuckTagEnableNfc_Step_Configuration);
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Invalid firmware version or rc", LogEventType.Warning));
                            ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
                            // This return keeps the result false. The mutex has not been taken
                            // yet, so there is nothing to release.
                            return;
                        }

                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent((tagTuple.Item1 as Tag).toJson()));

                        // At least eight raw bytes are needed to form the card id. A shorter read
                        // leaves the result false.
                        Tuple<byte[], long> valueTuple = NFCReaderController.getInstance().readRawByte();
                        if (valueTuple.Item1.Length >= 8)
                        {
                            // The first eight bytes are formatted as hex and the dashes are
                            // dropped. For example, bytes 04 A1 00 ... give "04-A1-00-..." and
                            // then "04A100...", sixteen characters in all.
                            String cardId = BitConverter.ToString(valueTuple.Item1.Take(8).ToArray()).Replace("-", "");
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("NFC Card Id : {0}", cardId)));

                            // Only a card id other than sixteen zero digits updates the production
                            // tag and sets the result to true.
                            if (!cardId.Equals("0000000000000000"))
                            {
                                if (null == m_tagConfig.production)
                                {
                                    m_tagConfig.production = new JalnotorTagClassLibrary.JalnotorTags.Common.Configuration.Production();
                                }

                                // Day, month and year are joined as two, two and four digits. Day
                                // 5 and month 3 give "0503" followed by the four-digit year.
                                m_tagConfig.production.Date = string.Format(@"{0}{1}{2}", DateTime.Now.Day.ToString("00"), DateTime.Now.Month.ToString("00"), DateTime.Now.Year.ToString("0000"));
                                // WaitOne blocks until another holder releases the tag. The state
                                // is first set to Pending, then the step key, transformation count
                                // and card id are written, and the state ends at ProcessedValid,
                                // all within one hold.
                                if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                                {
                                    m_bReleaseTag = true;
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.Pending;
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                                    // Counts one more transformation on the production tag for
                                    // each successful configuration.
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation++;
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).cardId = cardId;
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedValid;

                                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(m_tagConfig.toJson()));
                                }
                                e.Result = true;
                            }
                        }
                    }
                    else
                    {
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Configuration Failed, cannot Read the tag and to update ID"));
                    }
                }

                m_worker.ReportProgress(100, Resources.SmiBluePuckTagEnableNfc_Step_Configuration);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));

                // The release happens here, on the worker thread that took the mutex, before
                // DoWork returns.
                if (m_bReleaseTag)
                {
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with their message only. The result is set to false so the
                // completed handler reports failure.
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Exception occurs in SmiBluePuckConfigurationNfc : {0}", ex.Message), LogEventType.Error));
                e.Result = false;
                return;
            }
        }

        #endregion Worker Process
    }
}
