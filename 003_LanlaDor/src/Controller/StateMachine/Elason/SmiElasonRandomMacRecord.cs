/*
 * Runs one production step that waits for a Bluetooth advertisement from the single tag of its
 * parent batch, checks the advertised sensor values against configured ranges and marks that tag
 * valid. StartProcess resolves the tag key and the accepted custom-frame lengths, empties the
 * frame queue, subscribes to either a BluetoothMicroservice or a BluetoothAdvertisingFlow, then
 * starts the background worker. Listener callbacks filter, decode and identity-check each frame
 * and append it to lDevicesUpdate under additionnalDevicesSynchro, while DoWork takes frames from
 * the front of that list until one passes the range checks. RunWorkerCompleted unsubscribes,
 * settles the tag's result according to the parallel mode, then either restarts the step or
 * reports completion with the last accepted frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using DmCommonClassLibrary.Model.Bluetooth;
using JalnotorCommunicationLibrary.Microservices.Communication;
using LanlaDor.Controller.Communication.Actionners;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model.Production;
using LanlaDor.Views.Production.StatesConfiguration;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.CustomFrames.Wrapper;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability.ParseCustomFrame;
using static LanlaDor.Controller.StateMachineUpdate.ProdResult.EnuProdResultState;

namespace LanlaDor.Controller.StateMachine.Elason
{
    /// <summary>
    /// Step that turns a decoded advertisement into a valid or rejected result on the tag, with all
    /// tag state changes made while holding that tag's mutTag.
    /// </summary>
    public class SmiElasonRandomMacRecord : StateMachineItem
    {
        // Parameters
        private const int I_MAX_ADVERTISING_EXPECTED = 5;
        private const string TAG_NO_NAME = "No Named Device";
        private const int I_PARALLEL_TIMEOUT = 30000;
        // results
        private BleSensorExpectation m_mainExpectation = new BleSensorExpectation();
        private int m_iMaxrecordsExpected = I_MAX_ADVERTISING_EXPECTED;
        /// <summary>
        /// Stays -1 until StartProcess finds a Batch parent container holding exactly one tag key;
        /// otherwise it keeps whatever value an earlier run gave it.
        /// </summary>
        private int m_iTagKey = -1;
        /// <summary>
        /// Set when RunWorkerCompleted has taken the tag's mutex, so that the mutex is released
        /// exactly once at the end of that method.
        /// </summary>
        private bool m_bReleaseTag = false;
        /// <summary>
        /// Frames that passed the length, prefix and identification filters, appended by listener
        /// threads and consumed oldest-first by DoWork; every access goes through
        /// additionnalDevicesSynchro.
        /// </summary>
        List<JalnotorBaseData> lDevicesUpdate = new List<JalnotorBaseData>();
        /// <summary>
        /// Last frame whose sensor values were in range; it is what onCompleted receives, and an
        /// empty object is passed when no frame qualified.
        /// </summary>
        JalnotorBaseData lastData = new JalnotorBaseData();
        /// <summary>
        /// Pairs of payload length and payload prefix taken from the tag's custom frame; when the
        /// list is empty, Any is false and no advertisement is ever queued.
        /// </summary>
        List<Tuple<int, string>> lLength = new List<Tuple<int, string>>();
        /// <summary>
        /// Set only when a microservice is registered under the map item's object name; when it is
        /// non-null, unsubscribeConnection just detaches the handler.
        /// </summary>
        BluetoothMicroservice m_bleMs = null;
        BluetoothAdvertisingFlow m_bleFlow = new BluetoothAdvertisingFlow();
        /// <summary>
        /// Guards lDevicesUpdate between the listener threads and the worker thread; a Mutex must
        /// be released by the thread that acquired it, so each WaitOne here is paired with
        /// ReleaseMutex in the same method.
        /// </summary>
        Mutex additionnalDevicesSynchro = new Mutex();


        public BleSensorExpectation MainExpectation
        {
            get { return m_mainExpectation; }
            // Also repoints m_oCurrentStateObject so the base class and this step keep referring
            // to the same expectation object.
            set
            {
                m_mainExpectation = value;
                m_oCurrentStateObject = value;
            }
        }

        // Constructor
        public SmiElasonRandomMacRecord()
        {
            initializeComponents();
        }

        /// <summary>
        /// Copy constructor: the map item and transition configuration are cloned, but the
        /// expectation object is shared by reference with the source step.
        /// </summary>
        public SmiElasonRandomMacRecord(SmiElasonRandomMacRecord smi)
        {
            this.initializeComponents();
            m_oMapItem = ToolsMapping.clone(smi.OMapItem);
            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
            m_mainExpectation = smi.MainExpectation;
            this.OCurrentStateObject = m_mainExpectation;
            // A null expectation or a maximum of zero or less leaves the default limit of 5
            // advertisements.
            if ((smi.MainExpectation != null) && (smi.MainExpectation.UiMaxAdvertisingExpected > 0))
            {
                m_iMaxrecordsExpected = smi.MainExpectation.UiMaxAdvertisingExpected;
            }
        }

        /// <summary>
        /// Sets the step type, the tag-transformation action and the 10 s sleep that DoWork applies
        /// in Parallel mode before it starts polling.
        /// </summary>
        private void initializeComponents()
        {
            this.updateType(EnuStateMachineStepsAvailable.ElasonRandomMacRecord);
            m_oCurrentStateObject = m_mainExpectation;
            m_eStepAction = StateMachineUpdate.EnuTagTransformation.TagTransformation;

            I_PARALLEL_SLEEP_TILE = 10000; // 10s - Time to let the 2 processes catch the initial tags

        }

        // members
        public override void setConfig(object obj)
        {
            if (obj is UcSmcProdStateRecordBleSensorConfiguration)
            {
                object o = (obj as UcSmcProdStateRecordBleSensorConfiguration).getValues();
                if (o is BleSensorExpectation)
                {
                    m_mainExpectation = o as BleSensorExpectation;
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
                // This represent The animator encapsulating the navigator config (old and common style), there is a selection behind to know what's in it's child
                if (obj is UcSmcProdNextStepsAssociation)
                {
                    // The association is searched for a child control of the sensor configuration
                    // type; without one, only the base configuration is applied.
                    object o = (obj as UcSmcProdNextStepsAssociation).getComponent(typeof(UcSmcProdStateRecordBleSensorConfiguration));
                    if ((o != null) && (o is UcSmcProdStateRecordBleSensorConfiguration))
                    {
                        object values = (o as UcSmcProdStateRecordBleSensorConfiguration).getValues();
                        if (values is BleSensorExpectation)
                        {
                            m_mainExpectation = values as BleSensorExpectation;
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
        /// m_bConditionMet is cleared when DoWork starts and set to true by RunWorkerCompleted
        /// whatever the outcome, so it reports that the run finished, not that the tag passed.
        /// </summary>
        public override bool isConditionSucceed()
        {
            return m_bConditionMet;
        }

        /// <summary>
        /// Prepares and starts one run; it returns I_ERROR_OK once the worker is started, a
        /// busy-cancel code while a previous run is still winding down, or I_ERROR_KO if
        /// preparation throws.
        /// </summary>
        public override int StartProcess()
        {
            // If a previous run is still busy, the worker is cancelled, before anything it uses is
            // replaced, and RunWorkerCompleted starts the step again through m_bRestartProcess.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // Only a non-Parallel step creates the shared StepStatistics, so a Parallel step does
            // not replace the main step's timing; the key check in RunWorkerCompleted depends on
            // this.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }

            if ((m_mainExpectation != null) && (m_mainExpectation.UiMaxAdvertisingExpected > 0))
            {
                m_iMaxrecordsExpected = m_mainExpectation.UiMaxAdvertisingExpected;
            }

            // Keep the tag that are already flashed with success in parallel mode
            if (false == m_eStateRunning.Equals(EnuStateRunning.state_active) && false == m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                m_lstrLastTagsOk.Clear();
            }

            m_bleFlow = new BluetoothAdvertisingFlow();
            m_bleFlow.evReportProgress += M_bleFlow_evReportProgress;

            m_eStateRunning = EnuStateRunning.state_running;
            // Handlers are detached before being attached so that repeated StartProcess calls on
            // the same worker never subscribe them twice.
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
                // The tag key is taken only from a Batch container with exactly one key; with zero
                // or several keys, m_iTagKey is left unchanged.
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent)
                 && (ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
                 && (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch)
                 && 1 == (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count)
                {
                    m_iTagKey = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];

                    TagElasonBase tag = TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase;

                    // Length and prefix pairs are rebuilt only for tags whose ble_frame_type
                    // parses as 1 and that carry a custom frame; other tags keep the current
                    // lLength.
                    if ((null != tag.custom_frame?.value) && (null != tag.properties?.ble_frame_type?.value) &&
                    int.TryParse(tag.properties.ble_frame_type.value.ToString(), out int ble_frame_type) && 1 == ble_frame_type)
                    {

                        List<PayloadFrameCustomItem> outputPayload = OutputPayloadWrapper.wrap(FramecustomWrapper.unwrap(tag.custom_frame.value.ToString()));
                        lLength = CustomFrameParser.GetCustomFrameLength(outputPayload);
                    }
                }
                onStartedProgress(null);
                // Frames queued by an earlier run are dropped before subscribing, so only
                // advertisements received during this run can validate the tag.
                if (additionnalDevicesSynchro.WaitOne())
                {
                    lDevicesUpdate.Clear();
                    additionnalDevicesSynchro.ReleaseMutex();
                }
                subscribeConnection();

                // From here the result arrives asynchronously through the worker events; the
                // return value only says that the run was launched.
                m_worker.RunWorkerAsync();

                return StateMachineErrors.I_ERROR_OK;
            }
            catch
            {
                // Any exception during preparation leaves the worker unstarted and reports the
                // step as active with error.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }

        }

        /// <summary>
        /// Only requests cancellation; DoWork notices it on its next loop pass and
        /// RunWorkerCompleted still runs, so the return value is always I_ERROR_OK.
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
        /// Compares seven identity fields, and a field counts only when both the frame and the tag
        /// have a non-empty value for it. Any mismatch fails, and at least one match is required.
        /// For example, a frame with local name "A" and a uuid, matched against a tag named "A"
        /// with no uuid, returns true; if the frame and the tag share no filled field, it returns
        /// false. Local names are compared case-sensitively, the other fields ignoring case.
        /// </summary>
        private bool CheckIdentification(JalnotorIdenficationObject data, TagElasonBase tag)
        {
            bool ok = true;
            bool tagUsesOne = false;
            if (false == string.IsNullOrEmpty(data.localname))
            {
                if (false == string.IsNullOrEmpty(tag.properties?.name?.value?.ToString()))
                {
                    if (data.localname == tag.properties.name.value.ToString())
                    {
                        tagUsesOne = true;
                    }
                    else
                    {
                        ok = false;
                    }
                }
            }
            if (false == string.IsNullOrEmpty(data.uuid))
            {
                if (false == string.IsNullOrEmpty(tag.properties?.ibeacon_uuid?.value?.ToString()))
                {
                    if (data.uuid.ToLower() == tag.properties.ibeacon_uuid.value.ToString().ToLower())
                    {
                        tagUsesOne = true;
                    }
                    else
                    {
                        ok = false;
                    }
                }
            }
            if (false == string.IsNullOrEmpty(data.major))
            {
                if (false == string.IsNullOrEmpty(tag.properties?.ibeacon_major?.value?.ToString()))
                {
                    if (data.major.ToLower() == tag.properties.ibeacon_major.value.ToString().ToLower())
                    {
                        tagUsesOne = true;
                    }
                    else
                    {
                        ok = false;
                    }
                }
            }
            if (false == string.IsNullOrEmpty(data.minor))
            {
                if (false == string.IsNullOrEmpty(tag.properties?.ibeacon_minor?.value?.ToString()))
                {
                    if (data.minor.ToLower() == tag.properties.ibeacon_minor.value.ToString().ToLower())
                    {
                        tagUsesOne = true;
                    }
                    else
                    {
                        ok = false;
                    }
                }
            }
            if (false == string.IsNullOrEmpty(data.nid))
            {
                if (false == string.IsNullOrEmpty(tag.properties?.eddystone_nid?.value?.ToString()))
                {
                    if (data.nid.ToLower() == tag.properties.eddystone_nid.value.ToString().ToLower())
                    {
                        tagUsesOne = true;
                    }
                    else
                    {
                        ok = false;
                    }
                }
            }
            if (false == string.IsNullOrEmpty(data.bid))
            {
                if (false == string.IsNullOrEmpty(tag.properties?.eddystone_bid?.value?.ToString()))
                {
                    if (data.bid.ToLower() == tag.properties.eddystone_bid.value.ToString().ToLower())
                    {
                        tagUsesOne = true;
                    }
                    else
                    {
                        ok = false;
                    }
                }
            }

            if (false == string.IsNullOrEmpty(data.manufacturerId))
            {
                if (false == string.IsNullOrEmpty(tag.properties?.manufacturer_data_number?.value?.ToString()))
                {
                    if (data.manufacturerId.ToLower() == tag.properties.manufacturer_data_number.value.ToString().ToLower())
                    {
                        tagUsesOne = true;
                    }
                    else
                    {
                        ok = false;
                    }
                }
            }

            return (tagUsesOne && ok);
        }

        /// <summary>
        /// Returns true for a null object, a missing sensor block or missing measures, so only
        /// values that are present are checked. Bounds are exclusive: with DTempMin 20 and DTempMax
        /// 30, a temperature of 30 fails. Angular values are checked only when there are at least
        /// three of them, read as X, Y and Z in that order.
        /// </summary>
        private bool CheckSensorDataValidity(JalnotorBaseData elaObject)
        {
            bool bOk = true;
            if (elaObject != null)
            {
                if (null != elaObject.sensor)
                {
                    if (null != elaObject.sensor.temperature)
                    {
                        bOk &= (m_mainExpectation.DTempMin < elaObject.sensor.temperature.value && m_mainExpectation.DTempMax > elaObject.sensor.temperature.value);
                    }
                    if (null != elaObject.sensor.humidity)
                    {
                        bOk &= (m_mainExpectation.DRhumidityMin < elaObject.sensor.humidity.value && m_mainExpectation.DRhumidityMax > elaObject.sensor.humidity.value);
                    }
                    if (null != elaObject.sensor.analoginput)
                    {
                        bOk &= (m_mainExpectation.DAnaMin < elaObject.sensor.analoginput.value && m_mainExpectation.DAnaMax > elaObject.sensor.analoginput.value);
                    }
                    if (null != elaObject.sensor.angular && 3 <= elaObject.sensor.angular.Count())
                    {
                        if (null != elaObject.sensor.angular[0])
                        {
                            bOk &= (m_mainExpectation.DXMin < elaObject.sensor.angular[0].value && m_mainExpectation.DXMax > elaObject.sensor.angular[0].value);
                        }
                        if (null != elaObject.sensor.angular[1])
                        {
                            bOk &= (m_mainExpectation.DYMin < elaObject.sensor.angular[1].value && m_mainExpectation.DYMax > elaObject.sensor.angular[1].value);
                        }
                        if (null != elaObject.sensor.angular[2])
                        {
                            bOk &= (m_mainExpectation.DZMin < elaObject.sensor.angular[2].value && m_mainExpectation.DZMax > elaObject.sensor.angular[2].value);
                        }
                    }
                }
            }

            return bOk;
        }

        /// <summary>
        /// Looks up the map item's object name in the communication controller; a Bluetooth
        /// microservice is preferred, otherwise a fresh advertising flow subscribes under that
        /// name.
        /// </summary>
        public void subscribeConnection()
        {
            bool msUsed = false;
            string strFlasherName = m_oMapItem.StrObjectName;

            MsCommunication item = JalnotorCommunicationLibrary.Microservices.Communication.MsCommunicationController.getinstance().get(strFlasherName);
            if (item is BluetoothMicroservice)
            {
                m_bleMs = item as BluetoothMicroservice;
                msUsed = true;

                // The handler is attached only if listening starts; on failure nothing is
                // subscribed, so no frames are queued for this run until it is cancelled.
                if (m_bleMs.startListeningAsync())
                {
                    m_bleMs.evReportProgress += M_ble_evReportProgress;
                }
                else
                {
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Failure during microservice start listening : {0}", this.GetType()), LogEventType.Warning));
                }
            }

            if (false == msUsed)
            {
                m_bleFlow = new BluetoothAdvertisingFlow();
                m_bleFlow.evReportProgress += M_bleFlow_evReportProgress;
                m_bleFlow.subscribeConnection(strFlasherName);
            }
        }

        /// <summary>
        /// For the microservice only the handler is detached and listening continues; the flow is
        /// unsubscribed and dropped, so StartProcess must create a new one for the next run.
        /// </summary>
        public void unsubscribeConnection()
        {
            if (m_bleMs != null)
            {
                m_bleMs.evReportProgress -= M_ble_evReportProgress;
            }
            else if (m_bleFlow != null)
            {
                m_bleFlow.unsubscribeConnection();
                m_bleFlow.evReportProgress -= M_bleFlow_evReportProgress;
                m_bleFlow = null;
            }
        }

        /// <summary>
        /// Microservice batches are fed one device at a time through the same filter used for the
        /// advertising flow.
        /// </summary>
        private void M_ble_evReportProgress(object sender, List<BleDevice> ldevices)
        {
            foreach (BleDevice device in ldevices)
            {
                M_bleFlow_evReportProgress(this, device);
            }
        }

        /// <summary>
        /// Runs on the listener's thread and holds the list mutex for the whole parse, so DoWork
        /// never sees a half-added frame. Nothing is queued while the automatic tester is active. A
        /// payload is kept only if its length equals one pair's length and it starts with that
        /// pair's prefix, ignoring case: with the pair (20, "ab"), a 20-character payload starting
        /// "AB" passes.
        /// </summary>
        private void M_bleFlow_evReportProgress(object sender, BleDevice device)
        {
            if (additionnalDevicesSynchro.WaitOne())
            {
                if (false == ProductionController.getInstance().getAutomaticTester())
                {
                    try
                    {
                        JalnotorBaseData tagInfo = new JalnotorBaseData();
                        tagInfo.fromJson(device.jalnotor_base_object_json);
                        if(lLength.Any(x => x.Item1.Equals(tagInfo.payload.Length) && tagInfo.payload.ToLower().StartsWith(x.Item2.ToLower())))
                        {
                            JalnotorBaseData deviceData = null;
                            TagElasonBase tagElason = TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagElasonBase;
                            if ((null != tagElason.custom_frame?.value) && (null != tagElason.properties?.ble_frame_type?.value) &&
                                    int.TryParse(tagElason.properties.ble_frame_type.value.ToString(), out int ble_frame_type) && 1 == ble_frame_type)
                            {
                                // Decoding happens only for tags of frame type 1 with a custom
                                // frame; otherwise deviceData stays null and the frame is not
                                // queued.
                                deviceData = InteroperableDeviceFactory.getInstance().get(JalnotorTagTechno.Ble, tagInfo.payload, tagElason.custom_frame.value.ToString());
                            }
                            if ((deviceData != null) && (deviceData.identification != null) && CheckIdentification(deviceData.identification, tagElason))
                            {
                                lDevicesUpdate.Add(deviceData);
                            }
                        }
                    }
                    catch { }
                }

                // Released outside the try, so a frame that throws while being parsed is discarded
                // without leaving the mutex held.
                additionnalDevicesSynchro.ReleaseMutex();
            }
        }

        private void M_worker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs? e)
        {
            // Unsubscribing first stops further frames from being queued once the run is over.
            unsubscribeConnection();
            m_eStateRunning = EnuStateRunning.state_activeWithError;
            m_bReleaseTag = false;
            bool b_success = false;
            if (null != e)
            {
                // Reading Result on a cancelled run throws, so Cancelled is tested first; a
                // cancelled or result-less run counts as unsuccessful.
                if (!e.Cancelled && e.Result != null)
                { b_success = (bool)e.Result; }
            }

            m_eStateRunning = EnuStateRunning.state_active;

            // Whether or not the parent container's condition succeeded, a Parallel step marks the
            // tag RejectedByCode when another step now owns it and it is not ProcessedValid.
            if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
            {
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent)
                    && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer
                    && ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed()))
                {
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;

                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        m_bReleaseTag = true;

                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = RejectedByCode;
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                    }
                }
                else
                {
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;

                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        m_bReleaseTag = true;

                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = RejectedByCode;
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                    }
                }
            }
            else if (EnuParallelStateMachine.Main == m_eParallelStateMachine || EnuParallelStateMachine.Both == m_eParallelStateMachine)
            {
                if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                    m_bReleaseTag = true;

                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProcessedUnvalid;
                }
                else if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != ProcessedValid)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;

                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProcessedUnvalid;
                }
            }

            // Releases the tag mutex taken in one of the branches above, keeping acquire and
            // release on the same thread.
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
            // reporting completion, so onCompleted fires only for the final run.
            if (m_bRestartProcess)
            {
                StartProcess();
                m_bRestartProcess = false;
            }
            else
            {
                onCompleted(b_success, lastData);
            }

            // Only the step that created the shared statistics records the elapsed time, so a
            // Parallel step leaves another step's timing untouched.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        /// <summary>
        /// Relays worker progress, whose user state is the (frame, tag key, condition met) tuple
        /// built in DoWork, to the step's listeners.
        /// </summary>
        private void M_worker_ProgressChanged(object? sender, ProgressChangedEventArgs e)
        {
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// Claims the tag by setting it Pending and recording this step as its current owner, then
        /// polls the queue, taking at most one frame per pass. A frame within range that finds the
        /// tag still eligible makes it ProcessedValid and ends the loop. Out-of-range frames are
        /// reported at 50 % and polling goes on until a frame qualifies, cancellation is requested
        /// or an exception occurs.
        /// </summary>
        private void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Stopwatch t1 = new Stopwatch();
            t1.Start();
            m_bConditionMet = false;
            bool doWorks = true;
            bool bConditionMet = false;
            try
            {
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(this.GetType()));

                // If an other state set the flag state to pending
                if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                {
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = Pending;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                }

                if (m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
                {
                    // Let some time to let the main tags go, this will unsure parellelism works, short time account for mutex acquisition
                    Thread.Sleep(this.I_PARALLEL_SLEEP_TILE);
                }

                do
                {
                    // Initialize data with this part of code
                    if (additionnalDevicesSynchro.WaitOne())
                    {
                        if (lDevicesUpdate.Count > 0)
                        {
                            try
                            {
                                t1.Stop();
                                JalnotorBaseData tagInfo = lDevicesUpdate[0];
                                lDevicesUpdate.RemoveAt(0);
                                // A failing frame is still logged and reported, at 50 %, but
                                // leaves the tag untouched.
                                bool bMtaOk = CheckSensorDataValidity(tagInfo);

                                if (bMtaOk)
                                {
                                    lastData = tagInfo;
                                    {
                                        // The tag stays eligible unless it was rejected by code or
                                        // by the user, or set ProcessedUnvalid by a step other
                                        // than this one.
                                        if (false == TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(RejectedByCode)
                                            && false == TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(RejectedByUser)
                                            && (false == TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProcessedUnvalid)
                                                || TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey))
                                        {
                                            // Wait a bit more that it ask to check if the tag is working fine on the last advertising
                                            if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                                            {
                                                // The transformation counter goes up only the first
                                                // time a tag is counted OK, so a tag validated again
                                                // in a later run is not counted twice.
                                                if (m_lstrLastTagsOk != null && !m_lstrLastTagsOk.Contains(m_iTagKey))
                                                {
                                                    m_lstrLastTagsOk.Add(m_iTagKey);
                                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation++;
                                                }

                                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProcessedValid;

                                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();

                                                bConditionMet = true;
                                            }
                                        }
                                    }
                                }
                                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.get(tagInfo));
                                int progress = bMtaOk ? 100 : 50;
                                // Progress is 100 for an in-range frame and 50 otherwise; the
                                // tuple tells listeners which tag was checked and whether the loop
                                // is about to end.
                                m_worker.ReportProgress(progress, new Tuple<JalnotorBaseData, int, bool>(tagInfo, m_iTagKey, bConditionMet));
                            }
                            catch { }
                        }
                        additionnalDevicesSynchro.ReleaseMutex();
                    }

                    // Checked after the list mutex is released, so cancelling never leaves it
                    // held; setting e.Cancel makes the completion handler see a cancelled run.
                    if (m_worker.CancellationPending)
                    {
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Process detect a cancellation, leaving the processing thread", LogEventType.Warning));
                        e.Cancel = true;
                        doWorks = false;
                        break;
                    }

                } while (false == bConditionMet);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(this.GetType()));
            }
            catch (Exception exc)
            {
                // An exception ends the loop and gives a false result while the tag stays Pending;
                // RunWorkerCompleted then settles it.
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Random mac failed {0}", exc.Message), LogEventType.Error));

                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(this.GetType()));

                doWorks = false;
            }
            // True only when the loop ended on a valid frame; false after a cancellation or an
            // exception.
            e.Result = doWorks;
        }
    }
}
