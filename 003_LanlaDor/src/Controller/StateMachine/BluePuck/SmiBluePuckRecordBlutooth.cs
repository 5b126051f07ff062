/*
 * Runs a production step that listens for Bluetooth advertising frames, matches each frame to a
 * tag of the current batch, checks the frame's sensor values against a configured expectation and
 * marks a tag valid once it has delivered enough frames. StartProcess builds the tag list and
 * counters, subscribes to either a Bluetooth microservice or an advertising flow, and starts a
 * BackgroundWorker. The event handlers sort incoming frames into an accepted queue and a rejected
 * queue under a shared mutex, and the worker drains both queues, updating per-tag counts and
 * validity and reporting progress until the total expected frame count is reached or cancellation
 * is requested. The completion handler unsubscribes, settles the result of each tag that did not
 * end valid, and either replays a start that found the worker busy or reports completion. In
 * parallel mode a one-shot timer cancels the run when its timeout elapses.
 */
using JalnotorCommunicationLibrary.Microservices.Communication;
using LanlaDor.Controller.Communication.Actionners;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachineUpdate;
using static LanlaDor.Controller.StateMachineUpdate.ProdResult;
using LanlaDor.Model.JalnotorTags.Bluetooth;
using LanlaDor.Model.Production;
using LanlaDor.Views.Production.StatesConfiguration;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Xml.Serialization;

namespace LanlaDor.Controller.StateMachine.BluePuck
{
    /// <summary>
    /// Per-run state lives in the fields at the end of the class; each StartProcess clears the
    /// frame queues, while the tag list and counters are cleared only outside parallel mode.
    /// </summary>
    [Serializable]
    public class SmiBluePuckRecordBlutooth : StateMachineItem
    {
        #region Private Properties

        /// <summary>
        /// Default number of frames each tag must deliver; used until an expectation with
        /// UiMaxAdvertisingExpected above zero replaces it.
        /// </summary>
        private const int I_MAX_ADVERTISING_EXPECTED = 5;
        /// <summary>
        /// Tag-type keys, in English and French, listed among the keys that the sensor check skips.
        /// </summary>
        private const string KEY_TAG_TYPE = "Tag Type";
        private const string KEY_TAG_TYPE_FR = "Type du Tag";
        /// <summary>
        /// Statistics key whose manufacturer identifier is compared, after a prefix is trimmed,
        /// with the tag's configured manufacturer value.
        /// </summary>
        private const string KEY_MFR_ID = "AdvertisingValue_MFR_ID";
        /// <summary>
        /// Label reported to the UI for a rejected frame from which no identifier could be taken.
        /// </summary>
        private const string TAG_NO_NAME = "No Named Device";
        /// <summary>
        /// Parallel-mode timeout in milliseconds, the unit System.Timers.Timer.Interval uses, so
        /// 30000 is 30 seconds.
        /// </summary>
        private const int I_PARALLEL_TIMEOUT = 30000;

        /// <summary>
        /// Frames accepted in the current run across all tags; DoWork resets it and loops until it
        /// reaches m_iMaxRecordsAllTags.
        /// </summary>
        private int m_iNumberAdvertisingValid;
        /// <summary>
        /// Set when the mapped communication object is a Bluetooth microservice;
        /// unsubscribeConnection uses it to choose which source to detach.
        /// </summary>
        private BluetoothMicroservice bleMs;

        /// <summary>
        /// Which identifier of a frame (local name, UUID, major, minor, NID or BID) is compared
        /// with each tag's main BLE increment; read again at each start.
        /// </summary>
        private EnuIncrementalVariable eIncrement;

        /// <summary>
        /// Setting it also makes the expectation the current state object, so both fields refer to
        /// the same value.
        /// </summary>
        public BleSensorExpectation MainExpectation
        {
            get { return m_mainExpectation; }
            set
            {
                m_mainExpectation = value;
                m_oCurrentStateObject = value;
            }
        }

        /// <summary>
        /// Statistics keys that the sensor check skips: they get neither a special test nor a range
        /// test.
        /// </summary>
        private List<string> LForbidenKeys = new List<string> { AdvertisingTools.KEY_EDDYSTONE_BID, AdvertisingTools.KEY_EDDYSTONE_NID, AdvertisingTools.KEY_IBEACON_MAJOR, AdvertisingTools.KEY_IBEACON_MINOR, AdvertisingTools.KEY_IBEACON_UUID, AdvertisingTools.KEY_DO, KEY_TAG_TYPE, KEY_TAG_TYPE_FR };

        #endregion Private Properties

        /********************* Constructor *********************/

        #region Constructor

        public SmiBluePuckRecordBlutooth()
        {
            // Field initializers have already run, so the expectation is the default instance and
            // the per-tag count is 5 at this point.
            initializeComponents();
        }

        /// <summary>
        /// Builds a step from another one: the map item goes through ToolsMapping.clone, the
        /// transition configuration through its copy constructor when present, and the expectation
        /// is assigned directly from the source.
        /// </summary>
        public SmiBluePuckRecordBlutooth(SmiBluePuckRecordBlutooth smi)
        {
            initializeComponents();
            m_oMapItem = ToolsMapping.clone(smi.OMapItem);
            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
            m_mainExpectation = smi.MainExpectation;
            OCurrentStateObject = m_mainExpectation;

            // Only a positive count replaces the default, so an expectation with 0 leaves 5 frames
            // per tag.
            if ((smi.MainExpectation != null) && (smi.MainExpectation.UiMaxAdvertisingExpected > 0))
            {
                m_iMaxrecordsExpected = smi.MainExpectation.UiMaxAdvertisingExpected;
            }
        }

        #endregion Constructor

        /********************* Public methods *********************/

        #region Public methods

        private void initializeComponents()
        {
            // Shared by both constructors; sets the step type, the step action and the 10000 ms
            // wait that DoWork uses in parallel mode when no frame is expected.
            updateType(EnuStateMachineStepsAvailable.BluePuckRecordBluetooth);
            // m_mainExpectation is still the field-initialized default here; the copy constructor
            // and setConfig replace it later.
            m_oCurrentStateObject = m_mainExpectation;
            m_eStepAction = EnuTagTransformation.TagTransformation;
            I_PARALLEL_SLEEP_TILE = 10000;
        }

