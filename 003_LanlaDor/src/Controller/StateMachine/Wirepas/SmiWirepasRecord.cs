/*
 * Runs one production step that listens to Wirepas sensor traffic and marks each tag of the parent
 * container's batch valid once its packets pass four checks: a role flag, a minimum location
 * count, a sensor reading inside the WleSensorExpectation ranges, and a movement flag.
 * StartProcess picks the batch tags, seeds a check tuple for each one from its configuration,
 * subscribes to packets and then starts the main BackgroundWorker. Packets arrive in one of two
 * ways: directly from a WirepasMicroservice event, or by polling an MQTT subscription from a
 * second BackgroundWorker. Both paths update the check tuples and append display packets to
 * lDevicesUpdate under one shared mutex. The main worker removes one packet per pass, evaluates it
 * with checkTagSensorData and sets tag result states under each tag's own mutex. On completion,
 * tags that did not end valid are marked unvalid or rejected depending on the parallel mode, and
 * the per-tag results go to onCompleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Sockets;
using System.Windows;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Configuration;
using LanlaDor.Controller.Communication;
using LanlaDor.Controller.Communication.Wirepas;
using LanlaDor.Controller.Production;
using LanlaDor.Model.Production;
using LanlaDor.Views.Production.StatesConfiguration;
using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Model.Mqtt;
using DmCommonClassLibrary.Service;
using SyvoMex.Log;
using SyvoMex.Tools.Network;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using IxsaZa.Model.Wirepas;
using IxsaZa.Model.Wirepas.Payload;
using JalnotorTagClassLibrary.JalnotorTags;
using LanlaDor.Views.Dialog.WizardSheet;
using JalnotorCommunicationLibrary.Microservices.Communication;
using jalnotorMicroservicesGrpc.Constant;

namespace LanlaDor.Controller.StateMachine.Wirepas
{
    /// <summary>
    /// A serializable state machine step. Its runtime collections are all keyed by the integer tag
    /// keys that TagProductionController hands out. The expectation, broker host and port, and
    /// subscription handles live on the instance, so one instance holds one subscription at a time
    /// and reuses it across StartProcess calls.
    /// </summary>
    [Serializable()]
    public class SmiWirepasRecord : StateMachineItem
    {
        /// <summary>
        /// "#" is the MQTT multi-level wildcard, so the topic registered with the proxy matches
        /// every topic on the broker. QoS 0 delivers each message at most once, with no
        /// acknowledgment or redelivery.
        /// </summary>
        private const string TOPIC_WIREPAS_MAIN = "#";
        private const byte B_QOS_WIREPAS_MAIN = 0;
        /// <summary>
        /// Counted in passes of the M_worker_DoWork loop, not in seconds. In parallel mode each
        /// pass sleeps 50 ms and then 1000 ms, so 200 passes end the wait after roughly 210 seconds
        /// plus processing time. Outside parallel mode no pass limit applies.
        /// </summary>
        private const int I_MAX_PARALLEL_TIMEOUT = 200; // seconds
        /// <summary>
        /// Threshold for the location counter, which is Item2 of a check tuple. Tags seeded with 1
        /// meet it from the start. Tags seeded with 0 need one Location update or one
        /// WirepasLocation payload.
        /// </summary>
        private const int I_MAX_CHECK_LOC = 1;
        /// <summary>
        /// Compared with DataPacket.LastUpdatedDataType in the direct event path. A Location update
        /// adds one to the tag's location counter, and a Battery update sets its role flag to true.
        /// </summary>
        private const string STR_KEY_LOCATION = "Location";
        private const string STR_KEY_BATTERY = "Battery";
        /// <summary>
        /// Format names are compared with the TagWle Format property as text, or picked from the
        /// numeric TagElasonBase sensor_format in checkTagSensorData. NA and No Sensor need no
        /// reading, so their format flag starts true. The Digi In and Digi IN spellings run the
        /// same DI pattern as DI, and the Digi Out spellings run the DO pattern.
        /// </summary>
        private const string STR_KEY_FORMAT_ID = "ID";
        private const string STR_KEY_FORMAT_NA = "NA";
        private const string STR_KEY_FORMAT_NoSensor = "No Sensor";
        private const string STR_KEY_FORMAT_T = "T";
        private const string STR_KEY_FORMAT_RHT = "RHT";
        private const string STR_KEY_FORMAT_DI = "DI";
        private const string STR_KEY_FORMAT_DO = "DO";
        private const string STR_KEY_FORMAT_DigiIn = "Digi In";
        private const string STR_KEY_FORMAT_DigiIN = "Digi IN";
        private const string STR_KEY_FORMAT_DigiOut = "Digi Out";
        private const string STR_KEY_FORMAT_DigiOUT = "Digi OUT";
        private const string STR_KEY_FORMAT_AT = "AT";
        private const string STR_KEY_FORMAT_MAG = "MAG";
        private const string STR_KEY_FORMAT_MOV = "MOV";
        private const string STR_KEY_FORMAT_ANG = "ANG";
        private const string STR_KEY_FORMAT_AI = "AI";
        private const string STR_KEY_FORMAT_PIR = "PIR";
        private const string STR_KEY_FORMAT_TOUCH = "Touch";
        private const string STR_KEY_FORMAT_TPROBE = "T Probe";

        /// <summary>
        /// Patterns are matched against WirepasDisplayInformations.StrSensorData. Decimal groups
        /// accept a comma or a dot: "T 21,5 °C" captures "21,5", which becomes "21.5" and is parsed
        /// with the invariant culture, so the result does not depend on the machine locale. Match
        /// finds the pattern anywhere in the text, so a leading number is not required to start the
        /// string.
        /// </summary>
        private const string STR_REG_T = @"T (?<valueT>[+-]?\d*[.,]?\d+) °C";
        /// <summary>
        /// The RHT pattern includes a leading and a trailing space. The sensor text must contain "
        /// Temperature : 22.0 °C / Humidity : 45 % " with those spaces for the match to succeed.
        /// </summary>
        private const string STR_REG_RHT = @" Temperature : (?<valueT>[+-]?\d*[.,]?\d+) °C / Humidity : (?<valueRH>[+-]?\d*[.,]?\d+) % ";
        /// <summary>
        /// The state-and-count patterns capture only the counter, or only the state for AT and
        /// TOUCH. The other number just has to be present and made of digits.
        /// </summary>
        private const string STR_REG_MAG = @"MAG State : \d+ / Count : (?<countMAG>\d+)";
        private const string STR_REG_DI = @"DI State : \d+ / Count : (?<countDI>\d+)";
        private const string STR_REG_DO = @"DO State : \d+ / Count : (?<countDO>\d+)";
        private const string STR_REG_AT = @"AT State : (?<statusAT>\d+) / Count : \d+";
        private const string STR_REG_MOV = @"MOV State : \d+ / Count : (?<countMOV>\d+)";
        /// <summary>
        /// Axis values are signed integers only. A reading such as "X : 1.5 / Y ..." does not
        /// match, because " / Y" must follow the digits directly.
        /// </summary>
        private const string STR_REG_ANG = @"X : (?<valueX>-?\d+) / Y : (?<valueY>-?\d+) / Z : (?<valueZ>-?\d+)";
        private const string STR_REG_AI = @"(?<valueAI>[+-]?\d*[.,]?\d+) V";
        private const string STR_REG_T_PROBE = @"T Probe (?<valueTProbe>[+-]?\d*[.,]?\d+) °C";
        private const string STR_REG_PIR = @"PIR State : \d+ / Count : (?<countPIR>\d+)";
        private const string STR_REG_TOUCH = @"TOUCH State : (?<statusTOUCH>\d+) / Count : \d+";

        /// <summary>
        /// Handle returned by WirepasService.asyncSubscribe in broker mode. It is passed back to
        /// getLastResultAync on every poll and to asyncUnsubscribe when the subscription ends.
        /// </summary>
        private uint m_uiWleConnectId;
        /// <summary>
        /// Polling worker, used only in broker mode. subscribeConnection replaces it each time it
        /// takes that path, and its own completion handler sets it to null, so
        /// unsubscribeConnection checks for null before cancelling it.
        /// </summary>
        private BackgroundWorker workerAsyncWleUpdate = new BackgroundWorker();
        /// <summary>
        /// First-in, first-out queue of packets waiting for M_worker_DoWork. Producers append at
        /// the end and the worker removes index 0. It is cleared on every StartProcess, so packets
        /// received before a start are not evaluated.
        /// </summary>
        private List<WirepasDisplayInformations> lDevicesUpdate = new List<WirepasDisplayInformations>();

        // refs to be stored
        private List<int> m_lTagsId = new List<int>();
        /// <summary>
        /// Lock shared by the direct event handler, the polling worker and its progress handler,
        /// and the main worker's queue pass. Besides the queue, it covers the check-tuple updates
        /// made by the receive paths. A Mutex belongs to the thread that acquired it, so each
        /// handler releases it on the thread where it took it.
        /// </summary>
        private Mutex additionnalDevicesSynchro = new Mutex();
        /// <summary>
        /// Tags that reached all four checks in any run. Nothing in this class clears it. In
        /// parallel mode StartProcess skips any tag listed here, so a finished tag is not picked
        /// again.
        /// </summary>
        private List<int> m_lTagsDone = new List<int>();
        /// <summary>
        /// Key passed to DeviceController.getExternalCommunication. initializeComponents builds it
        /// from the two enum names, giving "MQTT_HOST:WIREPAS_GATEWAY".
        /// </summary>
        private string m_strCommunicationName = string.Empty;
        /// <summary>
        /// Pass or fail for each picked tag, false when the tag is added. Its keys drive the
        /// Pending marking at worker start, the progress snapshot and the completion result list. A
        /// key stays here after its tag leaves m_lTagsId.
        /// </summary>
        private Dictionary<int, bool> m_dicTagValid = new Dictionary<int, bool>();
        /// <summary>
        /// Latest packet for each tag, null until one arrives. It supplies the sensor text in
        /// progress reports and is cleared on every start, in parallel mode as well.
        /// </summary>
        private Dictionary<int, WirepasDisplayInformations> m_dicTagValue = new Dictionary<int, WirepasDisplayInformations>();
        /// <summary>
        /// Ranges and thresholds read by checkTagSensorData. setConfig replaces it from the sensor
        /// configuration control.
        /// </summary>
        private WleSensorExpectation m_expectation = new WleSensorExpectation();
        /// <summary>
        /// Topic and host are filled by findTargetBroker. The field defaults stay in place when the
        /// Wirepas service is not registered, and addTopic and removeTopic send whatever these
        /// fields hold.
        /// </summary>
        private MqttTopic m_currentTopic = new MqttTopic();
        private MqttHostConfiguration m_targetHost = new MqttHostConfiguration();

        // refs no stored
        public WleSensorExpectation Expectation
        {
            get { return m_expectation; }
            set { m_expectation = value; }
        }
        /// <summary>
        /// Endpoint for the direct microservice data flow. The defaults come from
        /// JalnotorGrpcConstants and setMicroserviceBroker replaces them. The hostname must pass
        /// NetworkRules.checkIpAddress and the port must be non-zero, otherwise direct mode is not
        /// started.
        /// </summary>
        private int m_iPort = JalnotorGrpcConstants.PORT_WIREPAS_REMOTE_API;
        private string m_strHostname = JalnotorGrpcConstants.DEFAULT_LOCALHOST;
        /// <summary>
        /// True while a receive path is attached. StartProcess calls subscribeConnection only while
        /// this is false.
        /// </summary>
        private bool m_bIsSubscription = false;
        /// <summary>
        /// Set when the mapped communication object is a WirepasMicroservice. The code never sets
        /// it back to null, so once it is set, unsubscribeConnection takes the direct-mode path.
        /// </summary>
        private WirepasMicroservice m_msWle; // needs for working in direct mode
        /// <summary>
        /// Records which address form the most recently queued packet matched: true for the hex
        /// form, false for the plain address. There is one flag for the whole queue. The receive
        /// paths write it, and M_worker_DoWork reads it to choose the lookup for the packet it
        /// removes.
        /// </summary>
        private bool bIsHexa = true;
        /// <summary>
        /// Check tuple for each tag: Item1 is the role flag, Item2 the location count, Item3 the
        /// format flag, Item4 the movement flag. StartProcess seeds it, the receive paths raise
        /// Item1 and Item2, checkTagSensorData raises Item4, and M_worker_DoWork raises Item3.
        /// Tuples are immutable, so every update replaces the dictionary entry.
        /// </summary>
        private Dictionary<int, Tuple<bool, int, bool, bool>> m_dicCheckTag = new Dictionary<int, Tuple<bool, int, bool, bool>>();

        /// <summary>
        /// Builds a step with default expectation, topic, host and endpoint. initializeComponents
        /// sets the step type, the transformation action and the communication key.
        /// </summary>
        public SmiWirepasRecord()
        {
            initializeComponents();
        }

        /// <summary>
        /// Copies only the transition configuration, as a new instance, and the GUI adapter file.
        /// The expectation, tag lists and broker endpoint start at their defaults in the copy.
        /// </summary>
        public SmiWirepasRecord(SmiWirepasRecord smi)
        {
            initializeComponents();

            if (null != smi.TransitionConfiguration)
            {
                m_transitionConfig = new LanlaDor.Views.Production.StatesConfiguration.TransitionConfiguration(smi.TransitionConfiguration);
            }
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }

        /// <summary>
        /// Both constructors call this, so every instance reports the WirepasRecord step type and
        /// the TagTransformation action, and uses the same communication key.
        /// </summary>
        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.WirepasRecord);
            m_eStepAction = EnuTagTransformation.TagTransformation;
            m_strCommunicationName = string.Format("{0}:{1}", EnuServiceOptions.MQTT_HOST.ToString(), EnuServiceOptions.WIREPAS_GATEWAY.ToString());
        }

        /// <summary>
        /// subscribeConnection reads these values when it starts the direct data flow, and
        /// unsubscribeConnection reads them when it stops it. Set them before the subscription that
        /// should use them.
        /// </summary>
        public void setMicroserviceBroker(string strHostname, int iPort)
        {
            m_strHostname = strHostname;
            m_iPort = iPort;
        }

        /// <summary>
        /// Accepts either the sensor control itself or a next-steps association that contains one.
        /// In both cases only a WleSensorExpectation returned by getValues replaces m_expectation
        /// and becomes OCurrentStateObject; any other value leaves the expectation unchanged.
        /// base.setConfig sees only objects that are not the sensor control, and onNotifyChanged
        /// runs in every case.
        /// </summary>
        public override void setConfig(object obj)
        {
            // Cast object to the usercontrol related to the state machine
            // Perform state configuration
            if (obj is UcSmcProdStateRecordWleSensor)
            {
                object objValues = (obj as UcSmcProdStateRecordWleSensor).getValues();
                if (objValues is WleSensorExpectation)
                {
                    m_expectation = objValues as WleSensorExpectation;
                    OCurrentStateObject = m_expectation;
                }
            }
            else
            {
                base.setConfig(obj);

                if (obj is UcSmcProdNextStepsAssociation)
                {
                    // give the configuration if there's one to be loaded
                    object objConfig = (obj as UcSmcProdNextStepsAssociation).getComponent(typeof(UcSmcProdStateRecordWleSensor));
                    if (null != objConfig && objConfig is UcSmcProdStateRecordWleSensor)
                    {
                        object objValues = (objConfig as UcSmcProdStateRecordWleSensor).getValues();
                        if (objValues is WleSensorExpectation)
                        {
                            m_expectation = objValues as WleSensorExpectation;
                            OCurrentStateObject = m_expectation;
                        }
                    }
                }
            }
            onNotifyChanged();
        }

        /// <summary>
        /// Prepares a run and starts M_worker_DoWork. The steps are: reset statistics and lists,
        /// pick the batch tags and seed their check tuples, subscribe if needed, then start the
        /// worker. It returns I_ERROR_OK, or the busy error code when a previous run is still going
        /// and a restart has been queued.
        /// </summary>
        public override int StartProcess()
        {
            // A new statistics object is created only outside parallel mode. On completion the
            // step time is written only if the statistics key still equals this step's key.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }
            // Clean list of previously dones if not retried
            if (!EnuStateRunning.state_active.Equals(m_eStateRunning) && !EnuStateRunning.state_activeWithError.Equals(m_eStateRunning))
            {
                m_lstrLastTagsOk.Clear();
            }
            // The packet queue and last values are cleared on every start. Tag lists and check
            // tuples are cleared only outside parallel mode, so a parallel step keeps its pending
            // tags and their progress across starts and adds new tags to them.
            lDevicesUpdate.Clear();
            m_dicTagValue.Clear();

            if (!EnuParallelStateMachine.Parallel.Equals(m_eParallelStateMachine))
            {
                m_lTagsId.Clear();
                m_dicTagValid.Clear();
                m_dicCheckTag.Clear();
            }

            m_eStateRunning = EnuStateRunning.state_running;
            // Each handler is removed before it is added, so every handler stays attached exactly
            // once, even though StartProcess runs again on each retry. Removing a handler that is
            // not attached does nothing.
            m_worker.DoWork -= new DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged -= new ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);
            m_worker.DoWork += new DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged += new ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            // Tags come only from a parent StateMachineContainer whose repeat condition is Batch.
            // With any other parent, m_lTagsId is not extended. Outside parallel mode that leaves
            // it empty, and the worker loop ends at once.
            if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
            {
                if (((ProductionController.getInstance().getStepFromKey(m_strKeyParent)) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                {
                    foreach (int iTagKey in ((ProductionController.getInstance().getStepFromKey(m_strKeyParent)) as StateMachineContainer).TagBatch.liTagKeys)
                    {
                        // Tags already rejected by code or by the user are never picked, in any
                        // mode.
                        if (!TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                        {
                            if (!TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                            {
                                bool bIsValid = false;

                                // In parallel mode a tag is picked only when all of the following
                                // hold: its transformation count has reached the container's
                                // INumTagTransfo; it has a current step; that step is not running,
                                // or its parent is a container; and it is not in m_lTagsDone.
                                // Example: with INumTagTransfo 2, a tag at 1 transformation waits
                                // for a later start.
                                if (EnuParallelStateMachine.Parallel.Equals(m_eParallelStateMachine))
                                {
                                    // only once the current tag has been completed with the minimal amount of transformation done before reusing the same track
                                    // prevent same looping tracks to fight for processing team
                                    if (TagProductionController.getInstance().getTagFromKey(iTagKey).transformation >= (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).INumTagTransfo)
                                    {
                                        string strCurrentStep = TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.CurrentSmi;
                                        // The parent is looked up only when strCurrentStep is not
                                        // null.
                                        string strParentStep = strCurrentStep != null ? ProductionController.getInstance().getStepFromKey(strCurrentStep).StrKeyParent : null;
                                        if
                                        (
                                            null != strCurrentStep
                                            &&
                                            (
                                            (!ProductionController.getInstance().getCurrents().Contains(strCurrentStep))
                                            ||
                                            (
                                                ProductionController.getInstance().getCurrents().Contains(strCurrentStep) && (ProductionController.getInstance().getStepFromKey(strParentStep) is StateMachineContainer)
                                            )
                                            )
                                        )
                                        {
                                            if (null != m_lTagsDone && m_lTagsDone.Count > 0)
                                            {
                                                if (!m_lTagsDone.Contains(iTagKey))
                                                {
                                                    bIsValid = true;
                                                }
                                            }
                                            else
                                            {
                                                bIsValid = true;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Outside parallel mode every batch tag not rejected by code
                                    // or user is picked.
                                    bIsValid = true;
                                }

                                // The m_lTagsId test keeps a tag out of the three collections a
                                // second time. The two dictionary Add calls would throw on a
                                // duplicate key.
                                if (bIsValid && !m_lTagsId.Contains(iTagKey))
                                {
                                    m_lTagsId.Add(iTagKey);
                                    m_dicTagValid.Add(iTagKey, false);
                                    m_dicTagValue.Add(iTagKey, null);

                                    // Defaults for a tag whose config is neither TagWle nor
                                    // TagElasonBase. All four checks start satisfied, so such a
                                    // tag becomes valid when the first packet mapped to it is
                                    // dequeued.
                                    bool bCheckRole = true;
                                    int iRoleType = 1;
                                    bool bCheckFormat = true;
                                    bool bCheckMovement = true;

                                    // test wle version first
                                    if (TagProductionController.getInstance().getTagFromKey(iTagKey).config is TagWle)
                                    {
                                        // For TagWle the role, Pmin and Pmax are read as text and
                                        // compared with the translated role names.
                                        string strRole = (TagProductionController.getInstance().getTagFromKey(iTagKey).config as TagWle).properties.Role.value.ToString();
                                        string strPmin = (TagProductionController.getInstance().getTagFromKey(iTagKey).config as TagWle).properties.Pmin.value.ToString();
                                        string strPmax = (TagProductionController.getInstance().getTagFromKey(iTagKey).config as TagWle).properties.Pmax.value.ToString();

                                        // The role flag starts false only for the T and
                                        // T_30M_LOCAL roles. Those tags need a Battery update or a
                                        // WirepasDiagnostics payload before they can pass.
                                        bCheckRole =
                                        (
                                        !strRole.Equals(TagRoleTranslate.getTranslated(EnuTagRole.TAG_WLE_ELASON_SENSOR_T))
                                        &&
                                        !strRole.Equals(TagRoleTranslate.getTranslated(EnuTagRole.TAG_WLE_ELASON_SENSOR_T_30M_LOCAL))
                                        );

                                        // The listed roles start with one location, which already
                                        // meets I_MAX_CHECK_LOC. Any other role starts at 0 and
                                        // needs a location report first.
                                        iRoleType =
                                        (
                                        (
                                            strRole.Equals(TagRoleTranslate.getTranslated(EnuTagRole.TAG_WLE_ELASON_SENSOR_RH_T))
                                            ||
                                            strRole.Equals(TagRoleTranslate.getTranslated(EnuTagRole.TAG_WLE_ELASON_SENSOR_T))
                                            ||
                                            strRole.Equals(TagRoleTranslate.getTranslated(EnuTagRole.TAG_WLE_ELASON_SENSOR_T_30M_LOCAL))
                                            ||
                                            strRole.Equals(TagRoleTranslate.getTranslated(EnuTagRole.TAG_WLE_ELASON_SENSOR_RH))
                                            ||
                                            strRole.Equals(TagRoleTranslate.getTranslated(EnuTagRole.TAG_WLE_ELASON_SENSOR_RH_T_TOUCH_I))
                                            ||
                                            strRole.Equals(TagRoleTranslate.getTranslated(EnuTagRole.TAG_WLE_ELASON_SENSOR_RH_T_TOUCH_U))
                                            ||
                                            strRole.Equals(TagRoleTranslate.getTranslated(EnuTagRole.TAG_WLE_ELASON_SENSOR_T_TOUCH))
                                        )
                                        ?
                                        1
                                        :
                                        0
                                        );

                                        // The movement flag starts false for MOV_ANG, and for
                                        // MOV_DI when Pmin and Pmax differ as text. Such tags need
                                        // a MOV reading whose count reaches UiMovCount. A MOV_DI
                                        // tag with equal Pmin and Pmax starts true.
                                        bCheckMovement =
                                        (
                                            (
                                                !strRole.Equals(TagRoleTranslate.getTranslated(EnuTagRole.TAG_WLE_ELASON_SENSOR_MOV_DI))
                                                ||
                                                (
                                                    strRole.Equals(TagRoleTranslate.getTranslated(EnuTagRole.TAG_WLE_ELASON_SENSOR_MOV_DI))
                                                    &&
                                                    strPmin == strPmax
                                                )
                                            )
                                            &&
                                            (!strRole.Equals(TagRoleTranslate.getTranslated(EnuTagRole.TAG_WLE_ELASON_SENSOR_MOV_ANG)))
                                        );

                                        // The format flag starts true only for format NA or No
                                        // Sensor. Any other format needs a reading that
                                        // checkTagSensorData accepts.
                                        bCheckFormat =
                                        (
                                            (TagProductionController.getInstance().getTagFromKey(iTagKey).config as TagWle).properties.Format.value.ToString().Equals(STR_KEY_FORMAT_NA)
                                            ||
                                            (TagProductionController.getInstance().getTagFromKey(iTagKey).config as TagWle).properties.Format.value.ToString().Equals(STR_KEY_FORMAT_NoSensor)
                                        );
                                    }
                                    else
                                    {
                                        // elason only W2 and S1 are testable 
                                        TagElasonBase tagElason = TagProductionController.getInstance().getTagFromKey(iTagKey).config as TagElasonBase;
                                        if (null != tagElason)
                                        {
                                            // For TagElasonBase, role and format are parsed as
                                            // integers, and a value that does not parse stays 0.
                                            // The role flag always starts false, so a Battery
                                            // update or diagnostics payload is always needed. Role
                                            // values 5, 6 and 7 start at 0 locations and the
                                            // others at 1. Only role 6 starts with the movement
                                            // flag false, and format 0 or 1 starts with the format
                                            // flag true.
                                            int iRoleValue = 0;
                                            int iSensorFormat = 0;
                                            int.TryParse(tagElason.properties.tag_wp_role.value.ToString(), out iRoleValue);
                                            int.TryParse(tagElason.properties.sensor_format.value.ToString(), out iSensorFormat);
                                            bCheckRole = false;

                                            iRoleType =
                                            (
                                            (
                                                5 == iRoleValue
                                                ||
                                                6 == iRoleValue
                                                ||
                                                7 == iRoleValue
                                            )
                                            ?
                                            0
                                            :
                                            1
                                            );
                                            bCheckMovement = (6 != iRoleValue);

                                            bCheckFormat =
                                            (
                                                iSensorFormat == 0 ||
                                                iSensorFormat == 1
                                            );
                                        }
                                    }
                                    // Seeded only for newly picked tags. In parallel mode a tag
                                    // carried over from an earlier start keeps the tuple it has
                                    // built up so far.
                                    m_dicCheckTag.Add(iTagKey, new Tuple<bool, int, bool, bool>(bCheckRole, iRoleType, bCheckFormat, bCheckMovement));
                                }
                            }
                        }
                    }
                }
            }

            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                // Tag count recorded only outside parallel mode, because only those starts create
                // a new statistics object.
                ProductionController.getInstance().StepStatistics.ITags = m_lTagsId.Count;
            }
            
            // Subscription happens once, until unsubscribeConnection ends it.
            if (!m_bIsSubscription)
            {
                subscribeConnection();
            }
            // Any packet queued while subscribeConnection ran is dropped here, before the worker
            // starts.
            lDevicesUpdate.Clear();

            onStartedProgress(null);
            // If the previous run is still busy, it is asked to cancel and m_bRestartProcess is
            // set. M_worker_RunWorkerCompleted then starts a new run instead of calling
            // onCompleted, and the caller gets the busy error code in the meantime.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }
            m_worker.RunWorkerAsync();
            return StateMachineErrors.I_ERROR_OK;
        }

        /// <summary>
        /// M_worker_DoWork sets this to false at the start of a run and completion sets it back to
        /// true, whatever the tag results. The outcome for each tag is delivered through
        /// onCompleted.
        /// </summary>
        public override bool isConditionSucceed()
        {
            return m_bConditionMet;
        }

        /// <summary>
        /// Only requests cancellation. M_worker_DoWork sees the request at the end of its current
        /// pass, up to about a second later, and completion then runs with Cancelled set. Returns
        /// OK even when no run was active.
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
        /// Returns true when the packet's sensor text matches the pattern for the tag's format and
        /// the captured value lies within the expectation. Whatever the format, it also sets the
        /// movement flag of the addressed tag when a MOV counter reaches UiMovCount. Any exception
        /// is logged and gives false.
        /// </summary>
        private bool checkTagSensorData(int iTagKey, WirepasDisplayInformations wdi)
        {
            bool bCheckValue = false;

            string strFormatName = string.Empty;
            // A null sensor text makes Regex.Match throw. The method then returns false through
            // the catch, and the movement flag is left unchanged.
            string strSensorAdn = wdi.StrSensorData;

            // to gerer l'un ou l'autre wle et elason 
            if (null != TagProductionController.getInstance().getTagFromKey(iTagKey).config && TagProductionController.getInstance().getTagFromKey(iTagKey).config is TagWle)
            {
                // wle version
                strFormatName = (TagProductionController.getInstance().getTagFromKey(iTagKey).config as TagWle).properties.Format.value.ToString();
            }
            // elason version
            else if (null != TagProductionController.getInstance().getTagFromKey(iTagKey).config)
            {
                // The numeric TagElasonBase format is mapped to a format name through
                // ID2s.Formats. An unmapped value leaves the name empty, so no reading check runs.
                // The AT format and the Digi spellings can only come from the TagWle text format.
                TagElasonBase tagElason = TagProductionController.getInstance().getTagFromKey(iTagKey).config as TagElasonBase;
                if (null != tagElason)
                {
                    int iFormatValue = 0;
                    int.TryParse(tagElason.properties.sensor_format.value.ToString(), out iFormatValue);

                    if (ID2s.Formats.FORMAT_T == iFormatValue)
                    {
                        strFormatName = STR_KEY_FORMAT_T;
                    }
                    if (ID2s.Formats.FORMAT_RHT == iFormatValue)
                    {
                        strFormatName = STR_KEY_FORMAT_RHT;
                    }
                    if (ID2s.Formats.FORMAT_MAG == iFormatValue)
                    {
                        strFormatName = STR_KEY_FORMAT_MAG;
                    }
                    if (ID2s.Formats.FORMAT_MOV == iFormatValue)
                    {
                        strFormatName = STR_KEY_FORMAT_MOV;
                    }
                    if (ID2s.Formats.FORMAT_ANG == iFormatValue)
                    {
                        strFormatName = STR_KEY_FORMAT_ANG;
                    }
                    if (ID2s.Formats.FORMAT_ANALOG_IN == iFormatValue)
                    {
                        strFormatName = STR_KEY_FORMAT_AI;
                    }
                    if (ID2s.Formats.FORMAT_DIGI_IN == iFormatValue)
                    {
                        strFormatName = STR_KEY_FORMAT_DI;
                    }
                    if (ID2s.Formats.FORMAT_DIGI_OUT == iFormatValue)
                    {
                        strFormatName = STR_KEY_FORMAT_DO;
                    }
                    if (ID2s.Formats.FORMAT_TF_EN == iFormatValue)
                    {
                        strFormatName = STR_KEY_FORMAT_TPROBE;
                    }
                    if (ID2s.Formats.FORMAT_PIR == iFormatValue)
                    {
                        strFormatName = STR_KEY_FORMAT_PIR;
                    }
                    if (ID2s.Formats.FORMAT_TOUCH == iFormatValue)
                    {
                        strFormatName = STR_KEY_FORMAT_TOUCH;
                    }
                }
            }

            try
            {
                // Bounds are inclusive. With DTempMin 15 and DTempMax 30, "T 21,5 °C" gives 21.5
                // and passes, while "T 31 °C" fails.
                if (strFormatName.Equals(STR_KEY_FORMAT_T))
                {
                    Regex regT = new Regex(STR_REG_T);
                    Match match = regT.Match(strSensorAdn);
                    if (match.Success && match.Groups["valueT"].Success)
                    {
                        if (
                                (Double.Parse(match.Groups["valueT"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) <= m_expectation.DTempMax) &&
                                (Double.Parse(match.Groups["valueT"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) >= m_expectation.DTempMin)
                         )
                        {
                            bCheckValue = true;
                        }
                    }
                }
                // Temperature and humidity must each lie within their own inclusive range. RHT
                // uses the DRhTemp limits, not DTemp. " Temperature : 22.0 °C / Humidity : 45 % "
                // checks 22.0 against DRhTempMin/Max and 45 against DRhumidityMin/Max.
                if (strFormatName.Equals(STR_KEY_FORMAT_RHT))
                {
                    Regex regRHT = new Regex(STR_REG_RHT);
                    Match match = regRHT.Match(strSensorAdn);
                    if (match.Success && match.Groups["valueT"].Success)
                    {
                        if (
                                (Double.Parse(match.Groups["valueT"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) <= m_expectation.DRhTempMax) &&
                                (Double.Parse(match.Groups["valueT"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) >= m_expectation.DRhTempMin) &&
                                match.Success && match.Groups["valueRH"].Success &&
                                (Double.Parse(match.Groups["valueRH"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) <= m_expectation.DRhumidityMax) &&
                                (Double.Parse(match.Groups["valueRH"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) >= m_expectation.DRhumidityMin)
                        )
                        {
                            bCheckValue = true;
                        }
                    }
                }
                // Counter checks pass when the captured count is at least the configured count, so
                // "Count : 3" passes with UiMagCount 3. Convert.ToUInt32 throws OverflowException
                // for a value above the uint range, which ends in the catch.
                if (strFormatName.Equals(STR_KEY_FORMAT_MAG))
                {
                    Regex regMAG = new Regex(STR_REG_MAG);
                    Match match = regMAG.Match(strSensorAdn);
                    if (match.Success && match.Groups["countMAG"].Success && 
                            (Convert.ToUInt32(match.Groups["countMAG"].ToString()) >= m_expectation.UiMagCount)
                       )
                    {
                        bCheckValue = true;
                    }
                }
                // AT checks the state, not the count, and the state must be strictly greater than
                // UiAtStatus. With UiAtStatus 0, a state of 1 or more passes.
                if (strFormatName.Equals(STR_KEY_FORMAT_AT))
                {
                    Regex regAT = new Regex(STR_REG_AT);
                    Match match = regAT.Match(strSensorAdn);
                    if (match.Success && 
                        match.Groups["statusAT"].Success && (Convert.ToUInt32(match.Groups["statusAT"].ToString()) > m_expectation.UiAtStatus))
                    {
                        bCheckValue = true;
                    }
                }
                if (strFormatName.Equals(STR_KEY_FORMAT_ANG))
                {
                    Regex regANG = new Regex(STR_REG_ANG);
                    Match match = regANG.Match(strSensorAdn);
                    if (match.Success && 
                        match.Groups["valueX"].Success && match.Groups["valueY"].Success && match.Groups["valueZ"].Success && 
                        (Convert.ToDouble(match.Groups["valueX"].ToString()) >= m_expectation.DAngXMin && Convert.ToDouble(match.Groups["valueX"].ToString()) <= m_expectation.DAngXMax) && 
                        (Convert.ToDouble(match.Groups["valueY"].ToString()) >= m_expectation.DAngYMin && Convert.ToDouble(match.Groups["valueY"].ToString()) <= m_expectation.DAngYMax) && 
                        (Convert.ToDouble(match.Groups["valueZ"].ToString()) >= m_expectation.DAngZMin && Convert.ToDouble(match.Groups["valueZ"].ToString()) <= m_expectation.DAngZMax)
                    )
                    {
                        bCheckValue = true;
                    }
                }
                // AI takes the first number followed by " V" anywhere in the text and checks it
                // against the inclusive analog input range.
                if (strFormatName.Equals(STR_KEY_FORMAT_AI))
                {
                    Regex regAI = new Regex(STR_REG_AI);
                    Match match = regAI.Match(strSensorAdn);
                    if (match.Success && 
                        match.Groups["valueAI"].Success && 
                        (Double.Parse(match.Groups["valueAI"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) >= m_expectation.DAnalogInMin && Double.Parse(match.Groups["valueAI"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) <= m_expectation.DAnalogInMax)
                    )
                    {
                        bCheckValue = true;
                    }
                }
                // DI and DO each accept three format spellings. Each compares its counter with
                // UiDICount or UiDOCount, inclusive.
                if (strFormatName.Equals(STR_KEY_FORMAT_DI) || strFormatName.Equals(STR_KEY_FORMAT_DigiIn) || strFormatName.Equals(STR_KEY_FORMAT_DigiIN))
                {
                    Regex regDI = new Regex(STR_REG_DI);
                    Match match = regDI.Match(strSensorAdn);
                    if (match.Success && match.Groups["countDI"].Success && (Convert.ToUInt32(match.Groups["countDI"].ToString()) >= m_expectation.UiDICount))
                    {
                        bCheckValue = true;
                    }
                }
                if (strFormatName.Equals(STR_KEY_FORMAT_DO) || strFormatName.Equals(STR_KEY_FORMAT_DigiOut) || strFormatName.Equals(STR_KEY_FORMAT_DigiOUT))
                {
                    Regex regDO = new Regex(STR_REG_DO);
                    Match match = regDO.Match(strSensorAdn);
                    if (match.Success && match.Groups["countDO"].Success && System.Convert.ToUInt32(match.Groups["countDO"].ToString()) >= m_expectation.UiDOCount)
                    {
                        bCheckValue = true;
                    }
                }
                // T Probe is checked against the same DTempMin and DTempMax as the T format.
                if (strFormatName.Equals(STR_KEY_FORMAT_TPROBE))
                {
                    Regex regTP = new Regex(STR_REG_T_PROBE);
                    Match match = regTP.Match(strSensorAdn);
                    if (match.Success && match.Groups["valueTProbe"].Success && 
                        (Double.Parse(match.Groups["valueTProbe"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) <= m_expectation.DTempMax) &&
                        (Double.Parse(match.Groups["valueTProbe"].ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) >= m_expectation.DTempMin)
                    )
                    {
                        bCheckValue = true;
                    }
                }
                if (strFormatName.Equals(STR_KEY_FORMAT_PIR))
                {
                    Regex regPIR = new Regex(STR_REG_PIR);
                    Match match = regPIR.Match(strSensorAdn);
                    if (match.Success && match.Groups["countPIR"].Success && 
                        (Convert.ToUInt32(match.Groups["countPIR"].ToString()) >= m_expectation.UiPirCount)
                    )
                    {
                        bCheckValue = true;
                    }
                }
                // TOUCH checks the captured state against UiTouchStatus, with an inclusive bound.
                if (strFormatName.Equals(STR_KEY_FORMAT_TOUCH))
                {
                    Regex regTOUCH = new Regex(STR_REG_TOUCH);
                    Match match = regTOUCH.Match(strSensorAdn);
                    if (match.Success && match.Groups["statusTOUCH"].Success && 
                        (Convert.ToUInt32(match.Groups["statusTOUCH"].ToString()) >= m_expectation.UiTouchStatus))
                    {
                        bCheckValue = true;
                    }
                }
                // Both address forms are resolved so the movement flag can be set for whichever
                // form the tag is tracked under. The hex form is lowercased and drops its first
                // two characters; a hex address shorter than two characters throws and ends in the
                // catch.
                int iKeyTag = TagProductionController.getInstance().getKeyFromIdentifier(wdi.StrTagAddressHexa.ToLower().Substring(2, wdi.StrTagAddressHexa.Length - 2));
                int iKeyTagClear = TagProductionController.getInstance().getKeyFromIdentifier(wdi.StrTagAddress);

                // The MOV pattern runs for every format. A count that reaches UiMovCount accepts
                // the reading only for MOV-format tags, but it sets the movement flag for any
                // tracked tag, trying the hex key first.
                Regex regMOV = new Regex(STR_REG_MOV);
                Match matchMOV = regMOV.Match(strSensorAdn);
                if (matchMOV.Success && matchMOV.Groups["countMOV"].Success && 
                    (Convert.ToUInt32(matchMOV.Groups["countMOV"].ToString()) >= m_expectation.UiMovCount)
                )
                {
                    if (strFormatName.Equals(STR_KEY_FORMAT_MOV))
                    {
                        bCheckValue = true;
                    }

                    // we consider that we have passed the movement test if it exists
                    // this test move applies only to tag with format MOV or G/H is normal
                    if (m_lTagsId.Contains(iKeyTag) && m_dicCheckTag.ContainsKey(iKeyTag))
                    {
                        Tuple<bool, int, bool, bool> tplTmp = m_dicCheckTag[iKeyTag];
                        m_dicCheckTag[iKeyTag] = new Tuple<bool, int, bool, bool>(tplTmp.Item1, tplTmp.Item2, tplTmp.Item3, true);
                    }
                    else if (m_lTagsId.Contains(iKeyTagClear) && m_dicCheckTag.ContainsKey(iKeyTagClear))
                    {
                        Tuple<bool, int, bool, bool> tplTmp = m_dicCheckTag[iKeyTagClear];
                        m_dicCheckTag[iKeyTagClear] = new Tuple<bool, int, bool, bool>(tplTmp.Item1, tplTmp.Item2, tplTmp.Item3, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception the reading counts as failed. A movement flag set before the
                // exception stays set.
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                bCheckValue = false;
            }

            return bCheckValue;
        }

        /// <summary>
        /// Copies the host name, port and IP address of the registered Wirepas service into a new
        /// host configuration, and builds the "#" topic on that host. If no service is registered
        /// under m_strCommunicationName, both fields keep their previous values.
        /// </summary>
        private void findTargetBroker()
        {
            WirepasService wirepas = (WirepasService)DeviceController.getInstance().getExternalCommunication(m_strCommunicationName);
            if (null != wirepas)
            {
                m_targetHost = new MqttHostConfiguration();
                m_targetHost.StrBrokerHost = wirepas.StrHostName;
                m_targetHost.IProxyPort = wirepas.ICommunicationPort;
                m_targetHost.StrProxyAddress = wirepas.StrIpAdress;

                m_currentTopic = new MqttTopic();
                m_currentTopic.StrTopic = TOPIC_WIREPAS_MAIN;
                m_currentTopic.StrBrokerAdress = wirepas.StrHostName;
                m_currentTopic.BQos = B_QOS_WIREPAS_MAIN;
                m_currentTopic.Role = EnuMqttTopicRole.Final;
            }
        }

        /// <summary>
        /// Sends TOPIC_ADD for m_currentTopic to the device manager service, as a TARGET request
        /// for the WIREPAS_PROXY application. True only means the reply was a DmServiceResponse;
        /// its content is not read. findTargetBroker must run first, otherwise the field defaults
        /// are sent.
        /// </summary>
        private bool addTopic()
        {
            MqttConfigurationObject objConfig = new MqttConfigurationObject();
            objConfig.HostConfiguration = new MqttHostConfiguration(m_targetHost);
            objConfig.EMqttFunction = EnuMqttFunction.TOPIC_ADD;
            objConfig.HostConfiguration.StrBrokerHost = m_currentTopic.StrBrokerAdress;
            objConfig.HostConfiguration.MqttTopics.Add(m_currentTopic);

            DmClientRequest request = new DmClientRequest();
            request.EServiceFunction = EnuServiceFunction.TARGET;
            request.EServiceApplication = EnuServiceApplications.WIREPAS_PROXY;
            request.StrConfigurationObject = objConfig.serialize();

            object response = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);
            if (response is DmServiceResponse)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends TOPIC_REMOVE with the same host and topic fields that addTopic used. It returns
        /// true on the same condition, a DmServiceResponse reply.
        /// </summary>
        private bool removeTopic()
        {
            MqttConfigurationObject objConfig = new MqttConfigurationObject();
            objConfig.HostConfiguration = new MqttHostConfiguration(m_targetHost);
            objConfig.EMqttFunction = EnuMqttFunction.TOPIC_REMOVE;
            objConfig.HostConfiguration.StrBrokerHost = m_currentTopic.StrBrokerAdress;
            objConfig.HostConfiguration.MqttTopics.Add(m_currentTopic);

            DmClientRequest request = new DmClientRequest();
            request.EServiceFunction = EnuServiceFunction.TARGET;
            request.EServiceApplication = EnuServiceApplications.WIREPAS_PROXY;
            request.StrConfigurationObject = objConfig.serialize();

            object response = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, request);
            if (response is DmServiceResponse)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks one of two receive modes from the communication object mapped to this step. Direct
        /// mode attaches to the microservice's evReportdata event. Broker mode registers the topic
        /// and polls the Wirepas service from a background worker.
        /// </summary>
        public void subscribeConnection()
        {
            // find if the microservice WLE is running
            bool bIsMicroAvailable = false;
            string strMicroName = m_oMapItem.StrObjectName;
            MsCommunication microWle = MsCommunicationController.getinstance().get(strMicroName);
            if (microWle is WirepasMicroservice)
            {
                m_msWle = microWle as WirepasMicroservice;
                bIsMicroAvailable = true;

                // WLE Microservice direct data receiver connection
                if (NetworkRules.checkIpAddress(m_strHostname) && 
                    0 != m_iPort && 
                    m_msWle.startDataFlow(m_strHostname, m_iPort))
                {
                    m_msWle.evReportdata += Wle_evReportdata;
                    m_bIsSubscription = true;
                }
            }

            if (!bIsMicroAvailable)
            {
                // Broker mode: refreshes the host and topic from the service, then registers the
                // topic with the proxy before subscribing.
                findTargetBroker();
                addTopic();
                // update information about problem
                WirepasService wirepas = (WirepasService)DeviceController.getInstance().getExternalCommunication(m_strCommunicationName);
                if (null != wirepas)
                {
                    try
                    {
                        // If asyncSubscribe throws, an error dialog is shown but m_bIsSubscription
                        // is still set. StartProcess will not subscribe again until
                        // unsubscribeConnection clears it.
                        m_uiWleConnectId = wirepas.asyncSubscribe();

                        // only for serial mode
                        workerAsyncWleUpdate = new BackgroundWorker();
                        workerAsyncWleUpdate.WorkerSupportsCancellation = true;
                        workerAsyncWleUpdate.WorkerReportsProgress = true;
                        workerAsyncWleUpdate.DoWork += new DoWorkEventHandler(WorkerAsyncWleUpdate_DoWork);
                        workerAsyncWleUpdate.ProgressChanged += new ProgressChangedEventHandler(WorkerAsyncWleUpdate_ProgressChanged);
                        workerAsyncWleUpdate.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerAsyncWleUpdate_RunWorkerCompleted);
                        workerAsyncWleUpdate.RunWorkerAsync(); // to update the controls
                    }
                    catch (Exception ex)
                    {
                        WizardFactory.getInstance().getErrorDisplay(new Error.BaseError(ex), null).ShowDialog();
                    }
                    m_bIsSubscription = true;
                }
            }
        }

        /// <summary>
        /// In direct mode this returns before the topic is removed.
        /// </summary>
        public void unsubscribeConnection()
        {
            // search for the microservice if it's here
            if (null != m_msWle)
            {
                // Stops the data flow with the current host and port, then detaches the event
                // handler so no further packets are queued.
                m_msWle.stopDataFlow(m_strHostname, m_iPort);
                m_msWle.evReportdata -= Wle_evReportdata;
                m_bIsSubscription = false;
                return;
            }
            // old non Microservice solution
            else
            {
                // Broker mode ends the subscription with the stored handle and asks the polling
                // worker to stop, which happens after its current one-second sleep. removeTopic is
                // sent even when the service is not registered.
                WirepasService wirepas = (WirepasService)DeviceController.getInstance().getExternalCommunication(m_strCommunicationName);
                if (null != wirepas)
                {
                    wirepas.asyncUnsubscribe(m_uiWleConnectId);
                }
                if (null != workerAsyncWleUpdate && workerAsyncWleUpdate.IsBusy)
                {
                    workerAsyncWleUpdate.CancelAsync();
                }
            }
            m_bIsSubscription = false;
            removeTopic();
        }

        // evenement send when microserveur wirepas received a data 
        // from the real wirepas connection microservice to here directly in Gom
        private void Wle_evReportdata(object sender, IxsaZa.DataPacket data)
        {
            // The worker takes packets from lDevicesUpdate under the same mutex.
            additionnalDevicesSynchro.WaitOne();
            try
            {
                // Turns the raw packet into display information and looks up both address forms,
                // with the hex form taking precedence. This runs on whatever thread raises
                // evReportdata, concurrently with the main worker.
                WirepasDisplayInformations wdi = new WirepasDisplayInformations(data);
                int iKeyTag = TagProductionController.getInstance().getKeyFromIdentifier(wdi.StrTagAddressHexa.ToLower().Substring(2, wdi.StrTagAddressHexa.Length - 2));
                int iKeyTagClear = TagProductionController.getInstance().getKeyFromIdentifier(wdi.StrTagAddress);

                // elason tag id
                if (m_lTagsId.Contains(iKeyTag) && m_dicCheckTag.ContainsKey(iKeyTag))
                {
                    bIsHexa = true;
                    // A Location update adds one to the location counter, so a count of 0 becomes
                    // 1 and meets I_MAX_CHECK_LOC. A Battery update sets the role flag. Any other
                    // data type only queues the packet.
                    if (data.LastUpdatedDataType.Equals(STR_KEY_LOCATION))
                    {
                        Tuple<bool, int, bool, bool> tplTmp = m_dicCheckTag[iKeyTag];
                        m_dicCheckTag[iKeyTag] = new Tuple<bool, int, bool, bool>(tplTmp.Item1, tplTmp.Item2 + 1, tplTmp.Item3, tplTmp.Item4);
                    }
                    else if (data.LastUpdatedDataType.Equals(STR_KEY_BATTERY))
                    {
                        Tuple<bool, int, bool, bool> tplTmp = m_dicCheckTag[iKeyTag];
                        m_dicCheckTag[iKeyTag] = new Tuple<bool, int, bool, bool>(true, tplTmp.Item2, tplTmp.Item3, tplTmp.Item4);
                    }
                    // Packets for tracked tags are queued whatever their type, so the worker can
                    // still check their sensor text. Packets for addresses not in m_lTagsId are
                    // dropped.
                    lDevicesUpdate.Add(wdi);
                }
                // wle tag identifier
                else if (m_lTagsId.Contains(iKeyTagClear) && m_dicCheckTag.ContainsKey(iKeyTagClear))
                {
                    bIsHexa = false;
                    if (data.LastUpdatedDataType.Equals(STR_KEY_LOCATION))
                    {
                        Tuple<bool, int, bool, bool> tplTmp = m_dicCheckTag[iKeyTagClear];
                        m_dicCheckTag[iKeyTagClear] = new Tuple<bool, int, bool, bool>(tplTmp.Item1, tplTmp.Item2 + 1, tplTmp.Item3, tplTmp.Item4);
                    }
                    else if (data.LastUpdatedDataType.Equals(STR_KEY_BATTERY))
                    {
                        Tuple<bool, int, bool, bool> tplTmp = m_dicCheckTag[iKeyTagClear];
                        m_dicCheckTag[iKeyTagClear] = new Tuple<bool, int, bool, bool>(true, tplTmp.Item2, tplTmp.Item3, tplTmp.Item4);
                    }
                    lDevicesUpdate.Add(wdi);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged at critical level and the packet is dropped. The finally
                // block still releases the mutex.
                LoggerHandler.getInstance().Logger.add(new LogItem("Exception occurs in WIREPAS microservice report data : " + ex.Message, SyvoMex.Log.EnuLogLevel.Critical, SyvoMex.Log.EnuLogOrigin.Business));
            }
            finally
            {
                additionnalDevicesSynchro.ReleaseMutex();
            }
        }

        /// <summary>
        /// Polls once a second for as long as the worker runs. Each pass reads the results received
        /// on this subscription handle and hands each one to WorkerAsyncWleUpdate_ProgressChanged.
        /// </summary>
        private void WorkerAsyncWleUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            do
            {
                WirepasService wirepas = (WirepasService)DeviceController.getInstance().getExternalCommunication(m_strCommunicationName);
                // While the service is absent, the loop still sleeps and sees the cancellation.
                if (null != wirepas)
                {
                    // WaitOne without a timeout blocks until the main worker or the event handler
                    // releases the mutex. The mutex is held only while the results are read and
                    // posted.
                    if (additionnalDevicesSynchro.WaitOne())
                    {
                        foreach (MqttReceivedObejct mqttResult in wirepas.getLastResultAync(m_uiWleConnectId))
                        {
                            workerAsyncWleUpdate.ReportProgress(0, mqttResult);
                        }
                        additionnalDevicesSynchro.ReleaseMutex();
                    }
                }

                // Cancellation is checked only after the sleep, so CancelAsync stops the loop
                // within about one second. Setting e.Cancel ends the loop and marks the run
                // cancelled.
                System.Threading.Thread.Sleep(1000);
                if (workerAsyncWleUpdate.CancellationPending)
                {
                    e.Cancel = true;
                }
            }
            while (!e.Cancel);
        }

        private void WorkerAsyncWleUpdate_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ReportProgress only posts this handler, so it takes the worker's mutex itself.
            if (e.UserState is MqttReceivedObejct && additionnalDevicesSynchro.WaitOne())
            {
                // Parses the MQTT message and asks the payload factory for a typed payload. When
                // the factory returns null the packet is dropped, and the mutex is still released.
                // wdi.update merges the payload into the display information.
                WirepasInputMessage objWirepasInput = new WirepasInputMessage((e.UserState as MqttReceivedObejct).Message);

                if (null != objWirepasInput)
                {
                    object objWirepasPayload = WirepasPayloadFactory.GetInstance().Get(objWirepasInput.WirepasObject);
                    if (null != objWirepasPayload)
                    {
                        WirepasDisplayInformations wdi = new WirepasDisplayInformations(objWirepasInput.WirepasObject.FlowData.DataPacket);
                        wdi.update(objWirepasPayload);

                        int iKeyTag = TagProductionController.getInstance().getKeyFromIdentifier(wdi.StrTagAddressHexa.ToLower().Substring(2, wdi.StrTagAddressHexa.Length - 2));
                        int iKeyTagClear = TagProductionController.getInstance().getKeyFromIdentifier(wdi.StrTagAddress);

                        // When the automatic tester is on and tags are pending, only packets from
                        // the configured tester address are queued, compared after dropping two
                        // characters but without lowercasing. No check tuple is updated on this
                        // path. Any exception reading that setting switches the automatic tester
                        // off.
                        if (ProductionController.getInstance().getAutomaticTester() && m_lTagsId.Count > 0)
                        {
                            try
                            {
                                if (DmConfiguration.getInstance().CfgProduction.AutomatedStateMachineItems[ProductionTesterConfigurationTools.KEY_WLE_RECORD_SENSOR_DATA].Equals(wdi.StrTagAddressHexa.Substring(2, wdi.StrTagAddressHexa.Length - 2)) && m_lTagsId.Count > 0)
                                {
                                    lDevicesUpdate.Add(wdi);
                                }
                            }
                            catch
                            {
                                ProductionController.getInstance().setAutomaticTester(false);
                            }
                        }
                        else
                        {
                            // elason tag id
                            if (m_lTagsId.Contains(iKeyTag) && m_dicCheckTag.ContainsKey(iKeyTag))
                            {
                                bIsHexa = true;
                                // Same bookkeeping as the direct event path, chosen by payload
                                // type. A WirepasLocation adds one location and a
                                // WirepasDiagnostics sets the role flag. Other payloads are only
                                // queued.
                                if (objWirepasPayload is WirepasLocation)
                                {
                                    Tuple<bool, int, bool, bool> tplTmp = m_dicCheckTag[iKeyTag];
                                    m_dicCheckTag[iKeyTag] = new Tuple<bool, int, bool, bool>(tplTmp.Item1, tplTmp.Item2 + 1, tplTmp.Item3, tplTmp.Item4);
                                }
                                else if (objWirepasPayload is WirepasDiagnostics)
                                {
                                    Tuple<bool, int, bool, bool> tplTmp = m_dicCheckTag[iKeyTag];
                                    m_dicCheckTag[iKeyTag] = new Tuple<bool, int, bool, bool>(true, tplTmp.Item2, tplTmp.Item3, tplTmp.Item4);
                                }
                                lDevicesUpdate.Add(wdi);
                            }
                            // wle tag identifier
                            else if (m_lTagsId.Contains(iKeyTagClear) && m_dicCheckTag.ContainsKey(iKeyTagClear))
                            {
                                bIsHexa = false;
                                if (objWirepasPayload is WirepasLocation)
                                {
                                    Tuple<bool, int, bool, bool> tplTmp = m_dicCheckTag[iKeyTagClear];
                                    m_dicCheckTag[iKeyTagClear] = new Tuple<bool, int, bool, bool>(tplTmp.Item1, tplTmp.Item2 + 1, tplTmp.Item3, tplTmp.Item4);
                                }
                                else if (objWirepasPayload is WirepasDiagnostics)
                                {
                                    Tuple<bool, int, bool, bool> tplTmp = m_dicCheckTag[iKeyTagClear];
                                    m_dicCheckTag[iKeyTagClear] = new Tuple<bool, int, bool, bool>(true, tplTmp.Item2, tplTmp.Item3, tplTmp.Item4);
                                }
                                lDevicesUpdate.Add(wdi);
                            }
                        }
                    }
                }
                additionnalDevicesSynchro.ReleaseMutex();
            }
        }

        /// <summary>
        /// Detaches the handlers and drops the reference. The next broker subscription then builds
        /// a fresh worker, and unsubscribeConnection skips the cancel call.
        /// </summary>
        private void WorkerAsyncWleUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            workerAsyncWleUpdate.DoWork -= new DoWorkEventHandler(WorkerAsyncWleUpdate_DoWork);
            workerAsyncWleUpdate.ProgressChanged -= new ProgressChangedEventHandler(WorkerAsyncWleUpdate_ProgressChanged);
            workerAsyncWleUpdate.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(WorkerAsyncWleUpdate_RunWorkerCompleted);
            workerAsyncWleUpdate = null;
        }

        /// <summary>
        /// Turns the run outcome into the result for each tag and the step's running state. It then
        /// starts the queued restart, or else reports completion through onCompleted, and records
        /// the step time.
        /// </summary>
        private void M_worker_RunWorkerCompleted(System.Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // A cancelled run gives false. e.Result is read only when the run was not cancelled,
            // because reading it on a cancelled run throws.
            bool bSuccessResult = false;

            if (null != e)
            {
                if (e.Cancelled)
                {
                    bSuccessResult = false;
                }
                else if (null != e.Result)
                {
                    bSuccessResult = (bool)e.Result;
                }
            }

            List<Tuple<int, bool>> liateResult = new List<Tuple<int, bool>>();
            List<int> liRejections = new List<int>();

            // Every tag in m_dicTagValid goes into the result list with its flag. In parallel mode
            // this includes tags carried over from earlier starts.
            foreach (KeyValuePair<int, bool> kvp in m_dicTagValid)
            {
                bool bImpactStateChange = false;
                liateResult.Add(new Tuple<int, bool>(kvp.Key, kvp.Value));
                int iTagKey = kvp.Key;

                // Parallel mode acts only on tags still on this step that are not ProcessedValid.
                // If the parent container's condition succeeded, they become RejectedByCode and
                // are logged; otherwise they become ProcessedUnvalid. Either way the step ends in
                // state_activeWithError.
                if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
                {
                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) && 
                            ((ProductionController.getInstance().getStepFromKey(m_strKeyParent)) is StateMachineContainer) && 
                            ((ProductionController.getInstance().getStepFromKey(m_strKeyParent)) as StateMachineContainer).isConditionSucceed()
                        )
                    {
                        // prevent to reput the tag test into the progress running
                        // the tag won't go be tested here
                        // to go once more into the foor loop, Tag Standby is require
                        if (
                            TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.CurrentSmi == m_strKey &&
                            !TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedValid)
                        )
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            TagProductionController.getInstance().getTagFromKey(iTagKey).mutTag.WaitOne();
                            bImpactStateChange = true;
                            TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;
                            liRejections.Add(iTagKey);
                        }
                    }
                    else
                    {
                        // prevent to reput the tag test into the progress running
                        // the tag won't go be tested here
                        // to go once more into the foor loop, Tag Standby is require
                        if (
                            TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.CurrentSmi == m_strKey &&
                            !TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedValid)
                        )
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            TagProductionController.getInstance().getTagFromKey(iTagKey).mutTag.WaitOne();
                            bImpactStateChange = true;
                            TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                        }
                    }
                }
                else if (EnuParallelStateMachine.Main == m_eParallelStateMachine || EnuParallelStateMachine.Both == m_eParallelStateMachine)
                {
                    // In Main or Both mode, a tag whose current step is another step is set to
                    // ProcessedUnvalid under its mutex, whether or not it passed here. A tag still
                    // on this step is set to ProcessedUnvalid only when it did not reach
                    // ProcessedValid.
                    if (TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.CurrentSmi != m_strKey)
                    {
                        // impact statechange only for the tag for the current tag related to the tag 
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(iTagKey).mutTag.WaitOne();
                        bImpactStateChange = true;
                        TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                    }
                    else
                    {
                        // for the moment the rule is don't do anything in this step an pray the other step will kill the tag if it's fails in there
                        // protect agains a close while event
                        if (TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState != ProdResult.EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                        }
                    }
                }

                // The tag mutex is released only on the paths that took it.
                if (bImpactStateChange)
                {
                    TagProductionController.getInstance().getTagFromKey(iTagKey).mutTag.ReleaseMutex();
                }
            }

            if (liRejections.Count() > 0)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("User Reject the current tags to be redone : {0}", string.Join(",", liRejections)), LogEventType.Warning));
            }

            // Running states change to their finished forms: state_running becomes state_active
            // and state_runningWithError becomes state_activeWithError. An error state set in the
            // loop above is kept.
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
            // restart the process save 
            if (m_bRestartProcess)
            {
                // When StartProcess found the worker busy, the run starts again here with the tag
                // lists that StartProcess prepared, and onCompleted is skipped for the cancelled
                // run.
                m_worker.RunWorkerAsync();
                m_bRestartProcess = false;
            }
            else
            {
                onCompleted(bSuccessResult, liateResult);
            }

            // The step time is written only when the current statistics object belongs to this
            // step. In parallel mode no new object was created, so it may belong to another step.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        /// <summary>
        /// Forwards the percentage and the tuple unchanged. BackgroundWorker raises this handler on
        /// the synchronization context where RunWorkerAsync was called.
        /// </summary>
        private void M_worker_ProgressChanged(System.Object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// Evaluates queued packets until every tracked tag has passed and left m_lTagsId, the run
        /// is cancelled, or the parallel pass limit is reached. e.Result carries false on
        /// cancellation or on an exception, and true otherwise.
        /// </summary>
        private void M_worker_DoWork(System.Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            m_bConditionMet = false;
            bool bResult = true;
            int iTimeOutWle = 0;

            try
            {
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));

                // initialize only main controller and move 
                foreach (KeyValuePair<int, bool> kvp in m_dicTagValid)
                {
                    // Only tags not yet valid are reset to Pending and bound to this step, each
                    // under its own tag mutex. Tags that passed in an earlier parallel start keep
                    // their state.
                    if (!kvp.Value && TagProductionController.getInstance().getTagFromKey(kvp.Key).mutTag.WaitOne())
                    {
                        TagProductionController.getInstance().getTagFromKey(kvp.Key).prodResult.ResultState = ProdResult.EnuProdResultState.Pending;
                        TagProductionController.getInstance().getTagFromKey(kvp.Key).prodResult.CurrentSmi = m_strKey;
                        TagProductionController.getInstance().getTagFromKey(kvp.Key).mutTag.ReleaseMutex();
                    }
                }

                // At most one packet is taken per pass, and each pass sleeps about a second. A
                // burst of ten packets therefore takes about ten seconds to evaluate.
                while (m_lTagsId.Count > 0)
                {
                    // see document synchronisation in c# in order to know how to use it
                    if (additionnalDevicesSynchro.WaitOne())
                    {
                        if (lDevicesUpdate.Count > 0)
                        {
                            WirepasDisplayInformations wdi = lDevicesUpdate[0];
                            lDevicesUpdate.RemoveAt(0);

                            int iTagKey = -1;
                            // The key form follows bIsHexa: the hex address lowercased without its
                            // first two characters, or the plain address.
                            if (bIsHexa)
                            {
                                iTagKey = TagProductionController.getInstance().getKeyFromIdentifier(wdi.StrTagAddressHexa.ToLower().Substring(2, wdi.StrTagAddressHexa.Length - 2));
                            }
                            else
                            {
                                iTagKey = TagProductionController.getInstance().getKeyFromIdentifier(wdi.StrTagAddress);
                            }

                            // For a tracked tag, the latest packet is stored and checked, and the
                            // check may also set the movement flag. The format flag is only ever
                            // raised: one good reading keeps it true even if later readings fail.
                            // Example: a TagWle with role RH_T and format RHT starts at (true, 1,
                            // false, true), and its first in-range RHT reading gives (true, 1,
                            // true, true), so it becomes valid.
                            if (m_lTagsId.Contains(iTagKey) && m_dicCheckTag.ContainsKey(iTagKey))
                            {
                                m_dicTagValue[iTagKey] = wdi;
                                Tuple<bool, int, bool, bool> tpl = m_dicCheckTag[iTagKey];
                                bool bFoundFormat = checkTagSensorData(iTagKey, wdi);
                                if (bFoundFormat)
                                {
                                    m_dicCheckTag[iTagKey] = new Tuple<bool, int, bool, bool>(tpl.Item1, tpl.Item2, bFoundFormat, tpl.Item4);
                                }

                                tpl = m_dicCheckTag[iTagKey];
                                // role_found, location_found, format_found, move_found
                                m_dicTagValid[iTagKey] = (tpl.Item1 && (tpl.Item2 >= I_MAX_CHECK_LOC) && tpl.Item3 && tpl.Item4);

                                // A valid tag is added to m_lTagsDone before its result state is
                                // checked. In parallel mode it is then skipped on later starts,
                                // even if it was rejected.
                                if (m_dicTagValid[iTagKey])
                                {
                                    m_lTagsDone.Add(iTagKey);
                                    if (!TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                                    {
                                        if (!TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                                        {
                                            // A tag marked ProcessedUnvalid by another step is not
                                            // promoted here. The tag mutex is requested last, so
                                            // it is taken only when the other conditions hold.
                                            if (
                                                (
                                                    !TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedUnvalid) ||
                                                    (TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.CurrentSmi == m_strKey)
                                                ) &&
                                                TagProductionController.getInstance().getTagFromKey(iTagKey).mutTag.WaitOne()
                                            )
                                            {
                                                // Each tag key is counted once through
                                                // m_lstrLastTagsOk, which a retried run keeps.
                                                // transformation goes up only on the first pass,
                                                // and the tag leaves m_lTagsId on every pass,
                                                // which is what ends the while loop.
                                                if (null != m_lstrLastTagsOk && !m_lstrLastTagsOk.Contains(iTagKey))
                                                {
                                                    m_lstrLastTagsOk.Add(iTagKey);
                                                    TagProductionController.getInstance().getTagFromKey(iTagKey).transformation++;
                                                }
                                                m_lTagsId.Remove(iTagKey);
                                                TagProductionController.getInstance().getTagFromKey(iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedValid;
                                                TagProductionController.getInstance().getTagFromKey(iTagKey).mutTag.ReleaseMutex();
                                            }
                                        }
                                    }
                                }
                            }
                            // workaround to mark as valid the tag once the tester is enable but there's no openness
                            // in the state machine
                            else if (ProductionController.getInstance().getAutomaticTester())
                            {
                                // Walks backwards because matching tags are removed from m_lTagsId
                                // during the loop. Every remaining tag takes this packet as its
                                // value and is marked valid, without any sensor check.
                                for(int iCounter = m_lTagsId.Count - 1; iCounter >= 0; iCounter--)
                                {
                                    int iKeyTmp = m_lTagsId[iCounter];
                                    m_lTagsDone.Add(iKeyTmp);
                                    m_dicTagValue[iKeyTmp] = wdi;
                                    m_dicTagValid[iKeyTmp] = true;
                                    if (!TagProductionController.getInstance().getTagFromKey(iKeyTmp).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                                    {
                                        if (!TagProductionController.getInstance().getTagFromKey(iKeyTmp).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                                        {
                                            if (
                                                (
                                                    !TagProductionController.getInstance().getTagFromKey(iKeyTmp).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedUnvalid) ||
                                                    (TagProductionController.getInstance().getTagFromKey(iKeyTmp).prodResult.CurrentSmi == m_strKey)
                                                )
                                            )
                                            {
                                                if (TagProductionController.getInstance().getTagFromKey(iKeyTmp).mutTag.WaitOne())
                                                {
                                                    if (null != m_lstrLastTagsOk && !m_lstrLastTagsOk.Contains(iKeyTmp))
                                                    {
                                                        m_lstrLastTagsOk.Add(iKeyTmp);
                                                        TagProductionController.getInstance().getTagFromKey(iKeyTmp).transformation++;
                                                    }
                                                    m_lTagsId.Remove(iKeyTmp);
                                                    TagProductionController.getInstance().getTagFromKey(iKeyTmp).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedValid;
                                                    TagProductionController.getInstance().getTagFromKey(iKeyTmp).mutTag.ReleaseMutex();
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // After each packet removed from the queue, a snapshot is built in
                            // m_dicTagValid order: keys, flags and sensor texts, with an empty
                            // string for a tag without data. New lists are built each time, so the
                            // copy handed to the progress handler is not changed by later passes.
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Tag : {0}", iTagKey)));
                            List<int> liTagsKey = new List<int>();
                            List<bool> liTagsKeyState = new List<bool>();
                            List<string> liTagsData = new List<string>();
                            int iCountValue = 0;
                            foreach (KeyValuePair<int, bool> kvp in m_dicTagValid)
                            {
                                if (kvp.Value)
                                {
                                    iCountValue++;
                                }
                                liTagsKey.Add(kvp.Key);
                                liTagsKeyState.Add(kvp.Value);
                                if (m_dicTagValue.ContainsKey(kvp.Key))
                                {
                                    if (null != m_dicTagValue[kvp.Key] && null != m_dicTagValue[kvp.Key].StrSensorData)
                                    {
                                        liTagsData.Add(m_dicTagValue[kvp.Key].StrSensorData);
                                    }
                                    else
                                    {
                                        liTagsData.Add(string.Empty);
                                    }
                                }
                                else
                                {
                                    liTagsData.Add(string.Empty);
                                }
                            }

                            // The tuple also carries the step configuration title resource.
                            // M_worker_ProgressChanged forwards it to onReportProgress.
                            m_worker.ReportProgress((iCountValue / liTagsKey.Count), new Tuple<List<int>, List<bool>, List<string>, string>(liTagsKey, liTagsKeyState, liTagsData, LanlaDor.Properties.Resources.SmiWirepasRecord_Step_Configuration));
                        }
                        additionnalDevicesSynchro.ReleaseMutex();
                    }
                    // Checked after the mutex is released, so a cancelled run does not hold the
                    // queue. Cancellation makes the result false.
                    if (m_worker.CancellationPending)
                    {
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Process detect a cancellation, leaving the processing thread", LogEventType.Warning));
                        e.Cancel = true;
                        bResult = false;
                        break;
                    }

                    // To prevent deadlock
                    if (m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
                    {
                        // Adds 50 ms per pass in parallel mode and counts the pass toward
                        // I_MAX_PARALLEL_TIMEOUT.
                        System.Threading.Thread.Sleep(50);
                        iTimeOutWle++;
                        if (I_MAX_PARALLEL_TIMEOUT <= iTimeOutWle)
                        {
                            break;
                        }
                    }
                    // Pauses one second between passes, which also sets the pace at which the
                    // queue is drained.
                    System.Threading.Thread.Sleep(1000);
                }

                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
            }
            catch (Exception ex)
            {
                // Any exception ends the loop. It is logged as an error, the result becomes false,
                // and the close event is still logged.
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Wirepas Record Failed : {0}", ex.Message), LogEventType.Error));
                bResult = false;
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
            }

            // Read by M_worker_RunWorkerCompleted unless the run was cancelled, in which case
            // Cancelled decides the result.
            e.Result = bResult;
        }
    }
}
