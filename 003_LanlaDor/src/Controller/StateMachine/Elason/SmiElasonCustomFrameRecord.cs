/*
 * Runs one production step that listens for Bluetooth advertisements from the tags of the parent
 * batch container, checks each tag's decoded sensor frame against a configured expectation, and
 * records a pass or fail per tag. StartProcess picks the tags, opens the Bluetooth listener and
 * starts a background worker. The listener callbacks match each advertising device to a pending
 * tag and push (device, tag key) pairs onto a shared queue guarded by a mutex. The worker drains
 * that queue until every selected tag has a recorded frame or the work is cancelled, and the
 * completion handler then sets each tag's final result state. In parallel mode a one-shot timer
 * cancels the worker if it runs too long.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using JalnotorCommunicationLibrary.Microservices.Communication;
using LanlaDor.Controller.Communication.Actionners;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model.Production;
using LanlaDor.Views.Production.StatesConfiguration;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using static LanlaDor.Controller.StateMachineUpdate.ProdResult;

namespace LanlaDor.Controller.StateMachine.Elason
{
    /// <summary>
    /// The step holds four collections keyed by tag key: the pending list m_lTagsId and the
    /// dictionaries m_dicRecords, m_dicLastValues and m_dicDataValid. StartProcess fills them
    /// together, so the same key is present in all four, and the worker keeps them in step as
    /// frames arrive.
    /// </summary>
    public class SmiElasonCustomFrameRecord : StateMachineItem
    {
        /// <summary>
        /// Default for m_iMaxrecordsExpected; it is used until the expectation supplies a positive
        /// UiMaxAdvertisingExpected.
        /// </summary>
        private const int I_MAX_ADVERTISING_EXPECTED = 5;
        private const string TAG_NO_NAME = "No Named Device";
        /// <summary>
        /// Milliseconds the parallel timer waits before it cancels the worker: 30000 ms is 30
        /// seconds.
        /// </summary>
        private const int I_PARALLEL_TIMEOUT = 30000;
        /// <summary>
        /// A tag whose configured virtual MAC equals this constant (compared case-insensitively) is
        /// matched by its identifier instead of by the virtual MAC.
        /// </summary>
        private const string DEFAULT_VIRTUAL_MAC_ADDRESS = "000000000000";


        /// <summary>
        /// Set by subscribeConnection only when the step's microservice is a BluetoothMicroservice.
        /// unsubscribeConnection checks whether it is non-null to choose which source to detach
        /// from.
        /// </summary>
        BluetoothMicroservice bleMs = null;

        /// <summary>
        /// Holds the ranges for RSSI, temperature, humidity, analog input and X/Y/Z angles that
        /// checkSensorDataValidity tests, plus the optional advertising count.
        /// </summary>
        private BleSensorExpectation m_mainExpectation = new BleSensorExpectation();
        public BleSensorExpectation MainExpectation
        {
            get
            {
                return m_mainExpectation;
            }
            set
            {
                // The setter also updates the current state object, so the configured expectation
                // and the object shown for the state stay the same reference.
                m_mainExpectation = value;
                m_oCurrentStateObject = value;
            }
        }

        /// <summary>
        /// Starts at the constant default. The constructors, setConfig and StartProcess overwrite
        /// it only when the expectation gives a count greater than zero.
        /// </summary>
        int m_iMaxrecordsExpected = I_MAX_ADVERTISING_EXPECTED;
        /// <summary>
        /// Tags still waiting for a usable frame. The worker removes a key once that tag's frame is
        /// accepted.
        /// </summary>
        private List<int> m_lTagsId = new List<int>();
        /// <summary>
        /// Tags that already have an accepted frame. StartProcess does not clear it, so in parallel
        /// mode a tag done in an earlier run is not selected again.
        /// </summary>
        private List<int> m_lTagsDone = new List<int>();
        /// <summary>
        /// Queue of (device, tag key) pairs filled by the Bluetooth callbacks and emptied from the
        /// front by the worker. Every access goes through additionnalDevicesSynchro.
        /// </summary>
        List<Tuple<BleDevice, int>> lDevicesUpdate = new List<Tuple<BleDevice, int>>();
        /// <summary>
        /// True once a usable frame has been recorded for the tag. The worker loop runs while any
        /// value is still false.
        /// </summary>
        private Dictionary<int, bool> m_dicRecords = new Dictionary<int, bool>();
        private Dictionary<int, BleDevice> m_dicLastValues = new Dictionary<int, BleDevice>();
        /// <summary>
        /// Starts true for each tag and is only ever ANDed with later checks, so one out-of-range
        /// frame keeps the tag invalid for the rest of the run.
        /// </summary>
        private Dictionary<int, bool> m_dicDataValid = new Dictionary<int, bool>();
        /// <summary>
        /// Serializes the callback threads that enqueue devices with the worker thread that
        /// dequeues them.
        /// </summary>
        readonly Mutex additionnalDevicesSynchro = new Mutex();

        /// <summary>
        /// Advertising source used when no Bluetooth microservice is registered for the step.
        /// </summary>
        BluetoothAdvertisingFlow bleFlow = new BluetoothAdvertisingFlow();

        /// <summary>
        /// One-shot timer used only in parallel mode; when it elapses, onCompletedTimer cancels the
        /// worker.
        /// </summary>
        private System.Timers.Timer m_parallelTimer = new System.Timers.Timer();

        public SmiElasonCustomFrameRecord() : base()
        {
            initializeComponents();
        }

        /// <summary>
        /// Copy constructor: clones the map item and the transition configuration, then takes the
        /// source's expectation and its advertising count.
        /// </summary>
        public SmiElasonCustomFrameRecord(SmiElasonCustomFrameRecord smi) : base()
        {
            initializeComponents();
            m_oMapItem = ToolsMapping.clone(smi.OMapItem);
            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
            // The expectation is assigned here after initializeComponents has already pointed the
            // state object at the default one, so OCurrentStateObject is set again on the next
            // line.
            m_mainExpectation = smi.MainExpectation;
            OCurrentStateObject = m_mainExpectation;
            // A null expectation or a count of zero or less keeps the default count.
            if (smi.MainExpectation != null && smi.MainExpectation.UiMaxAdvertisingExpected > 0)
            {
                m_iMaxrecordsExpected = smi.MainExpectation.UiMaxAdvertisingExpected;
            }
        }

        /// <summary>
        /// Shared setup for both constructors: sets the step type, points the state object at the
        /// expectation and sets the parallel start delay to 10000 ms (10 seconds), which DoWork
        /// waits before it reads the queue.
        /// </summary>
        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.ElasonRecordCustomFrame);
            m_oCurrentStateObject = m_mainExpectation;
            m_eStepAction = EnuTagTransformation.TagTransformation;
            I_PARALLEL_SLEEP_TILE = 10000;
        }

        /// <summary>
        /// Takes the expectation either straight from the sensor configuration control or, when
        /// given the next-steps association control, from the sensor control found inside it.
        /// onNotifyChanged runs on every path, including when neither source yields a
        /// BleSensorExpectation.
        /// </summary>
        public override void setConfig(System.Object obj)
        {
            // The direct configuration control skips base.setConfig; the association path runs it
            // first and then looks for the embedded sensor control.
            if (obj is UcSmcProdStateRecordBleSensorConfiguration)
            {
                UcSmcProdStateRecordBleSensorConfiguration uc = obj as UcSmcProdStateRecordBleSensorConfiguration;
                object oSmiConf = uc.getValues();
                if (oSmiConf is BleSensorExpectation)
                {
                    m_mainExpectation = oSmiConf as BleSensorExpectation;
                    if (m_mainExpectation.UiMaxAdvertisingExpected > 0)
                    {
                        m_iMaxrecordsExpected = m_mainExpectation.UiMaxAdvertisingExpected;
                    }
                    OCurrentStateObject = m_mainExpectation;
                }
            }
            else
            {
                base.setConfig(obj);
                if (obj is UcSmcProdNextStepsAssociation)
                {
                    UcSmcProdNextStepsAssociation ucProdNextStepsAssociation = obj as UcSmcProdNextStepsAssociation;
                    // getComponent may return null when the association control has no sensor
                    // control, and then only the base configuration is applied.
                    object component = ucProdNextStepsAssociation.getComponent(typeof(UcSmcProdStateRecordBleSensorConfiguration));
                    if (component != null && component is UcSmcProdStateRecordBleSensorConfiguration)
                    {
                        UcSmcProdStateRecordBleSensorConfiguration uc = component as UcSmcProdStateRecordBleSensorConfiguration;
                        object oSmiConf = uc.getValues();
                        if (oSmiConf is BleSensorExpectation)
                        {
                            m_mainExpectation = oSmiConf as BleSensorExpectation;
                            if (m_mainExpectation.UiMaxAdvertisingExpected > 0)
                            {
                                m_iMaxrecordsExpected = m_mainExpectation.UiMaxAdvertisingExpected;
                            }
                            OCurrentStateObject = m_mainExpectation;
                        }
                    }
                }
            }
            onNotifyChanged();
        }

        /// <summary>
        /// m_bConditionMet is set false when the worker starts and true in the completion handler
        /// or when the parallel timer fires.
        /// </summary>
        public override bool isConditionSucceed()
        {
            return m_bConditionMet;
        }

        /// <summary>
        /// Prepares the run and starts the worker. Order matters: the tag collections are filled
        /// and the Bluetooth source is subscribed before RunWorkerAsync, so frames that arrive
        /// early are already queued for known tags. Returns I_ERROR_WORKER_BUSY_CANCEL_FAILED when
        /// a previous worker is still running, and I_ERROR_OK otherwise.
        /// </summary>
        public override int StartProcess()
        {
            // Time statistics are only reset for non-parallel runs; the completion handler later
            // checks the statistics key before it writes the step time.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = StrKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }
            
            // init current config used

            if (MainExpectation != null && MainExpectation.UiMaxAdvertisingExpected > 0)
            {
                // Taken again from the current expectation so a change made after construction
                // applies to this run.
                m_iMaxrecordsExpected = MainExpectation.UiMaxAdvertisingExpected;
            }
            // specific init
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active)
                && !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                // The list of tags already counted as OK is kept while the step is active, so a
                // tag is not counted a second time when the step is started again.
                m_lstrLastTagsOk.Clear();
            }

            // Pairs left over from an earlier run are dropped in every mode.
            lDevicesUpdate.Clear();
            // In parallel mode the per-tag collections are kept, so each start adds newly eligible
            // tags to the ones already tracked.
            if (!m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
            {
                m_lTagsId.Clear();
                m_dicDataValid.Clear();
                m_dicRecords.Clear();
                m_dicLastValues.Clear();
            }
            

            // A fresh flow is created for each run and its report handler is attached before any
            // subscription.
            bleFlow = new BluetoothAdvertisingFlow();
            bleFlow.evReportProgress += BleFlow_evReportProgress;

            m_eStateRunning = EnuStateRunning.state_running;
            // Handlers are removed before being added so that calling StartProcess several times
            // leaves exactly one subscription of each, and each event runs its handler once.
            m_worker.DoWork -= m_worker_DoWork;
            m_worker.ProgressChanged -= m_worker_ProgressChanged;
            m_worker.RunWorkerCompleted -= m_worker_RunWorkerCompleted;
            m_worker.DoWork += m_worker_DoWork;
            m_worker.ProgressChanged += m_worker_ProgressChanged;
            m_worker.RunWorkerCompleted += m_worker_RunWorkerCompleted;
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            // Tags are only selected when the parent step is a container in batch repeat mode;
            // otherwise no tags are tracked and the worker loop makes a single pass.
            if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent))
            {
                var smiContainer = ProductionController.getInstance().getStepFromKey(m_strKeyParent);
                if (smiContainer is StateMachineContainer)
                {
                    if ((smiContainer as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                    {
                        foreach (int iKeyTag in (smiContainer as StateMachineContainer).TagBatch.liTagKeys)
                        {
                            // Tags rejected by code or by the user are never selected.
                            if (!TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode)
                            && !TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser))
                            {
                                bool bAdd = false;
                                // In parallel mode a tag is taken only if it has gone through at
                                // least the container's INumTagTransfo transformations, has a
                                // current step, and that step is either not currently running or
                                // belongs to a container. It must also not already be in
                                // m_lTagsDone. In every other mode every non-rejected tag of the
                                // batch is taken.
                                if(m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
                                {
                                    if (TagProductionController.getInstance().getTagFromKey(iKeyTag) != null
                                        && TagProductionController.getInstance().getTagFromKey(iKeyTag).transformation
                                        >= (smiContainer as StateMachineContainer).INumTagTransfo)
                                    {
                                        // CurrentSmi is the key of the step that last claimed the
                                        // tag; DoWork sets it to this step's key.
                                        string mainStep = TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.CurrentSmi;
                                        string mainContainer = mainStep != null ? ProductionController.getInstance().getStepFromKey(mainStep).StrKeyParent : null;
                                        // mainContainer is looked up only when mainStep is not
                                        // null.
                                        if (mainStep != null
                                            && (!ProductionController.getInstance().getCurrents().Contains(mainStep)
                                                || (ProductionController.getInstance().getCurrents().Contains(mainStep)
                                                    && ProductionController.getInstance().getStepFromKey(mainContainer) is StateMachineContainer)))
                                        {
                                            // An empty or null done list lets every eligible tag
                                            // through.
                                            if (m_lTagsDone != null && m_lTagsDone.Count > 0)
                                            {
                                                if (!m_lTagsDone.Contains(iKeyTag))
                                                {
                                                    bAdd = true;
                                                }
                                            }
                                            else
                                            {
                                                bAdd = true;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    bAdd = true;
                                }
                                if (bAdd)
                                {
                                    // The Contains check prevents Dictionary.Add from throwing on
                                    // a key kept from an earlier parallel run.
                                    if (!m_lTagsId.Contains(iKeyTag))
                                    {
                                        m_lTagsId.Add(iKeyTag);
                                        m_dicRecords.Add(iKeyTag, false);
                                        m_dicLastValues.Add(iKeyTag, new BleDevice());
                                        // Validity starts true so that the &= in the worker can
                                        // only clear it.
                                        m_dicDataValid.Add(iKeyTag, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Statistics were only created above for non-parallel runs, so the tag count is
            // written only then.
            if (!m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
            {
                ProductionController.getInstance().StepStatistics.ITags = m_lTagsId.Count;
            }

            // The flow created above is handed to the listeners before subscribeConnection may
            // replace it with a fallback flow.
            onStartedProgress(bleFlow);

            // start the bluetooth process
            subscribeConnection();
            // When a previous worker is still running, it is asked to cancel and the completion
            // handler restarts it because m_bRestartProcess is set; no timer is armed on this
            // path.
            if (m_worker.IsBusy)
            {
                // cancel the background thread
                m_worker.CancelAsync();
                // wait its restart
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // Each parallel start re-arms the one-shot timer; AutoReset false makes it fire once
            // per arming.
            if (m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
            {
                m_parallelTimer.Interval = I_PARALLEL_TIMEOUT;
                m_parallelTimer.AutoReset = false;
                m_parallelTimer.Elapsed += onCompletedTimer;
                m_parallelTimer.Enabled = true;
            }

            // Runs m_worker_DoWork on a background thread; its result goes to
            // m_worker_RunWorkerCompleted.
            m_worker.RunWorkerAsync();

            return StateMachineErrors.I_ERROR_OK;
        }

        /// <summary>
        /// Only requests cancellation. The worker sees it at the end of its current loop pass, sets
        /// e.Cancel, and the completion handler then reports failure.
        /// </summary>
        public override int cancel()
        {
            if (m_worker.IsBusy)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Cancellation is happening while the processing is not finished : {0}", this.GetType()), LogEventType.Warning));
                m_worker.CancelAsync();
            }

            return StateMachineErrors.I_ERROR_OK;
        }

        /// <summary>
        /// Tag valid  are frame available and data received available
        /// Tag valid return false if no frame available, true in all other cases
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private Tuple<bool, bool> checkSensorDataValidity(int key, BleDevice lastValues)
        {
            // Item1 says whether a frame could be decoded for the tag; Item2 says whether every
            // measured value present lies strictly inside its range. A measurement missing from
            // the frame does not count against the tag.
            bool bFrameUsed = false;
            bool bDataAvailable = true;

            // The device carries its data as a JSON string that is parsed into a base data object
            // before its payload and RSSI are read.
            JalnotorBaseData data = new JalnotorBaseData();
            data.fromJson(lastValues.jalnotor_base_object_json);
            // Without a payload both flags keep their defaults, (false, true), so the frame is
            // ignored and the tag stays pending.
            if (data.payload != null)
            {
                #region rssi
                // Bounds are strict: with DMinRssi -80 and DMaxRssi -30, an RSSI of -80 is
                // rejected and -79 is accepted. Out of range gives (false, true), so the frame is
                // ignored rather than failing the tag.
                if (MainExpectation.DMinRssi < data.rssi && MainExpectation.DMaxRssi > data.rssi)
                {
                    #region decode with custom frame
                    JalnotorBaseData deviceInfo = null;
                    // A custom frame definition is used only when the tag config has one and its
                    // BLE frame type parses to the custom value. The payload is then decoded with
                    // that definition, and the frame counts as used only if the result has sensor
                    // data.
                    if ((TagProductionController.getInstance().getTagFromKey(key).config as TagElasonBase).custom_frame?.value != null
                        && (TagProductionController.getInstance().getTagFromKey(key).config as TagElasonBase).properties?.ble_frame_type?.value != null
                        && int.TryParse((TagProductionController.getInstance().getTagFromKey(key).config as TagElasonBase).properties.ble_frame_type.value.ToString(), out int bleType)
                        && (int)TagElasonBase.TagElasonBase_properties.EnuBleFrameType.custom == bleType)
                    {
                        //get device infos from payload using frame definition
                        deviceInfo = InteroperableDeviceFactory.getInstance().get(JalnotorTagTechno.Elason, data.payload, (TagProductionController.getInstance().getTagFromKey(key).config as TagElasonBase).custom_frame.value.ToString());
                        if (deviceInfo != null && deviceInfo.sensor != null)
                        {
                            bFrameUsed = true;
                        }
                    }
                    else if ((TagProductionController.getInstance().getTagFromKey(key).config as TagElasonBase).production?.production_cold_chain_mode?.value != null
                        && int.TryParse((TagProductionController.getInstance().getTagFromKey(key).config as TagElasonBase).production.production_cold_chain_mode.value.ToString(), out int mode)
                        && (int)TagElasonBase.TagElasonBase_production.EnuProductionColdChainMode.cold_chain == mode)
                    {
                        // Cold chain tags are decoded with the default frame definition and count
                        // as used when identification and diagnostic data are both present, even
                        // if no sensor data is decoded.
                        deviceInfo = InteroperableDeviceFactory.getInstance().get(JalnotorTagTechno.Elason, data.payload, FrameDefinition.Default);
                        if (deviceInfo != null && deviceInfo.identification != null && deviceInfo.diagnostic != null)
                        {
                            bFrameUsed = true;
                        }
                    }
                    #endregion

                    // The range checks need decoded sensor data; when a frame was used without
                    // sensor data, Item2 stays true.
                    if (deviceInfo != null && deviceInfo.sensor != null)
                    {
                        #region temperature
                        if (deviceInfo.sensor.temperature != null)
                        {
                            // Strict bounds again: with DTempMin 20 and DTempMax 30, a reading of
                            // 25 keeps bDataAvailable true and a reading of 30 makes it false for
                            // the rest of this call.
                            bDataAvailable &= MainExpectation.DTempMin < deviceInfo.sensor.temperature.value && MainExpectation.DTempMax > deviceInfo.sensor.temperature.value;
                        }
                        #endregion
                        #region humidity
                        if (deviceInfo.sensor.humidity != null)
                        {
                            bDataAvailable &= MainExpectation.DRhumidityMin < deviceInfo.sensor.humidity.value && MainExpectation.DRhumidityMax > deviceInfo.sensor.humidity.value;
                        }
                        #endregion
                        #region analog
                        if (deviceInfo.sensor.analoginput != null)
                        {
                            bDataAvailable &= MainExpectation.DAnaMin < deviceInfo.sensor.analoginput.value && MainExpectation.DAnaMax > deviceInfo.sensor.analoginput.value;
                        }
                        #endregion
                        #region angular x,y,z
                        // Angles are read only when at least three entries exist, index 0, 1 and 2
                        // being checked against the X, Y and Z ranges; any null entry is skipped.
                        if (deviceInfo.sensor.angular != null && deviceInfo.sensor.angular.Count() >= 3)
                        {
                            if (deviceInfo.sensor.angular[0] != null)
                            {
                                bDataAvailable &= MainExpectation.DXMin < deviceInfo.sensor.angular[0].value && MainExpectation.DXMax > deviceInfo.sensor.angular[0].value;
                            }
                            if (deviceInfo.sensor.angular[1] != null)
                            {
                                bDataAvailable &= MainExpectation.DYMin < deviceInfo.sensor.angular[1].value && MainExpectation.DYMax > deviceInfo.sensor.angular[1].value;
                            }
                            if (deviceInfo.sensor.angular[2] != null)
                            {
                                bDataAvailable &= MainExpectation.DZMin < deviceInfo.sensor.angular[2].value && MainExpectation.DZMax > deviceInfo.sensor.angular[2].value;
                            }
                        }
                        #endregion
                    }
                }
                #endregion
            }
            // Example: payload present, RSSI in range, custom frame decoded with a temperature of
            // 35 against a maximum of 30 gives (true, false), so the worker records the tag but
            // marks it invalid.
            return new Tuple<bool, bool>(bFrameUsed, bDataAvailable);
        }

        public void subscribeConnection()
        {
            // bDone selects the source: true when a Bluetooth microservice serves this step, false
            // to fall back to the advertising flow.
            bool bDone = false;
            String strStepName = OMapItem.StrObjectName;
            // The microservice is looked up by the map item's object name, and the same name is
            // used to subscribe the fallback flow.
            MsCommunication msService = MsCommunicationController.getinstance().get(strStepName);
            if (msService is BluetoothMicroservice)
            {
                bleMs = msService as BluetoothMicroservice;

                // bDone is set before the start attempt, so a failed start only logs a warning and
                // the fallback flow is not used on this run.
                bDone = true;
                if (bleMs.startListeningAsync())
                {
                    // The batch handler is attached only after listening has started.
                    bleMs.evReportProgress += Ble_evReportProgress;
                }
                else
                {
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Failure during microservice start listening : {0}", this.GetType()), LogEventType.Warning));
                }
            }

            if (!bDone)
            {
                // The fallback gets its own flow instance with the single-device handler attached
                // before it subscribes by step name.
                bleFlow = new BluetoothAdvertisingFlow();
                bleFlow.evReportProgress += BleFlow_evReportProgress;
                bleFlow.subscribeConnection(strStepName);
            }
        }

        /// <summary>
        /// Detaches from whichever source subscribeConnection used: for the microservice only the
        /// handler is removed, while the flow is also unsubscribed and dropped.
        /// </summary>
        public void unsubscribeConnection()
        {
            if (bleMs != null)
            {
                bleMs.evReportProgress -= Ble_evReportProgress;
            }
            else if (bleFlow != null)
            {
                bleFlow.unsubscribeConnection();
                bleFlow.evReportProgress -= BleFlow_evReportProgress;
                bleFlow = null;
            }

        }

        /// <summary>
        /// Microservice batches are split into single devices so both sources share one matching
        /// path.
        /// </summary>
        private void Ble_evReportProgress(object sender, List<BleDevice> ldevices)
        {
            foreach (var devices in ldevices)
            {
                BleFlow_evReportProgress(this, devices);
            }
        }

        /// <summary>
        /// Runs on the sending source's thread. For each pending tag it compares the device's MAC
        /// with the tag and enqueues one (device, tag key) pair per match, so one device can queue
        /// entries for several tags.
        /// </summary>
        private void BleFlow_evReportProgress(object sender, BleDevice device)
        {

            // use of mutex to ensure the accesses from the swiper or other threads
            if (additionnalDevicesSynchro.WaitOne())
            {
                // With the automatic tester active, advertisements are not matched to tags here.
                if (!ProductionController.getInstance().getAutomaticTester())
                {
                    JalnotorBaseData data = new JalnotorBaseData();
                    data.fromJson(device.jalnotor_base_object_json);
                    // m_lTagsId is read here under the same mutex that guards the worker's changes
                    // to it, so the list does not change during the loop.
                    foreach (var iKey in m_lTagsId)
                    {
                        // Tags with a virtual MAC other than the default are matched on that
                        // address; all other tags are matched on their identifier.
                        if ((TagProductionController.getInstance().getTagFromKey(iKey).config as TagElasonBase).properties?.virtual_mac_address?.value != null 
                            && (TagProductionController.getInstance().getTagFromKey(iKey).config as TagElasonBase).properties.virtual_mac_address.value.ToString().ToLower() != DEFAULT_VIRTUAL_MAC_ADDRESS.ToLower())
                        {
                            // Colons are removed from the device MAC before comparison, so
                            // "AA:BB:CC:DD:EE:FF" becomes "aabbccddeeff" and matches a virtual MAC
                            // written as "AABBCCDDEEFF".
                            if ((TagProductionController.getInstance().getTagFromKey(iKey).config as TagElasonBase).properties.virtual_mac_address.value.ToString().ToLower().Equals(device.MacAdress.Replace(":", "").ToLower()))
                            {
                                lDevicesUpdate.Add(new Tuple<BleDevice, int>(device, iKey));
                            }
                        }
                        else if (TagProductionController.getInstance().getIdentifierFromKey(iKey).ToLower().Equals(device.MacAdress.ToLower()))
                        {
                            // The identifier is compared with the device MAC as it is, colons
                            // included, ignoring only case.
                            lDevicesUpdate.Add(new Tuple<BleDevice, int>(device, iKey));
                        }
                    }
                }
                // Released only when WaitOne succeeded, so each acquire has exactly one release.
                additionnalDevicesSynchro.ReleaseMutex();
            }
        }

        /// <summary>
        /// Runs after the worker ends, whether it finished, was cancelled or threw. It detaches
        /// from Bluetooth, stops the timer, settles each tracked tag's result state, and then
        /// either restarts the worker or reports completion.
        /// </summary>
        private void m_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // unsubscribe apply
            unsubscribeConnection();
            // Stopping the timer keeps it from cancelling a later run after this one has finished.
            m_parallelTimer.Stop();
            // check result here.

            bool bSucceeded = false;
            // A cancelled run always counts as failed; otherwise the worker's boolean result is
            // used, and failure stays the default when there is no result.
            if (e != null)
            {
                if (e.Cancelled)
                {
                    bSucceeded = false;
                }
                else if (e.Result != null)
                {
                    bSucceeded = (bool)e.Result;
                }
            }

            // One (tag key, recorded) pair per tracked tag, in dictionary order, passed to
            // onCompleted.
            List<Tuple<int, bool>> lResults = new List<Tuple<int, bool>>() { };
            List<int> lKeyReject = new List<int>();
            // Each tracked tag is checked once; a tag that did not reach ProcessedValid puts the
            // step into the activeWithError state.
            foreach (KeyValuePair<int, bool> pair in m_dicRecords)
            {
                // Set when the tag's own mutex has been taken in this pass, so it is released once
                // at the end of the pass.
                bool bSaveTag = false;
                lResults.Add(new Tuple<int, bool>(pair.Key, pair.Value));
                int iKeyTag = pair.Key;
                // In parallel mode, when the parent container has succeeded, tags still owned by
                // this step and not valid are rejected by code so they are redone. When the
                // container has not succeeded, such tags are set unvalid.
                if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
                {
                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent)
                        && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer
                        && (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed())
                    {
                        if (TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.CurrentSmi == StrKey
                            && TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;

                            TagProductionController.getInstance().getTagFromKey(iKeyTag).mutTag.WaitOne();
                            bSaveTag = true;
                            TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState = EnuProdResultState.RejectedByCode;
                            // Keys rejected here are collected so they can be listed in a single
                            // warning.
                            lKeyReject.Add(iKeyTag);
                        }

                    }
                    else if (TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.CurrentSmi == StrKey
                        && TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;

                        TagProductionController.getInstance().getTagFromKey(iKeyTag).mutTag.WaitOne();
                        bSaveTag = true;
                        TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;

                    }

                }
                else if (EnuParallelStateMachine.Main == m_eParallelStateMachine
                    || EnuParallelStateMachine.Both == m_eParallelStateMachine)
                {
                    // In Main or Both mode a tag now claimed by another step is set unvalid under
                    // its mutex. A tag still owned by this step becomes unvalid only if it did not
                    // reach ProcessedValid.
                    if (TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.CurrentSmi != this.StrKey)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;

                        TagProductionController.getInstance().getTagFromKey(iKeyTag).mutTag.WaitOne();
                        bSaveTag = true;
                        TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                    }
                    else
                    {
                        if (TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                        }
                    }
                }
                // Releases only the tag mutex that was taken in this pass.
                if (bSaveTag)
                {
                    TagProductionController.getInstance().getTagFromKey(iKeyTag).mutTag.ReleaseMutex();
                }
            }
            // Example: keys 4 and 9 rejected give the message "... redone : 4,9".
            if (lKeyReject.Count > 0)
            {
                // needed to put an error in log to point tag
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("User Reject the current tags to be redone : {0}", string.Join(",", lKeyReject)), LogEventType.Warning));
            }

            // The condition is reported as met whatever the per-tag outcome; failures show in the
            // tag result states and in the success flag passed to onCompleted.
            m_bConditionMet = true;

            // Moves from running to active, or from running-with-error to active-with-error. A
            // state already changed to activeWithError above is kept.
            if (m_eStateRunning.Equals(EnuStateRunning.state_running))
            {
                m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            // update the GUI
            updateRunningState(false);
            // Set by StartProcess when it found the worker busy; the run is started again and
            // onCompleted is not raised for the cancelled run.
            if (m_bRestartProcess)
            {
                // start again the process
                m_worker.RunWorkerAsync();
                m_bRestartProcess = false;
            }
            else
            {
                onCompleted(bSucceeded, lResults);
            }
            // The step time is written only when the current statistics were created by this step,
            // which StartProcess does only for non-parallel runs.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(this.StrKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        /// <summary>
        /// Passes the worker's percentage and its tuple of per-tag lists and status text to the
        /// step's progress listeners.
        /// </summary>
        private void m_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// Worker thread body: claims every pending tag, then keeps taking queued devices until
        /// every tracked tag is recorded or cancellation is asked. The result is true unless the
        /// run was cancelled or threw.
        /// </summary>
        private void m_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // Cleared at the start so callers see the condition as unmet until completion or the
            // parallel timer sets it again.
            m_bConditionMet = false;
            bool bSucceeded = true;

            try
            {
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(this.GetType()));

                // Setting CurrentSmi to this step's key marks the tag as owned by this step; the
                // completion handler and the validity branch below both compare against it.
                foreach (var iKeyTag in m_lTagsId)
                {
                    if (TagProductionController.getInstance().getTagFromKey(iKeyTag).mutTag.WaitOne())
                    {
                        // new process
                        TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState = EnuProdResultState.Pending;
                        TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.CurrentSmi = StrKey;
                        TagProductionController.getInstance().getTagFromKey(iKeyTag).mutTag.ReleaseMutex();
                    }
                }

                // Parallel workers wait I_PARALLEL_SLEEP_TILE (10000 ms after
                // initializeComponents) before reading the queue.
                if (m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
                {
                    // wait before starting parallel tag
                    Thread.Sleep(I_PARALLEL_SLEEP_TILE);
                }

                // Each pass takes at most one queued pair, so pairs are handled in arrival order.
                do
                {
                    // use of mutex to ensure the accesses from the swiper or other threads
                    if (additionnalDevicesSynchro.WaitOne())
                    {
                        if(lDevicesUpdate.Count > 0)
                        {
                            try
                            {
                                sw.Stop();
                                // The front pair is removed before it is processed, so a pair that
                                // throws is dropped and not retried.
                                BleDevice device = lDevicesUpdate[0].Item1;
                                int iKeyTag = lDevicesUpdate[0].Item2;
                                lDevicesUpdate.RemoveAt(0);
                                // A pair whose tag was already recorded in this run is not
                                // evaluated again; the next branch applies only when the automatic
                                // tester is active.
                                if (m_lTagsId.Contains(iKeyTag))
                                {
                                    Tuple<bool, bool> tupleValid = checkSensorDataValidity(iKeyTag, device);
                                    // An unused frame leaves the tag pending, so a later
                                    // advertisement from the same device can still record it.
                                    if (tupleValid.Item1)
                                    {
                                        // The AND keeps an earlier invalid result: once a tag is
                                        // invalid, later frames cannot make it valid again.
                                        m_dicDataValid[iKeyTag] &= tupleValid.Item2;
                                        m_dicRecords[iKeyTag] = true;
                                        m_dicLastValues[iKeyTag] = device;
                                        if (m_dicRecords[iKeyTag])
                                        {
                                            // The tag leaves the pending list, so the callbacks
                                            // stop queueing it and later pairs for it skip this
                                            // branch.
                                            m_lTagsId.Remove(iKeyTag);
                                            m_lTagsDone.Add(iKeyTag);
                                            if (m_dicDataValid[iKeyTag])
                                            {
                                                if (!TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode)
                                                && !TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser))
                                                {
                                                    // A tag already set unvalid by another step is not
                                                    // turned valid here; it is turned valid only when
                                                    // this step owns it.
                                                    if (!TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState.Equals(EnuProdResultState.ProcessedUnvalid)
                                                            || TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.CurrentSmi == StrKey)
                                                    {
                                                        if (TagProductionController.getInstance().getTagFromKey(iKeyTag).mutTag.WaitOne())
                                                        {
                                                            // The OK list ensures the transformation count goes
                                                            // up once per tag while the step stays active;
                                                            // StartProcess's parallel selection compares that
                                                            // count with the container's INumTagTransfo.
                                                            if (m_lstrLastTagsOk != null && !m_lstrLastTagsOk.Contains(iKeyTag))
                                                            {
                                                                m_lstrLastTagsOk.Add(iKeyTag);
                                                                TagProductionController.getInstance().getTagFromKey(iKeyTag).transformation += 1;
                                                            }
                                                            TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState = EnuProdResultState.ProcessedValid;
                                                            TagProductionController.getInstance().getTagFromKey(iKeyTag).mutTag.ReleaseMutex();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (ProductionController.getInstance().getAutomaticTester())
                                {
                                    // all the step are maybe not responded in this parallel worker
                                    // here the worker con be finished if all the active step answered.
                                    for (int i = m_lTagsId.Count - 1; i >= 0; i--)
                                    {
                                        // The loop runs backwards because entries are removed from
                                        // m_lTagsId inside it; every remaining tag is recorded
                                        // with the current device.
                                        m_dicRecords[m_lTagsId[i]] = true;
                                        m_dicLastValues[m_lTagsId[i]] = device;
                                        if (m_dicRecords[m_lTagsId[i]])
                                        {
                                            m_lTagsDone.Add(m_lTagsId[i]);
                                            if ((!m_dicDataValid[iKeyTag])
                                                || ((!TagProductionController.getInstance().getTagFromKey(m_lTagsId[i]).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode)
                                                   && !TagProductionController.getInstance().getTagFromKey(m_lTagsId[i]).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser)
                                                   && (!TagProductionController.getInstance().getTagFromKey(m_lTagsId[i]).prodResult.ResultState.Equals(EnuProdResultState.ProcessedUnvalid)
                                                        || TagProductionController.getInstance().getTagFromKey(m_lTagsId[i]).prodResult.CurrentSmi == StrKey))))
                                            {
                                                if (TagProductionController.getInstance().getTagFromKey(m_lTagsId[i]).mutTag.WaitOne())
                                                {
                                                    if (m_lstrLastTagsOk != null && !m_lstrLastTagsOk.Contains(m_lTagsId[i]))
                                                    {
                                                        m_lstrLastTagsOk.Add(m_lTagsId[i]);
                                                        TagProductionController.getInstance().getTagFromKey(m_lTagsId[i]).transformation += 1;
                                                    }
                                                    TagProductionController.getInstance().getTagFromKey(m_lTagsId[i]).prodResult.ResultState = EnuProdResultState.ProcessedValid;
                                                    TagProductionController.getInstance().getTagFromKey(m_lTagsId[i]).mutTag.ReleaseMutex();
                                                }
                                            }
                                            // Removing by value drops the entry at index i, since
                                            // the Contains check in StartProcess keeps each key in
                                            // the list only once.
                                            m_lTagsId.Remove(m_lTagsId[i]);
                                        }
                                    }
                                }
                                // log part
                                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.get(device));

                                // Example: with 3 of 4 tags recorded, the status is "3 / 4" and
                                // the progress is 3 * 100 / 4 = 75 by integer division.
                                string strStatus = string.Format("{0} / {1}", m_dicRecords.Where(x => x.Value).Count().ToString(), m_dicRecords.Count.ToString());
                                int iProgress = m_dicRecords.Where(x => x.Value).Count() * 100 / m_dicRecords.Count;
                                List<int> lRecordKeys = new List<int>();
                                List<BleDevice> lLastValues = new List<BleDevice>();
                                List<bool> lFound = new List<bool>();
                                List<bool> lIsValid = new List<bool>();
                                // The four lists are built in the same key order, so index i of
                                // each list refers to the same tag for the progress listener.
                                foreach (KeyValuePair<int, BleDevice> pair in m_dicLastValues)
                                {
                                    lRecordKeys.Add(pair.Key);
                                    lLastValues.Add(pair.Value);
                                    if (m_dicRecords.ContainsKey(pair.Key))
                                    {
                                        lFound.Add(m_dicRecords[pair.Key]);
                                    }
                                    else
                                    {
                                        lFound.Add(false);
                                    }
                                    if (m_dicDataValid.ContainsKey(pair.Key))
                                    {
                                        lIsValid.Add(m_dicDataValid[pair.Key]);
                                    }
                                    else
                                    {
                                        lIsValid.Add(false);
                                    }
                                }
                                // The report is raised on the worker thread; the BackgroundWorker
                                // forwards it to m_worker_ProgressChanged.
                                m_worker.ReportProgress(iProgress, new Tuple<List<int>, List<BleDevice>, List<bool>, List<bool>, string>(lRecordKeys, lLastValues, lFound, lIsValid, strStatus));
                            }
                            catch
                            {

                            }
                        }
                        additionnalDevicesSynchro.ReleaseMutex();
                    }

                    // Checked once per pass, outside the mutex, so a cancel request ends the loop
                    // after at most one more queued pair.
                    if (m_worker.CancellationPending)
                    {
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Process detect a cancellation, leaving the processing thread", LogEventType.Warning));
                        e.Cancel = true;
                        bSucceeded = false;
                        break;
                    }
                } while (m_dicRecords.ContainsValue(false));

                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(this.GetType()));
            }
            catch (Exception ex)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Custom frame failed {0}", ex.Message), LogEventType.Error));
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(this.GetType()));
                bSucceeded = false;
            }
            // The completion handler ignores this result when the run was cancelled.
            e.Result = bSucceeded;
        }

        /// <summary>
        /// Runs on a timer thread after I_PARALLEL_TIMEOUT in parallel mode. It marks the condition
        /// met and cancels the worker, whose completion handler then settles the tags and reports
        /// failure.
        /// </summary>
        private void onCompletedTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_bConditionMet = true;
            m_parallelTimer.Enabled = false;
            // cancel only signals the worker, so the tags are settled later by
            // m_worker_RunWorkerCompleted and not here.
            cancel();
        }
    }
}