        /// <summary>
        /// Accepts either the BLE sensor configuration control itself or, through base.setConfig, a
        /// next-steps association control that embeds one; in both cases the values become the
        /// expectation and, when positive, the per-tag frame count.
        /// </summary>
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
                // Other controls are handled by the base class first; an embedded sensor
                // configuration, if any, is then read on top.
                base.setConfig(obj);
                if (obj is UcSmcProdNextStepsAssociation)
                {
                    object o = (obj as UcSmcProdNextStepsAssociation).getComponent(typeof(UcSmcProdStateRecordBleSensorConfiguration));
                    if ((o != null) && (o is UcSmcProdStateRecordBleSensorConfiguration))
                    {
                        object oValue = (o as UcSmcProdStateRecordBleSensorConfiguration).getValues();
                        if (oValue is BleSensorExpectation)
                        {
                            m_mainExpectation = oValue as BleSensorExpectation;
                            if (m_mainExpectation.UiMaxAdvertisingExpected > 0)
                            {
                                m_iMaxrecordsExpected = m_mainExpectation.UiMaxAdvertisingExpected;
                            }
                            OCurrentStateObject = m_mainExpectation;
                        }
                    }
                }
            }
            // Raised on every call, even when obj matched neither control and nothing changed.
            onNotifyChanged();
        }

        /// <summary>
        /// Prepares a run and starts the worker; returns I_ERROR_OK, or
        /// I_ERROR_WORKER_BUSY_CANCEL_FAILED when the previous run is still busy, in which case the
        /// start is replayed by M_worker_RunWorkerCompleted.
        /// </summary>
        public override int StartProcess()
        {
            /********************* PARRALLEL INIT TIMMER ********************/

            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                // Statistics are created only outside parallel mode, so a parallel step records
                // its time only when the current statistics key happens to be its own.
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }

            /*****************************************************************/

            if (m_mainExpectation != null && m_mainExpectation.UiMaxAdvertisingExpected > 0)
            {
                // Read again at each start so an expectation changed after construction takes
                // effect.
                m_iMaxrecordsExpected = m_mainExpectation.UiMaxAdvertisingExpected;
            }

            // The list of tags already credited is kept while the step is active from an earlier
            // run, so a repeated start does not raise a tag's transformation count a second time.
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active) && !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                m_lstrLastTagsOk.Clear();
            }
            // Frames queued during an earlier run are dropped.
            lDevicesUpdate.Clear();
            lDevicesRejected.Clear();

            // In parallel mode the tag list, counts, last values and validity persist across
            // starts, so tags from earlier starts keep their counts.
            if (!m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
            {
                m_lTagsId.Clear();
                m_dicDataValid.Clear();
                m_dicRecords.Clear();
                m_dicLastValues.Clear();
            }

            // A fresh flow with the single-frame handler attached; subscribeConnection replaces it
            // when no microservice is mapped.
            bleFlow = new BluetoothAdvertisingFlow();
            bleFlow.evReportProgress += BleFlow_evReportProgress;

            // The frame handler reads eIncrement, so it is set before subscribeConnection attaches
            // that handler.
            eIncrement = ProductionController.getInstance().getMainIncrementalVariable();

            m_eStateRunning = EnuStateRunning.state_running;
            // Handlers are removed before being added so that repeated starts on the same worker
            // attach each one only once.
            m_worker.DoWork -= M_worker_DoWork;
            m_worker.ProgressChanged -= M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted -= M_worker_RunWorkerCompleted;

            m_worker.DoWork += M_worker_DoWork;
            m_worker.ProgressChanged += M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted += M_worker_RunWorkerCompleted;
            // Both flags are needed, otherwise ReportProgress and CancelAsync throw
            // InvalidOperationException.
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            // Tags come only from a parent container whose repeat condition is Batch; otherwise no
            // tag is added, so outside parallel mode the list is empty and the total expected is
            // 0.
            if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
            {
                if (((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch)))
                {
                    foreach (int iKeyTag in (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys)
                    {
                        // Tags rejected by code or by user are left out of the run.
                        if (!TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode)
                            && !TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser))
                        {
                            // The Contains check avoids duplicate-key exceptions on the
                            // dictionaries when parallel mode kept the tag from an earlier start.
                            if (!m_lTagsId.Contains(iKeyTag))
                            {
                                m_lTagsId.Add(iKeyTag);
                                m_dicRecords.Add(iKeyTag, 0);
                                m_dicLastValues.Add(iKeyTag, new DmCommonClassLibrary.Model.Bluetooth.BleDevice());
                                m_dicDataValid.Add(iKeyTag, true);
                            }
                        }
                    }
                }
            }

            // Total frames the worker waits for, e.g. 5 per tag with 4 tags gives 20.
            m_iMaxRecordsAllTags = (m_iMaxrecordsExpected * m_lTagsId.Count);

            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics.ITags = m_lTagsId.Count;
            }

            // Listeners receive the flow created above; when no microservice is mapped,
            // subscribeConnection then replaces bleFlow with another instance.
            onStartedProgress(bleFlow);
            subscribeConnection();

            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                // The completion handler sees this flag and starts the worker again instead of
                // reporting completion.
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // One-shot timer: after 30 s it calls onCompletedTimer, which cancels the worker.
            if (m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
            {
                m_parallelTimer.Interval = I_PARALLEL_TIMEOUT;
                m_parallelTimer.AutoReset = false;
                m_parallelTimer.Elapsed += onCompletedTimer;
                m_parallelTimer.Enabled = true;
            }

            // DoWork runs on a thread-pool thread while frames keep arriving through the event
            // handlers.
            m_worker.RunWorkerAsync();
            return StateMachineErrors.I_ERROR_OK;
        }

        public override bool isConditionSucceed()
        {
            // False from the start of DoWork until the run completes or the parallel timer fires.
            return m_bConditionMet;
        }

        /// <summary>
        /// Only requests cancellation: DoWork sees CancellationPending at the end of its next loop
        /// pass, and the settling of tag results happens later in M_worker_RunWorkerCompleted.
        /// Always returns I_ERROR_OK.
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

        #endregion Public methods

        /********************* Private methods *********************/

        #region Private Methods

        private Tuple<bool, bool> checkSensorDataValidity(DmCommonClassLibrary.Model.Bluetooth.BleDevice lastValues, int tagKey)
        {
            // Returns (valid, format ok): (false, false) when the frame's key set does not fit the
            // target tag format, otherwise (result of the key checks, true), since bPass is never
            // set to false after this.
            bool bReturn = true;
            bool bPass = true;
            // A fresh statistics object per call, fed only with this frame.
            BleStatisticsData lBleStatisticsData = new BleStatisticsData();
            lBleStatisticsData.update(lastValues);
            List<string> lstrStatisticKeys = lBleStatisticsData.getAvailableKeys();
            // A format mismatch ends the check before any value is tested.
            if (!checkFormatKeys(lstrStatisticKeys))
            {
                return new Tuple<bool, bool>(false, false);
            }
            foreach (string skey in lstrStatisticKeys)
            {
                LanlaDor.Model.Mathematics.StatisticItem statItem = lBleStatisticsData.getStatistics(skey);
                // Keys matching the level-counter text are tested only when they also match the
                // counter text; other level-counter keys get neither the counter test nor a range
                // test.
                if (isLevelCounter(skey))
                {
                    if (isCounter(skey))
                    {
                        uint iMaxCountExpected = MainExpectation.UiMagMovMaxCount;
                        bool bThresholdOk = false;
                        // The frame passes when the current count is at least UiMagMovMaxCount,
                        // e.g. expected 3 with a current value of 5 passes, with 2 fails.
                        if (iMaxCountExpected <= (uint)statItem.DCurrentValue)
                        {
                            bThresholdOk = true;
                        }
                        bReturn &= bThresholdOk;
                        bPass = true;
                    }
                }
                else if (skey.Equals(KEY_MFR_ID))
                {
                    JalnotorBaseData lEbd = new JalnotorBaseData();
                    // Skipped, leaving the result unchanged, when the JSON does not parse or
                    // carries no manufacturer identifier.
                    if (lEbd.fromJson(lastValues.jalnotor_base_object_json) && lEbd.identification.manufacturerId != null)
                    {
                        TagBleBase300 lTagBleBase = (TagProductionController.getInstance().getTagFromKey(tagKey).config as TagBleBase300);
                        if (lTagBleBase != null)
                        {
                            // Everything up to the first space plus the next two characters is
                            // cut, dashes are removed and the rest is compared in lower case; e.g.
                            // "abc 0x12-34" becomes "1234".
                            bReturn &= lTagBleBase.properties.MfrID.value.ToString().ToLower().Equals
                                (lEbd.identification.manufacturerId.Remove(0, lEbd.identification.manufacturerId.IndexOf(' ') + 3).Replace("-", "").ToLower());
                        }
                        else
                        {
                            // Tags configured with the Elason base type compare their manufacturer
                            // data number the same way; a tag of neither type is not checked on
                            // this key.
                            TagElasonBase lTagBleLul = (TagProductionController.getInstance().getTagFromKey(tagKey).config as TagElasonBase);

                            if (lTagBleLul != null)
                            {
                                bReturn &= lTagBleLul.properties.manufacturer_data_number.value.ToString().ToLower().Equals
                                (lEbd.identification.manufacturerId.Remove(0, lEbd.identification.manufacturerId.IndexOf(' ') + 3).Replace("-", "").ToLower());
                            }
                        }
                    }
                }
                else if (skey.Equals(AdvertisingTools.KEY_MANUF_ID))
                {
                    // Same comparison as for KEY_MFR_ID, but against the manufacturer identifier
                    // as received, without trimming.
                    JalnotorBaseData lEbd = new JalnotorBaseData();
                    if (lEbd.fromJson(lastValues.jalnotor_base_object_json) && lEbd.identification.manufacturerId != null)
                    {
                        TagBleBase300 lTagBleBase = (TagProductionController.getInstance().getTagFromKey(tagKey).config as TagBleBase300);
                        if (lTagBleBase != null)
                        {
                            bReturn &= lTagBleBase.properties.MfrID.value.ToString().ToLower().Equals(lEbd.identification.manufacturerId.ToString().ToLower());
                        }
                        else
                        {
                            TagElasonBase lTagBleLul = (TagProductionController.getInstance().getTagFromKey(tagKey).config as TagElasonBase);

                            if (lTagBleLul != null)
                            {
                                bReturn &= lTagBleLul.properties.manufacturer_data_number.value.ToString().ToLower().Equals(lEbd.identification.manufacturerId.ToString().ToLower());
                            }
                        }
                    }
                }
                else if (skey.Equals(AdvertisingTools.KEY_PROXIR_INTEGRITY))
                {
                    JalnotorBaseData lEbd = new JalnotorBaseData();
                    if (lEbd.fromJson(lastValues.jalnotor_base_object_json))
                    {
                        if (lEbd?.sensor?.proxir != null)
                        {
                            // The frame passes only when the integrity flag is false; a missing
                            // proxir section leaves the result unchanged.
                            bool bIntegrityOk = lEbd.sensor.proxir.integrity;
                            bReturn &= !bIntegrityOk;
                        }
                    }
                }
                else if (!LForbidenKeys.Contains(skey))
                {
                    // Bounds are exclusive: with DTempMin 20 and DTempMax 30, a minimum of exactly
                    // 20 fails. Keys without configured bounds get the full double range.
                    Tuple<double, double> range = getRange(skey);
                    bool bInRangeMin = (statItem.DMinValue > range.Item1) ? true : false;
                    bool bInRangeMax = (statItem.DMaxValue < range.Item2) ? true : false;
                    bReturn &= (bInRangeMin & bInRangeMax);
                }
            }
            return new Tuple<bool, bool>(bReturn, bPass);
        }

        /// <summary>
        /// Records which kinds of value keys the frame carries and requires exactly the set that
        /// fits the current target tag format; keys outside these kinds, such as RSSI, do not
        /// affect the result.
        /// </summary>
        private bool checkFormatKeys(List<string> strKeys)
        {
            bool bIsCounter = false;
            bool bAnalog = false;
            bool bAccX = false;
            bool bAccY = false;
            bool bAccZ = false;
            bool bHum = false;
            bool bTemp = false;
            // The target format comes from the current production information, not from the
            // individual tag.
            EnuTagBleFormat eTagBLeFMT = ProductionController.getInstance().CurrentInfo.Informations.TagBluetoothEntry.ETagTargetType;

            if (strKeys.Any(x => isCounter(x)))
            {
                bIsCounter = true;
            }
            if (strKeys.Any(x => x.Equals(AdvertisingTools.getKeyAnalog())))
            {
                bAnalog = true;
            }
            if (strKeys.Any(x => x.Equals(AdvertisingTools.getKeyAngX())))
            {
                bAccX = true;
            }
            if (strKeys.Any(x => x.Equals(AdvertisingTools.getKeyAngY())))
            {
                bAccY = true;
            }
            if (strKeys.Any(x => x.Equals(AdvertisingTools.getKeyAngZ())))
            {
                bAccZ = true;
            }
            if (strKeys.Any(x => x.Equals(AdvertisingTools.getKeyHumidity())))
            {
                bHum = true;
            }
            if (strKeys.Any(x => x.Equals(AdvertisingTools.getKeyTemperature())))
            {
                bTemp = true;
            }
            // A health-thermometer key also counts as temperature.
            if (strKeys.Any(x => x.Equals(AdvertisingTools.getKeyHealthThermometer())))
            {
                bTemp = true;
            }
            // Counter-only formats: e.g. an LUL frame that carries both a counter and a
            // temperature key fails.
            if (eTagBLeFMT.Equals(EnuTagBleFormat.LUL) ||
                eTagBLeFMT.Equals(EnuTagBleFormat.LULs) ||
                eTagBLeFMT.Equals(EnuTagBleFormat.LULd) ||
                eTagBLeFMT.Equals(EnuTagBleFormat.MTD) ||
                eTagBLeFMT.Equals(EnuTagBleFormat.IMID))
            {
                return bIsCounter && !bAnalog && !bAccX && !bAccY && !bAccZ && !bHum && !bTemp;
            }
            else if (eTagBLeFMT.Equals(EnuTagBleFormat.MTE))
            {
                return !bIsCounter && bAnalog && !bAccX && !bAccY && !bAccZ && !bHum && !bTemp;
            }
            else if (eTagBLeFMT.Equals(EnuTagBleFormat.FFT))
            {
                // FFT needs all three angle keys together and none of the other kinds.
                return !bIsCounter && !bAnalog && bAccX && bAccY && bAccZ && !bHum && !bTemp;
            }
            else if (eTagBLeFMT.Equals(EnuTagBleFormat.EskyOld))
            {
                return !bIsCounter && !bAnalog && !bAccX && !bAccY && !bAccZ && bHum && bTemp;
            }
            else if (eTagBLeFMT.Equals(EnuTagBleFormat.Base) ||
                eTagBLeFMT.Equals(EnuTagBleFormat.CMD_BLE_APC) ||
                eTagBLeFMT.Equals(EnuTagBleFormat.CMD_BLE_ASC) ||
                eTagBLeFMT.Equals(EnuTagBleFormat.PTD) ||
                eTagBLeFMT.Equals(EnuTagBleFormat.PTE))
            {
                return !bIsCounter && !bAnalog && !bAccX && !bAccY && !bAccZ && !bHum && bTemp;
            }
            else
            {
                // Any other format accepts a frame only when none of the tracked keys is present.
                return !bIsCounter && !bAnalog && !bAccX && !bAccY && !bAccZ && !bHum && !bTemp;
            }
        }

        /// <summary>
        /// Case-insensitive substring test: true when the key text occurs inside the level-counter
        /// key text, so a shorter key contained in it also matches, and an empty key always
        /// matches.
        /// </summary>
        private bool isLevelCounter(string key)
        {
            if (AdvertisingTools.getKeyLevelCounter().ToLower().Contains(key.ToLower()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same substring rule, applied to the counter key text.
        /// </summary>
        private bool isCounter(string key)
        {
            if (AdvertisingTools.getKeyCounter().ToLower().Contains(key.ToLower()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the (min, max) bounds from the expectation for known value keys; temperature and
        /// health thermometer share the temperature bounds, and any other key gets double.MinValue
        /// to double.MaxValue.
        /// </summary>
        public Tuple<double, double> getRange(string key)
        {
            double dRangeMin = double.MinValue;
            double dRangeMax = double.MaxValue;
            if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyTemperature()))
            {
                dRangeMin = MainExpectation.DTempMin;
                dRangeMax = MainExpectation.DTempMax;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyRssi()))
            {
                dRangeMin = MainExpectation.DMinRssi;
                dRangeMax = MainExpectation.DMaxRssi;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyHealthThermometer()))
            {
                dRangeMin = MainExpectation.DTempMin;
                dRangeMax = MainExpectation.DTempMax;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyHumidity()))
            {
                dRangeMin = MainExpectation.DRhumidityMin;
                dRangeMax = MainExpectation.DRhumidityMax;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyAngX()))
            {
                dRangeMin = MainExpectation.DXMin;
                dRangeMax = MainExpectation.DXMax;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyAngY()))
            {
                dRangeMin = MainExpectation.DYMin;
                dRangeMax = MainExpectation.DYMax;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyAngZ()))
            {
                dRangeMin = MainExpectation.DZMin;
                dRangeMax = MainExpectation.DZMax;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyAnalog()))
            {
                dRangeMin = MainExpectation.DAnaMin;
                dRangeMax = MainExpectation.DAnaMax;
            }
            else if (key.Equals(JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Data.AdvertisingTools.getKeyProxirDistance()))
            {
                dRangeMin = MainExpectation.DProxirMin;
                dRangeMax = MainExpectation.DProxirMax;
            }
            return new Tuple<double, double>(dRangeMin, dRangeMax);
        }

        /// <summary>
        /// The communication object named by the map item decides the source: a Bluetooth
        /// microservice delivers batches to Ble_evReportProgress, and anything else falls back to a
        /// new advertising flow subscribed under that name.
        /// </summary>
        public void subscribeConnection()
        {
            bool bUsingMicroservice = false;
            string strObjectName = m_oMapItem.StrObjectName;
            MsCommunication lMsCom = MsCommunicationController.getinstance().get(strObjectName);
            if (lMsCom is BluetoothMicroservice)
            {
                bleMs = lMsCom as BluetoothMicroservice;
                bUsingMicroservice = true;

                // The handler is attached only when listening started; on failure a warning is
                // logged and bUsingMicroservice stays true, so there is no fallback to the
                // advertising flow.
                if (bleMs.startListeningAsync())
                {
                    bleMs.evReportProgress += Ble_evReportProgress;
                }
                else
                {
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Failure during microservice start listening : {0}", GetType()), LogEventType.Warning));
                }
            }

            if (!bUsingMicroservice)
            {
                // Replaces the flow created in StartProcess.
                bleFlow = new BluetoothAdvertisingFlow();
                bleFlow.evReportProgress += BleFlow_evReportProgress;
                bleFlow.subscribeConnection(strObjectName);
            }
        }

        /// <summary>
        /// Reverses subscribeConnection: the microservice only loses the handler, with no stop call
        /// made on it, while the flow is unsubscribed and dropped.
        /// </summary>
        public void unsubscribeConnection()
        {
            if (bleMs != null)
            {
                bleMs.evReportProgress -= Ble_evReportProgress;
            }
            else
            {
                if (bleFlow != null)
                {
                    bleFlow.unsubscribeConnection();
                    bleFlow.evReportProgress -= BleFlow_evReportProgress;
                    bleFlow = null;
                }
            }
        }

        /// <summary>
        /// Batches from the microservice are split into single frames, and each frame takes the
        /// queue mutex on its own.
        /// </summary>
        private void Ble_evReportProgress(object sender, List<DmCommonClassLibrary.Model.Bluetooth.BleDevice> ldevices)
        {
            foreach (DmCommonClassLibrary.Model.Bluetooth.BleDevice dev in ldevices)
            {
                BleFlow_evReportProgress(this, dev);
            }
        }

        /// <summary>
        /// Récupère les advertising détectés pour les attribuer au tags (en attente) en fonction de l'incrément utilisé
        /// </summary>
        private void BleFlow_evReportProgress(object sender, DmCommonClassLibrary.Model.Bluetooth.BleDevice device)
        {
            // WaitOne without a timeout blocks until the worker releases the mutex; the same
            // thread releases it below, as a Mutex requires.
            if (additionnalDevicesSynchro.WaitOne())
            {
                // In automatic-tester mode frames are not queued at all.
                if (!ProductionController.getInstance().getAutomaticTester())
                {
                    JalnotorBaseData ebd = new JalnotorBaseData();
                    // The parse result is ignored; when the identification field needed by
                    // eIncrement is missing, strTagId stays empty.
                    ebd.fromJson(device.jalnotor_base_object_json);
                    string strTagId = string.Empty;
                    if (eIncrement.Equals(EnuIncrementalVariable.name_ble))
                    {
                        strTagId = device.LocalName.ToString().ToLower();
                    }
                    else if (eIncrement.Equals(EnuIncrementalVariable.uuid) && ebd != null && ebd.identification?.uuid != null)
                    {
                        strTagId = ebd.identification.uuid.ToLower();
                    }
                    else if (eIncrement.Equals(EnuIncrementalVariable.major) && ebd != null && ebd.identification?.major != null)
                    {
                        strTagId = ebd.identification.major.ToLower();
                    }
                    else if (eIncrement.Equals(EnuIncrementalVariable.minor) && ebd != null && ebd.identification?.minor != null)
                    {
                        strTagId = ebd.identification.minor.ToLower();
                    }
                    else if (eIncrement.Equals(EnuIncrementalVariable.nid) && ebd != null && ebd.identification?.nid != null)
                    {
                        strTagId = ebd.identification.nid.ToLower();
                    }
                    else if (eIncrement.Equals(EnuIncrementalVariable.bid) && ebd != null && ebd.identification?.bid != null)
                    {
                        strTagId = ebd.identification.bid.ToLower();
                    }

                    // Matching is case-insensitive and the first waiting tag wins; a tag that
                    // already has all its frames is no longer in m_lTagsId, so its later frames
                    // are rejected.
                    if (m_lTagsId.Any(x => TagProductionController.getInstance().getMainBleIncrement(x).ToLower().Equals(strTagId.ToLower())))
                    {
                        int key = m_lTagsId.First(x => TagProductionController.getInstance().getMainBleIncrement(x).ToLower().Equals(strTagId.ToLower()));
                        // The identifier is queued with the frame so the worker can find the tag
                        // again when it dequeues it.
                        lDevicesUpdate.Add(new Tuple<DmCommonClassLibrary.Model.Bluetooth.BleDevice, string>(device, strTagId));
                        // The MAC address is associated with the tag on every matched frame,
                        // before any validation.
                        TagProductionController.getInstance().AssociateIdentifier(key, device.MacAdress);
                    }
                    else
                    {
                        // Unmatched frames, including those with an empty identifier, are queued
                        // only to be shown as rejected.
                        lDevicesRejected.Add(new Tuple<DmCommonClassLibrary.Model.Bluetooth.BleDevice, string>(device, strTagId));
                    }
                }
                additionnalDevicesSynchro.ReleaseMutex();
            }
        }

        #region BackgroundWorker Management

        /// <summary>
        /// Ends a run: detaches the frame source, stops the timer, settles tag results, updates the
        /// step state and then either replays a busy start or reports completion.
        /// </summary>
        private void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            unsubscribeConnection();

            m_parallelTimer.Stop();

            bool res = false;
            // Cancelled is checked first because reading Result of a cancelled run throws; a
            // cancelled run therefore counts as failed.
            if (e != null)
            {
                if (e.Cancelled)
                {
                    res = false;
                }
                else if (e.Result != null)
                {
                    res = (bool)e.Result;
                }
            }

            List<Tuple<int, bool>> lTagsRecoverFromradio = new List<Tuple<int, bool>>();
            List<int> lSuspendedTags = new List<int>();
            foreach (KeyValuePair<int, int> kvpTagRecord in m_dicRecords)
            {
                bool bTagRecicleOk = false;
                // Each tag is reported with whether its count exactly equals the per-tag target,
                // e.g. 5 of 5 gives true, 3 of 5 false.
                lTagsRecoverFromradio.Add(new Tuple<int, bool>(kvpTagRecord.Key, (kvpTagRecord.Value.Equals(m_iMaxrecordsExpected))));
                int iTagkey = kvpTagRecord.Key;
                //si l etape est parallele, je regarde si la condition test est vrai...
                if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
                {
                    // When the parent container's condition has succeeded, tags still on this step
                    // and not valid are rejected by code and listed as suspended; otherwise they
                    // end as processed invalid.
                    if (((ProductionController.getInstance().isStepKeyContained(m_strKeyParent) &&
                        ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer) &&
                        (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed()))
                    {
                        if (TagProductionController.getInstance().getTagFromKey(iTagkey).prodResult.CurrentSmi == m_strKey
                            && TagProductionController.getInstance().getTagFromKey(iTagkey).prodResult.ResultState !=
                            EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            TagProductionController.getInstance().getTagFromKey(iTagkey).mutTag.WaitOne();
                            bTagRecicleOk = true;
                            TagProductionController.getInstance().getTagFromKey(iTagkey).prodResult.ResultState =
                            EnuProdResultState.RejectedByCode;
                            lSuspendedTags.Add(iTagkey);
                        }
                    }
                    else
                    {
                        if (TagProductionController.getInstance().getTagFromKey(iTagkey).prodResult.CurrentSmi == m_strKey
                            && TagProductionController.getInstance().getTagFromKey(iTagkey).prodResult.ResultState !=
                            EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            TagProductionController.getInstance().getTagFromKey(iTagkey).mutTag.WaitOne();
                            bTagRecicleOk = true;
                            TagProductionController.getInstance().getTagFromKey(iTagkey).prodResult.ResultState =
                                EnuProdResultState.ProcessedUnvalid;
                        }
                    }
                }
                else if (EnuParallelStateMachine.Main == m_eParallelStateMachine
                    || EnuParallelStateMachine.Both == m_eParallelStateMachine)
                {
                    // Main or Both: a tag whose current step is no longer this one is set invalid
                    // under its mutex; a tag still on this step is set invalid only when it did
                    // not end valid, without taking the mutex.
                    if (TagProductionController.getInstance().getTagFromKey(iTagkey).prodResult.CurrentSmi != m_strKey)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(iTagkey).mutTag.WaitOne();
                        bTagRecicleOk = true;
                        TagProductionController.getInstance().getTagFromKey(iTagkey).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                    }
                    else if (TagProductionController.getInstance().getTagFromKey(iTagkey).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(iTagkey).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                    }
                }
                // Releases the tag mutex taken in whichever branch set bTagRecicleOk.
                if (bTagRecicleOk) TagProductionController.getInstance().getTagFromKey(iTagkey).mutTag.ReleaseMutex();
            }

            if (lSuspendedTags.Count > 0)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("User Reject the current tags to be redone : {0}", String.Join(",", lSuspendedTags)), LogEventType.Warning));
            }

            // The step counts as finished whatever the outcome.
            m_bConditionMet = true;
            // A state already set to activeWithError above is kept as it is.
            if (m_eStateRunning.Equals(EnuStateRunning.state_running))
            {
                m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            updateRunningState(false);

            // A start request that found the worker busy is replayed here, once the previous run
            // has completed. That request subscribed once more, so one subscription is still
            // attached after the one detached above; the parallel timer stopped above is armed
            // again.
            if (m_bRestartProcess)
            {
                if (m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
                {
                    m_parallelTimer.Interval = I_PARALLEL_TIMEOUT;
                    m_parallelTimer.AutoReset = false;
                    // Detaching before attaching leaves a single Elapsed handler after the re-arm.
                    m_parallelTimer.Elapsed -= onCompletedTimer;
                    m_parallelTimer.Elapsed += onCompletedTimer;
                    m_parallelTimer.Enabled = true;
                }
                m_worker.RunWorkerAsync();
                m_bRestartProcess = false;
            }
            else
            {
                // Completion is reported only when no start is pending; a replayed run reports on
                // its own completion.
                onCompleted(res, lTagsRecoverFromradio);
            }

            // Step time is written only when the current statistics belong to this step.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        private void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Forwards worker reports: a percentage with the UI tuple, or -1 with either the
            // stopwatch or a rejected identifier.
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        private void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Measures the time until the first accepted frame or the first rejected batch; it is
            // never restarted, so it stops at most once per run.
            Stopwatch watch = new Stopwatch();
            watch.Start();
            // Marks every waiting tag Pending on this step, then loops over the queues under the
            // shared mutex until the accepted total reaches m_iMaxRecordsAllTags or cancellation
            // is requested; e.Result is false on cancellation or on an exception outside the
            // per-frame catch.
            m_bConditionMet = false;
            bool bres = true;
            try
            {
                //Boucle de verification pour indiquer que l'on reçoit des donneés...
                foreach (int iTagId in m_lTagsId)
                {
                    // Each tag is updated under its own mutex, which other steps reach through the
                    // same tag object.
                    if (TagProductionController.getInstance().getTagFromKey(iTagId).mutTag.WaitOne())
                    {
                        TagProductionController.getInstance().getTagFromKey(iTagId).prodResult.ResultState =
                        EnuProdResultState.Pending;

                        TagProductionController.getInstance().getTagFromKey(iTagId).prodResult.CurrentSmi = m_strKey;
                        TagProductionController.getInstance().getTagFromKey(iTagId).mutTag.ReleaseMutex();
                    }
                }

                //selon les attentes du client...je stop le traitement...
                m_iNumberAdvertisingValid = 0;

                // With nothing expected in parallel mode the worker waits I_PARALLEL_SLEEP_TILE
                // ms; the do-while body still runs once before the 0 < 0 test ends it.
                if (m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel) && m_iMaxRecordsAllTags == 0)
                {
                    Thread.Sleep(I_PARALLEL_SLEEP_TILE);
                }

                do
                {
                    // Each pass handles one accepted frame or the whole rejected queue, then
                    // releases the mutex so the handlers can queue more.
                    if (additionnalDevicesSynchro.WaitOne())
                    {
                        // Accepted frames take precedence; rejected ones are reported only when
                        // the accepted queue is empty.
                        if (lDevicesUpdate.Count > 0)
                        {
                            try
                            {
                                watch.Stop();
                                DmCommonClassLibrary.Model.Bluetooth.BleDevice device = lDevicesUpdate[0].Item1;
                                int tagKey = -1;

                                // The tag is looked up again because it may have reached its count
                                // and left m_lTagsId since the frame was queued; tagKey then stays
                                // -1.
                                if (m_lTagsId.Any(x => TagProductionController.getInstance().getMainBleIncrement(x).ToLower().Equals(lDevicesUpdate[0].Item2.ToLower())))
                                {
                                    tagKey = m_lTagsId.First(x => TagProductionController.getInstance().getMainBleIncrement(x).ToLower().Equals(lDevicesUpdate[0].Item2.ToLower()));
                                }

                                // Removed before processing, so a frame that throws below is not
                                // processed again.
                                lDevicesUpdate.RemoveAt(0);

                                if (m_lTagsId.Contains(tagKey))
                                {
                                    Tuple<bool, bool> bDataValid = checkSensorDataValidity(device, tagKey);
                                    // With checkSensorDataValidity as written, a frame is accepted
                                    // when its values pass or its key format mismatches; a
                                    // mismatch still counts but sets the tag's validity to false,
                                    // while a well-formed frame with an out-of-range value is not
                                    // counted.
                                    if (!bDataValid.Item2 || bDataValid.Item1)
                                    {
                                        m_dicDataValid[tagKey] &= (bDataValid.Item1 || bDataValid.Item2);
                                        ++m_iNumberAdvertisingValid;
                                        ++m_dicRecords[tagKey];
                                        m_dicLastValues[tagKey] = device;
                                        // Reaching the target removes the tag from the waiting
                                        // list, so later frames for it are no longer matched.
                                        if (m_dicRecords[tagKey] >= m_iMaxrecordsExpected)
                                        {
                                            m_lTagsId.Remove(tagKey);
                                            m_lTagsDone.Add(tagKey);

                                            // Both the running validity and this last frame must
                                            // pass; the tag is also skipped when rejected, or when
                                            // it is invalid from another step.
                                            if (m_dicDataValid[tagKey] && bDataValid.Item1)
                                            {
                                                if (!TagProductionController.getInstance().getTagFromKey(tagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode)
                                            && !TagProductionController.getInstance().getTagFromKey(tagKey).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser)
                                            && ((!TagProductionController.getInstance().getTagFromKey(tagKey).prodResult.ResultState.Equals(EnuProdResultState.ProcessedUnvalid)
                                            || TagProductionController.getInstance().getTagFromKey(tagKey).prodResult.CurrentSmi == m_strKey)))
                                                {
                                                    if (TagProductionController.getInstance().getTagFromKey(tagKey).mutTag.WaitOne())
                                                    {
                                                        // The credited list lets the transformation counter
                                                        // rise at most once per tag across repeated runs of
                                                        // this step.
                                                        if (m_lstrLastTagsOk != null && !m_lstrLastTagsOk.Contains(tagKey))
                                                        {
                                                            m_lstrLastTagsOk.Add(tagKey);
                                                            TagProductionController.getInstance().getTagFromKey(tagKey).transformation++;
                                                        }
                                                        TagProductionController.getInstance().getTagFromKey(tagKey).prodResult.ResultState =
                                                            EnuProdResultState.ProcessedValid;
                                                        TagProductionController.getInstance().getTagFromKey(tagKey).mutTag.ReleaseMutex();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (ProductionController.getInstance().getAutomaticTester())
                                {
                                    // Backward iteration lets tags be removed by index inside the
                                    // loop; each frame is credited to every waiting tag.
                                    for (int iI = (m_lTagsId.Count - 1); iI >= 0; --iI)
                                    {
                                        ++m_iNumberAdvertisingValid;
                                        ++m_dicRecords[m_lTagsId[iI]];
                                        m_dicLastValues[m_lTagsId[iI]] = device;
                                        if (m_dicRecords[m_lTagsId[iI]] >= m_iMaxrecordsExpected)
                                        {
                                            m_lTagsDone.Add(m_lTagsId[iI]);
                                            if (!m_dicDataValid[tagKey] || (!TagProductionController.getInstance().getTagFromKey(m_lTagsId[iI]).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode)
                                                && !TagProductionController.getInstance().getTagFromKey(m_lTagsId[iI]).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser)
                                                && ((!TagProductionController.getInstance().getTagFromKey(m_lTagsId[iI]).prodResult.ResultState.Equals(EnuProdResultState.ProcessedUnvalid))
                                            || TagProductionController.getInstance().getTagFromKey(m_lTagsId[iI]).prodResult.CurrentSmi == m_strKey)))
                                            {
                                                if (TagProductionController.getInstance().getTagFromKey(m_lTagsId[iI]).mutTag.WaitOne())
                                                {
                                                    if (m_lstrLastTagsOk != null && !m_lstrLastTagsOk.Contains(m_lTagsId[iI]))
                                                    {
                                                        m_lstrLastTagsOk.Add(m_lTagsId[iI]);
                                                        TagProductionController.getInstance().getTagFromKey(m_lTagsId[iI]).transformation++;
                                                    }
                                                    TagProductionController.getInstance().getTagFromKey(m_lTagsId[iI]).prodResult.ResultState =
                                                        EnuProdResultState.ProcessedValid;
                                                    TagProductionController.getInstance().getTagFromKey(m_lTagsId[iI]).mutTag.ReleaseMutex();
                                                }
                                            }
                                            m_lTagsId.Remove(m_lTagsId[iI]);
                                        }
                                    }
                                }

                                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.get(device));
                                string strCountState = string.Format("{0} / {1}", m_iNumberAdvertisingValid.ToString(), m_iMaxRecordsAllTags.ToString());

                                // Integer percentage of the total frames, e.g. 6 of 15 gives 40.
                                int iProgress = ((m_iNumberAdvertisingValid) * 100) / m_iMaxRecordsAllTags;

                                //Mise a jour de l'interface...
                                List<int> lUiTags = new List<int>();
                                List<DmCommonClassLibrary.Model.Bluetooth.BleDevice> lUidevices = new List<DmCommonClassLibrary.Model.Bluetooth.BleDevice>();
                                List<bool> lUiDone = new List<bool>();
                                List<bool> ldataValid = new List<bool>();
                                // The UI gets one entry per tag seen in this run, with its last
                                // frame, whether it is done and its validity.
                                foreach (KeyValuePair<int, DmCommonClassLibrary.Model.Bluetooth.BleDevice> kvp in m_dicLastValues)
                                {
                                    lUiTags.Add(kvp.Key);
                                    lUidevices.Add(kvp.Value);
                                    lUiDone.Add(!m_lTagsId.Contains(kvp.Key));
                                    if (m_dicDataValid.ContainsKey(kvp.Key))
                                    {
                                        ldataValid.Add(m_dicDataValid[kvp.Key]);
                                    }
                                    else
                                    {
                                        ldataValid.Add(false);
                                    }
                                }
                                // The lists are built fresh for each report, so the receiver does
                                // not read the dictionaries the worker keeps changing.
                                m_worker.ReportProgress(iProgress, new Tuple<List<int>, List<DmCommonClassLibrary.Model.Bluetooth.BleDevice>, List<bool>, List<bool>, string>(lUiTags, lUidevices, lUiDone, ldataValid, strCountState));
                            }
                            catch (Exception ex)
                            {
                                // A failing frame is logged and skipped, and the loop continues.
                                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Failure while processing an advertising frame : {0}", ex.Message), LogEventType.Warning));
                            }
                        }
                        else if (lDevicesRejected.Count > 0)
                        {
                            bool bRestartCron = false;
                            // The stopwatch is reported only if it was still running, that is,
                            // before any frame was accepted.
                            if (watch.IsRunning)
                            {
                                bRestartCron = true;
                                watch.Stop();
                            }
                            if (bRestartCron)
                            {
                                m_worker.ReportProgress(-1, watch);
                            }

                            foreach (Tuple<DmCommonClassLibrary.Model.Bluetooth.BleDevice, string> device in lDevicesRejected)
                            {
                                // An empty identifier is shown as TAG_NO_NAME.
                                if (device.Item2.Equals(string.Empty))
                                {
                                    m_worker.ReportProgress(-1, TAG_NO_NAME);
                                }
                                else
                                {
                                    m_worker.ReportProgress(-1, device.Item2);
                                }
                            }
                            lDevicesRejected.Clear();
                        }
                        additionnalDevicesSynchro.ReleaseMutex();
                    }
                    // Checked after the mutex is released, so the worker never leaves while
                    // holding it.
                    if (m_worker.CancellationPending == true)
                    {
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Process detect a cancellation, leaving the processing thread", LogEventType.Warning));
                        e.Cancel = true;
                        bres = false;
                        break;
                    }
                } while (m_iNumberAdvertisingValid < m_iMaxRecordsAllTags);
            }
            catch (Exception)
            {
                // An exception outside the per-frame catch, such as one from the tag updates
                // before the loop, ends the run as failed.
                bres = false;
            }

            // Not read by the completion handler when the run was cancelled.
            e.Result = bres;
        }

        private void onCompletedTimer(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread when the parallel timeout elapses: the condition is
            // reported met, the timer is disabled and the worker is asked to cancel, so the run
            // ends as cancelled.
            m_bConditionMet = true;
            m_parallelTimer.Enabled = false;
            cancel();
        }

        #endregion BackgroundWorker Management

        #endregion Private Methods

        #region Private Properties

        /// <summary>
        /// Tags still waiting for frames; it shrinks as tags reach their count, and both the frame
        /// handler and the worker match against it.
        /// </summary>
        private List<int> m_lTagsId = new List<int>();
        /// <summary>
        /// Guards lDevicesUpdate and lDevicesRejected between the frame handlers and the worker; a
        /// Mutex must be released by the thread that acquired it, which each user does within one
        /// method.
        /// </summary>
        private System.Threading.Mutex additionnalDevicesSynchro = new System.Threading.Mutex();
        /// <summary>
        /// First-in-first-out queue of matched frames with their identifier; the worker takes index
        /// 0 each time.
        /// </summary>
        private List<Tuple<DmCommonClassLibrary.Model.Bluetooth.BleDevice, string>> lDevicesUpdate = new List<Tuple<DmCommonClassLibrary.Model.Bluetooth.BleDevice, string>>();
        /// <summary>
        /// Unmatched frames waiting to be reported; the worker clears the whole list at once.
        /// </summary>
        private List<Tuple<DmCommonClassLibrary.Model.Bluetooth.BleDevice, string>> lDevicesRejected = new List<Tuple<DmCommonClassLibrary.Model.Bluetooth.BleDevice, string>>();
        /// <summary>
        /// Frames required per tag.
        /// </summary>
        private int m_iMaxrecordsExpected = I_MAX_ADVERTISING_EXPECTED;
        /// <summary>
        /// Frames required across all tags; StartProcess recomputes it as the per-tag target times
        /// the tag count.
        /// </summary>
        private int m_iMaxRecordsAllTags = I_MAX_ADVERTISING_EXPECTED;

        [XmlIgnore]
        private BluetoothAdvertisingFlow bleFlow = new BluetoothAdvertisingFlow();

        /// <summary>
        /// Tags that reached their frame count; the worker appends to it.
        /// </summary>
        private List<int> m_lTagsDone = new List<int>();
        /// <summary>
        /// Accepted frame count per tag, compared with the target at completion.
        /// </summary>
        private Dictionary<int, int> m_dicRecords = new Dictionary<int, int>();
        /// <summary>
        /// Last accepted frame per tag, sent to the UI.
        /// </summary>
        private Dictionary<int, DmCommonClassLibrary.Model.Bluetooth.BleDevice> m_dicLastValues = new Dictionary<int, DmCommonClassLibrary.Model.Bluetooth.BleDevice>();
        /// <summary>
        /// Running AND of frame validity per tag; starts true when the tag is added.
        /// </summary>
        private Dictionary<int, bool> m_dicDataValid = new Dictionary<int, bool>();
        /// <summary>
        /// Default expectation until setConfig or the copy constructor supplies one.
        /// </summary>
        private BleSensorExpectation m_mainExpectation = new BleSensorExpectation();
        /// <summary>
        /// Used only in parallel mode, as a one-shot timeout.
        /// </summary>
        private System.Timers.Timer m_parallelTimer = new System.Timers.Timer();

        #endregion Private Properties
    }
}
