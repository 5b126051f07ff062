/*
 * Records every validly produced tag of the current run in two places: a row of selected output
 * fields goes to the tag ID log, and a fixed 15-value parameter list goes to the production
 * database through HttpDBProductionCommand. Both happen on a background worker. StartProcess wires
 * the worker and fixes the transformation threshold. M_worker_DoWork walks the tag keys, builds
 * rows through getFields and the per-type field readers, builds database lists through
 * getSaveTagParameter, and counts sent and saved tags. M_worker_RunWorkerCompleted turns that
 * outcome into the step state, the completion event and the step statistics. The file and database
 * key lists persist across runs, so one instance writes a tag's row and saves it at most once.
 */
using LanlaDor.Controller.Communication.http;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.Production.Quuppa;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Common;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa;
using JalnotorTagClassLibrary.JalnotorTags.Elason;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using LanlaDor.Model.Production;
using SyvoMex.Log;
using LanlaDor.Views.Dialog.WizardSheet;
using LanlaDor.Properties;
using LanlaDor.Error;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Identifiants;
using Microsoft.Win32;

namespace LanlaDor.Controller.StateMachineUpdate.Common;

public class SmiDataBaseRecord : StateMachineItem
{
    /// <summary>
    /// Value of virtual_mac_address that GetVirtualMacAddress treats as unset. A tag carrying
    /// exactly this string gets no UseVirtualMacAddress call after its database save.
    /// </summary>
    private const string STR_DEFAULT_VIRTUAL_MAC_ADDRESS = "000000000000";
    /// <summary>
    /// Number of sleep slices the worker waits through in parallel mode before touching any tag.
    /// initializeComponents sets I_PARALLEL_SLEEP_TILE to 5000, so the wait is 6 × 5000 = 30000 ms,
    /// and cancellation is checked before each slice.
    /// </summary>
    private const int I_SLEEP_PARALLEL_ITERATION = 6;
    /// <summary>
    /// Exact length the list from getSaveTagParameter must have before SaveTagDb is called. Each
    /// builder reaches 15 entries only when all its steps succeed. A shorter list from a swallowed
    /// exception, an unexpected config type or an unsupported techno means the tag counts in iSend
    /// but is not sent.
    /// </summary>
    private const int I_DATABASERECORD_PARAMETERS = 15;

    /// <summary>
    /// Tags saved successfully in the current worker run. Reset to zero at the start of
    /// M_worker_DoWork and reported together with iSend to onCompleted.
    /// </summary>
    private int iRecords;
    /// <summary>
    /// Tags that reached the save stage in the current run, whether or not their list had the
    /// required length or the save succeeded. The run only succeeds when this equals iRecords and
    /// is above zero.
    /// </summary>
    private int iSend;
    /// <summary>
    /// Lowest transformation counter a tag may have to be recorded, set in StartProcess as
    /// getTagTransformationNumber minus getTransformationNotDone. For example 5 - 1 = 4 rejects a
    /// tag whose counter is 3 and accepts one whose counter is 4; that counter becomes 5 after a
    /// successful save.
    /// </summary>
    private int m_iTransfoWithoutGroup;
    /// <summary>
    /// Set once the header row has been written to the tag ID log. Nothing in this class resets it,
    /// so an instance writes the header only on its first run that finds tags.
    /// </summary>
    private bool m_bTagIdHeader;
    /// <summary>
    /// Keys skipped in the current run because their counter is below the threshold or they are
    /// already in m_lTagKeyInDb. Cleared at the start of each run, and listed in an error dialog on
    /// completion outside parallel mode.
    /// </summary>
    private List<int> m_lRejectedTag = new List<int>();
    /// <summary>
    /// Keys this instance has already written as a row to the tag ID log. It is never cleared, so a
    /// re-run does not repeat a row, even for a tag whose database save failed.
    /// </summary>
    private List<int> m_lTagKeyInFile = new List<int>();
    /// <summary>
    /// Keys this instance has already saved to the database. It is never cleared, and any key found
    /// here is rejected on later runs, so a tag is saved at most once per instance.
    /// </summary>
    private List<int> m_lTagKeyInDb = new List<int>();

    /// <summary>
    /// Both constructors run the same initialisation and start with empty key lists and zero
    /// counters.
    /// </summary>
    public SmiDataBaseRecord()
    {
        initializeComponents();
    }

    public SmiDataBaseRecord(SmiDataBaseRecord smi)
    {
        initializeComponents();
    }

    /// <summary>
    /// Registers the step as CommonDataBaseRecord with the DataBaseRecord action. It also sets the
    /// slice length that M_worker_DoWork sleeps in parallel mode.
    /// </summary>
    void initializeComponents()
    {
        updateType(EnuStateMachineStepsAvailable.CommonDataBaseRecord);
        m_eStepAction = EnuTagTransformation.DataBaseRecord;
        // Thread.Sleep takes milliseconds, so each slice of the parallel wait lasts 5 seconds.
        I_PARALLEL_SLEEP_TILE = 5000;
    }

    /**
     * Is the given condition should be met ultimately
     * 
     * @return true if the condition is met, false otherwise
     */
    public override bool isConditionSucceed()
    {
        // False from StartProcess until M_worker_RunWorkerCompleted runs, then true whatever the
        // outcome. Success or failure is carried by m_eStateRunning and onCompleted, not by this
        // flag.
        return m_bConditionMet;
    }

    /**
     * Start the database record process
     *
     * @return returns state machine error
     */
    public override int StartProcess()
    {
        // Outside parallel mode the step owns the shared statistics object: it replaces it and
        // stamps its key, name and start time. M_worker_RunWorkerCompleted later checks that key
        // before writing the duration. In parallel mode the existing statistics object is left
        // untouched.
        if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
        {
            ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
            ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
            ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
            ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
        }

        m_eStateRunning = EnuStateRunning.state_running;

        // Handlers are removed before they are added. Without this, calling StartProcess again on
        // the same instance would subscribe them twice, and DoWork and the completion handler
        // would each run twice per start.
        m_worker.DoWork -= M_worker_DoWork;
        m_worker.ProgressChanged -= M_worker_ProgressChanged;
        m_worker.RunWorkerCompleted -= M_worker_RunWorkerCompleted;

        m_worker.DoWork += M_worker_DoWork;
        m_worker.ProgressChanged += M_worker_ProgressChanged;
        m_worker.RunWorkerCompleted += M_worker_RunWorkerCompleted;
        // Progress reporting must be enabled for the ReportProgress call at the end of
        // M_worker_DoWork. Cancellation support must be enabled for cancel() to call CancelAsync.
        m_worker.WorkerReportsProgress = true;
        m_worker.WorkerSupportsCancellation = true;

        // The threshold is read once, before the worker starts, so every tag in this run is
        // compared against the same value.
        m_iTransfoWithoutGroup = ProductionController.getInstance().getTagTransformationNumber();
        m_iTransfoWithoutGroup -= ProductionController.getInstance().getTransformationNotDone();

        // Reset before starting so that isConditionSucceed reports false for the whole run.
        m_bConditionMet = false;
        try
        {
            // The started event is raised before RunWorkerAsync. If the worker is still busy from
            // an earlier start, RunWorkerAsync throws. The catch then marks the step as active
            // with error and returns I_ERROR_KO, and the running worker is left alone.
            onStartedProgress(null);
            m_worker.RunWorkerAsync();
            return StateMachineErrors.I_ERROR_OK;
        }
        catch
        {
            m_eStateRunning = EnuStateRunning.state_activeWithError;
            return StateMachineErrors.I_ERROR_KO;
        }
    }

    /**
    * Cancel the action started
    *
    * @return returns state machine error
    */
    public override int cancel()
    {
        // Only a busy worker is signalled. CancelAsync only sets CancellationPending, and
        // M_worker_DoWork checks it only between the slices of the parallel wait. Once the tag
        // loop has started, the run finishes normally. I_ERROR_OK is returned in both cases.
        if (m_worker.IsBusy)
        {
            ProductionLogger.getInstance().addLogEvent(
                   new ProductionLogEvent(string.Format("Cancellation is happening while the processing is not finished : {0}", GetType()),
                   LogEventType.Warning));

            m_worker.CancelAsync();
        }

        return StateMachineErrors.I_ERROR_OK;
    }

    /// <summary>
    /// Builds one tag ID log row for the tag with this key. The first matching branch picks the
    /// reader. A TagElasonBase config wins whatever ETechno is. A TagBleBase300 config needs
    /// ETechno Ble, ETechno Wirepas passes any config to getWirepasFields, and a TagQp config needs
    /// ETechno Quuppa. Common fields are appended last in every case, so a tag matching no branch
    /// still gets them.
    /// </summary>
    List<string> getFields(int key)
    {
        List<string> data = new List<string>();

        // Both config and value are fetched because the TagWleConfig case in getWirepasFields
        // reads its settings from the value object rather than from the config.
        object config = TagProductionController.getInstance().getTagFromKey(key).config;
        object value = TagProductionController.getInstance().getTagFromKey(key).value;

        if (config is TagElasonBase elasonConfig)
        {
            data.AddRange(getElasonFields(key, elasonConfig));
        }
        else if (ProductionController.getInstance().ETechno.Equals(JalnotorTagTechno.Ble) && config is TagBleBase300 bleConfig)
        {
            data.AddRange(getBluetoothFields(key, bleConfig));
        }
        else if (ProductionController.getInstance().ETechno.Equals(JalnotorTagTechno.Wirepas))
        {
            data.AddRange(getWirepasFields(config, value));
        }
        else if (ProductionController.getInstance().ETechno.Equals(JalnotorTagTechno.Quuppa) && config is TagQp qpConfig)
        {
            data.AddRange(getQuuppaFields(qpConfig));
        }
        // Common fields always follow the techno-specific ones, so password, pack and card id
        // close the row.
        data.AddRange(getCommonFields(key));
        return data;
    }

    /// <summary>
    /// Appends one upper-cased string per selected field, in the fixed order of the checks below
    /// rather than the order of OutputFileFields. Any exception, such as a null property, ends the
    /// list at that point. The values gathered so far are returned silently, so the row is shorter
    /// than the header.
    /// </summary>
    List<string> getBluetoothFields(int key, TagBleBase300 config)
    {
        List<string> data = new List<string>();
        List<string> outputFileFields = ProductionController.getInstance().CurrentInfo.Informations.OutputFileFields;
        try
        {
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_MAC_ADD))
            {
                // The MAC column comes from the controller's identifier for the key, not from the
                // config properties.
                data.Add(TagProductionController.getInstance().getIdentifierFromKey(key).ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_NAME))
            {
                // Each later value is read from properties.<member>.value, so a missing property
                // object throws and cuts the row at that column.
                data.Add((config.properties.Name.value).ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_ENABLE))
            {
                data.Add((config.properties.EN.value).ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_POWER))
            {
                data.Add(config.properties.Power.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_FORMAT))
            {
                data.Add(config.properties.Format.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_LOG_ENABLE))
            {
                data.Add(config.properties.LogEN.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_LOG_REC))
            {
                data.Add(config.properties.LogRec.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_ACC_THRES))
            {
                data.Add(config.properties.AccThresh.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_MAG_LAT))
            {
                data.Add(config.properties.MagLat.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_MOV_LAT))
            {
                data.Add(config.properties.MovLat.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_EVT_REC))
            {
                data.Add(config.properties.EvtRec.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_IT_FR))
            {
                data.Add(config.properties.NbITFrames.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_PIR_LVL))
            {
                data.Add(config.properties.PirSenseLvl.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_ADVERTISING))
            {
                data.Add(config.properties.AdvRec.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_MAN_DATA))
            {
                data.Add(config.properties.MfrData.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_MAN_ID))
            {
                data.Add(config.properties.MfrID.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_UUID))
            {
                data.Add(config.properties.UUID.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_MAJOR))
            {
                data.Add(config.properties.Major.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_MINOR))
            {
                data.Add(config.properties.Minor.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_NID))
            {
                data.Add(config.properties.NID.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_BID))
            {
                data.Add(config.properties.BID.value.ToString().ToUpper());
            }
        }
        catch
        {
        }
        return data;
    }

    /// <summary>
    /// Handles two config shapes. TagWle reads everything from config.properties. TagWleConfig
    /// reads from the separate TagWleValues object, and only when value has that type. Any other
    /// combination returns an empty list. Keys such as KEY_TAG_WP_PMIN and KEY_TAG_WP_BLE_NAME
    /// appear in both branches and map to different members in each.
    /// </summary>
    List<string> getWirepasFields(object config, object value)
    {
        List<string> data = new List<string>();
        List<string> outputFileFields = ProductionController.getInstance().CurrentInfo.Informations.OutputFileFields;

        if (config is TagWle wleConfig)
        {
            try
            {
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_ID_110))
                {
                    data.Add(wleConfig.properties.Id.value.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_ADDRESS_110))
                {
                    data.Add(wleConfig.properties.Add.value.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_CHANNEL_110))
                {
                    data.Add(wleConfig.properties.Chan.value.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_CLASS_110))
                {
                    data.Add(wleConfig.properties.Class.value.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_ENABLE_110))
                {
                    data.Add(wleConfig.properties.EN.value.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_ROLE_V110))
                {
                    data.Add(wleConfig.properties.Role.value.ToString().ToUpper());
                }
                // In this branch KEY_TAG_WP_PMIN reads Pmin, while the TagWleValues branch maps
                // the same key to v100_pmin.
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_PMIN))
                {
                    data.Add(wleConfig.properties.Pmin.value.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_PMAX))
                {
                    data.Add(wleConfig.properties.Pmax.value.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_FORMAT_110))
                {
                    data.Add(wleConfig.properties.Format.value.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_V110_THRESHOLD))
                {
                    data.Add(wleConfig.properties.Thres.value.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE))
                {
                    data.Add(wleConfig.properties.EB.value.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_BLE_NAME))
                {
                    data.Add(wleConfig.properties.Name.value.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD))
                {
                    data.Add(wleConfig.properties.Rec.value.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_BLE_POWER))
                {
                    data.Add(wleConfig.properties.Pwr.value.ToString().ToUpper());
                }
            }
            catch
            {
            }
        }
        else if (config is TagWleConfig wleConfigBase && value is TagWleValues wlevalues)
        {
            try
            {
                // These are plain members of TagWleValues, not .value wrappers. A null member
                // throws in ToString, and the catch keeps only the values added before it.
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_ENABLE))
                {
                    data.Add(wlevalues.enable.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_ENABLE_RTLS))
                {
                    data.Add(wlevalues.rtls.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_LONG_SLEEP_ENABLE))
                {
                    data.Add(wlevalues.longSleepEN.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_LONG_SLEEP_PERIOD))
                {
                    data.Add(wlevalues.longSleepPeriod.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_ENABLE_RTLS_V101))
                {
                    data.Add(wlevalues.enableRtls.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_FORMAT))
                {
                    data.Add(wlevalues.format.ToString().ToUpper());
                }
                // The pmin, pmax and id keys read the v100_ members here, whichever version
                // subclass the values object actually is.
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_PMIN))
                {
                    data.Add(wlevalues.v100_pmin.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_PMAX))
                {
                    data.Add(wlevalues.v100_pmax.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_PERIOD))
                {
                    data.Add(wlevalues.period.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_THRESHOLD))
                {
                    data.Add(wlevalues.accThres.ToString().ToUpper());
                }
                // KEY_TAG_WP_V110_THRESHOLD maps here to v100_threshold, but to Thres in the
                // TagWle branch. Selecting it together with KEY_TAG_WP_THRESHOLD gives two
                // separate threshold columns.
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_V110_THRESHOLD))
                {
                    data.Add(wlevalues.v100_threshold.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_NAME))
                {
                    data.Add(wlevalues.name.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_ID))
                {
                    data.Add(wlevalues.v100_id.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_ADDRESS))
                {
                    data.Add(wlevalues.v100_add.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_NETWORK_ID))
                {
                    data.Add(wlevalues.network_id.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_CHANNEL))
                {
                    data.Add(wlevalues.v100_chan.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_NETWORK_CHANNEL))
                {
                    data.Add(wlevalues.network_channel.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_CLASS_100))
                {
                    data.Add(wlevalues.v100_class.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_CLASS_101))
                {
                    data.Add(wlevalues.v101_class.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_MODE))
                {
                    data.Add(wlevalues.mode.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_ROLE_V100))
                {
                    data.Add(wlevalues.v100_role.ToString().ToUpper());
                }
                // The newer and older BLE keys come in pairs and are checked separately, so
                // selecting both of a pair adds two columns, each read from a different member.
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_ROLE_OLD))
                {
                    data.Add(wlevalues.node_role.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_NODE_ROLE_FLAG))
                {
                    data.Add(wlevalues.node_role_flag.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE))
                {
                    data.Add(wlevalues.v100_ble_enabe.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_BLE_ENABLE_STATE_OLD))
                {
                    data.Add(wlevalues.bleAdv.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_BLE_NAME))
                {
                    data.Add(wlevalues.v100_ble_name.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_BLE_NAME_OLD))
                {
                    data.Add(wlevalues.bleName.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD))
                {
                    data.Add(wlevalues.v100_ble_adverting_interval.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_BLE_EMIT_PERIOD_OLD))
                {
                    data.Add(wlevalues.advRec.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_BLE_POWER))
                {
                    data.Add(wlevalues.v100_ble_power.ToString().ToUpper());
                }
                if (outputFileFields.Contains(TagWleConstants.KEY_TAG_WP_BLE_POWER_OLD))
                {
                    data.Add(wlevalues.power.ToString().ToUpper());
                }
            }
            catch
            {
            }
        }
        return data;
    }

    /// <summary>
    /// Reads the TagQp properties for the selected fields, upper-cased, in the order of the checks
    /// below. An exception stops the list early and the partial list is returned.
    /// </summary>
    List<string> getQuuppaFields(TagQp config)
    {
        List<string> data = new List<string>();
        List<string> outputFileFields = ProductionController.getInstance().CurrentInfo.Informations.OutputFileFields;
        try
        {
            if (outputFileFields.Contains(TagQpConstants.KEY_TAG_QP_NAME))
            {
                data.Add(config.properties.Name.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagQpConstants.KEY_TAG_QP_ENABLE))
            {
                data.Add(config.properties.EN.value.ToString().ToUpper());
            }
            // Unlike the BLE readers, the MAC column here comes from the config's MacAddr, the
            // same value M_worker_DoWork uses as the export dictionary key.
            if (outputFileFields.Contains(TagQpConstants.KEY_TAG_QP_MAC_ADD))
            {
                data.Add(config.properties.MacAddr.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagQpConstants.KEY_TAG_QP_ACC_EN))
            {
                data.Add(config.properties.AccEN.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagQpConstants.KEY_TAG_QP_ACC_TH))
            {
                data.Add(config.properties.AccThresh.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagQpConstants.KEY_TAG_QP_STORAGE_LS))
            {
                data.Add(config.properties.StorageLS.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagQpConstants.KEY_TAG_QP_MOV_LAT))
            {
                data.Add(config.properties.MovLat.value.ToString().ToUpper());
            }
        }
        catch
        {
        }
        return data;
    }

    /// <summary>
    /// Reads the TagElasonBase properties for each selected field, upper-cased, in the fixed order
    /// below. A failing property read ends the list early and the values gathered so far are
    /// returned.
    /// </summary>
    List<string> getElasonFields(int key, TagElasonBase config)
    {
        List<string> data = new List<string>();
        List<string> outputFileFields = ProductionController.getInstance().CurrentInfo.Informations.OutputFileFields;
        try
        {
            // The MAC column is selected by the Ble MAC key and, as for TagBleBase300, is filled
            // from the controller's identifier for the key. virtual_mac_address is a separate
            // column.
            if (outputFileFields.Contains(TagBleConstants.KEY_TAG_BLE_MAC_ADD))
            {
                data.Add(TagProductionController.getInstance().getIdentifierFromKey(key).ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_NAME))
            {
                data.Add(config.properties.name.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_ID_WIREPAS))
            {
                data.Add(config.properties.indentifiant_wp.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_VIRTUAL_MAC_ADD))
            {
                data.Add(config.properties.virtual_mac_address.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_MANUFACTURER_DATA_NUM))
            {
                data.Add(config.properties.manufacturer_data_number.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_WP_NETWORK_ADDR))
            {
                data.Add(config.properties.network_address.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_WP_NETWORK_CHANNEL))
            {
                data.Add(config.properties.network_channel.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_WP_NETWORK_CLASS))
            {
                data.Add(config.properties.network_class.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_LORA_DEVEUI))
            {
                data.Add(config.properties.lora_deveui.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_LORA_APPEUI))
            {
                data.Add(config.properties.lora_appeui.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_LORA_APPKEY))
            {
                data.Add(config.properties.lora_appkey.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_IBEACON_UUID))
            {
                data.Add(config.properties.ibeacon_uuid.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_IBEACON_MAJOR))
            {
                data.Add(config.properties.ibeacon_major.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_IBEACON_MINOR))
            {
                data.Add(config.properties.ibeacon_minor.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_EDDYSTONE_NID))
            {
                data.Add(config.properties.eddystone_nid.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_EDDYSTONE_BID))
            {
                data.Add(config.properties.eddystone_bid.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_ENABLE_TAG))
            {
                data.Add(config.properties.enable.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_MAIN_TX_POWER))
            {
                data.Add(config.properties.main_tx_power.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_LORACLASS))
            {
                data.Add(config.properties.lora_class.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_LORA_DR_MODE))
            {
                data.Add(config.properties.lora_dr_mode.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_LORA_TX_ACQ))
            {
                data.Add(config.properties.lora_tx_ack.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_WP_ROLE))
            {
                data.Add(config.properties.tag_wp_role.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_QP_STORAGE_LONGSLEEP))
            {
                data.Add(config.properties.qp_storage_longsleep.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_1))
            {
                data.Add(config.properties.tx_emit_period_1_ms.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_TX_EMIT_PERIOD_2))
            {
                data.Add(config.properties.tx_emit_period_2_ms.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_BLE_FRAME_TYPE))
            {
                data.Add(config.properties.ble_frame_type.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_BLE_TX_CHANNELS))
            {
                data.Add(config.properties.ble_tx_channels.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_EMULATED_BLE_ENABLE))
            {
                data.Add(config.properties.emulated_ble_enable.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_EMULATED_BLE_PERIOD))
            {
                data.Add(config.properties.emulated_ble_period.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_WP_SEND_BATT_VOLTAGE_PERIOD))
            {
                data.Add(config.properties.wp_battvoltage_period.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_BATT_VOLTAGE_IN_SCANRESP))
            {
                data.Add(config.properties.battvoltage_in_sr.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_MANUFACTURER_DATA_ENABLE))
            {
                data.Add(config.properties.manufacturer_data_enable.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_DATA_TRANSMIT_MODE))
            {
                data.Add(config.properties.data_transmit_mode.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_EVENT_TX))
            {
                data.Add(config.properties.event_tx_ms.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_SENSEOR_EDGE_DETECT_01))
            {
                data.Add(config.properties.sensor_edge_detect_01.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_SENSOR_EDGE_DETECT_02))
            {
                data.Add(config.properties.sensor_edge_detect_02.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_DT_SENSOR_INFO_DETECT))
            {
                data.Add(config.properties.dt_sensor_info_detect.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_NULL_PAYLOAD_FRAME_NUMBER))
            {
                data.Add(config.properties.null_payload_frames.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_SENSOR_FORMAT))
            {
                data.Add(config.properties.sensor_format.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_NUM_USED_SENSOR))
            {
                data.Add(config.properties.number_used_sensor.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_SIMULTANEOUS_SENSOR_CFG))
            {
                data.Add(config.properties.simultaneous_sensor_config.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_SENSOR_MEASUREMENT_PERIOD_MS))
            {
                data.Add(config.properties.sensor_measurement_period.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_01))
            {
                data.Add(config.properties.sensor_threshold_01.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_SENSOR_THRESHOLD_02))
            {
                data.Add(config.properties.sensor_threshold_02.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_SENSOR_DATALOG_ENABLE))
            {
                data.Add(config.properties.sensor_datalog_enable.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_SENSOR_DATALOG_PERIOD_MS))
            {
                data.Add(config.properties.sensor_datalog_period.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_QP_ENABLE_ACC))
            {
                data.Add(config.properties.qp_enable_acc.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_ACC_LATENCY))
            {
                data.Add(config.properties.acc_latency.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_MAG_LATENCY))
            {
                data.Add(config.properties.mag_latency.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_PIR_SENSITIVITY_LEVEL))
            {
                data.Add(config.properties.pir_sensivity_level.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_TD_RANGE_MODE))
            {
                data.Add(config.properties.td_range_mode.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_DOT_RSSI_LEVEL))
            {
                data.Add(config.properties.dot_rssi_level.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_DOT_ACTIVATION_DELAY))
            {
                data.Add(config.properties.dot_activation_delay.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_DOT_DISABLE_DELAY))
            {
                data.Add(config.properties.dot_disable_delay.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_DOT_RESET_TIME))
            {
                data.Add(config.properties.dot_reset_time.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_LED_ALARM_BLINK_PERIOD))
            {
                data.Add(config.properties.led_alarm_blink_period.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_LED_ALARM_TIMEOUT))
            {
                data.Add(config.properties.led_alarm_timeout.value.ToString().ToUpper());
            }
            if (outputFileFields.Contains(TagElasonConstants.KEY_TAG_LED_ALARM_TOTAL_TIME))
            {
                data.Add(config.properties.led_alarm_total_time.value.ToString().ToUpper());
            }
        }
        catch
        {
        }
        return data;
    }

    /// <summary>
    /// Appends the tag-level values kept outside the config. Password and pack are added as a pair
    /// only when both fields are selected; selecting just one adds neither. The card id is added
    /// when its field is selected or when the tag has a non-empty cardId, so a tag with a card id
    /// gets that column even if it was not selected.
    /// </summary>
    List<string> getCommonFields(int key)
    {
        List<string> data = new List<string>();
        List<string> outputFileFields = ProductionController.getInstance().CurrentInfo.Informations.OutputFileFields;
        try
        {
            if (outputFileFields.Contains(TagCommonConstants.KEY_TAG_COMMON_PASSWORD) &&
                outputFileFields.Contains(TagCommonConstants.KEY_TAG_COMMON_PACK))
            {
                // Unlike the config readers, these values are written as stored, without
                // upper-casing.
                data.Add(TagProductionController.getInstance().getTagFromKey(key).password);
                data.Add(TagProductionController.getInstance().getTagFromKey(key).pack);
            }
            if (outputFileFields.Contains(TagCommonConstants.KEY_TAG_COMMON_CARD_ID) ||
                !string.IsNullOrEmpty(TagProductionController.getInstance().getTagFromKey(key).cardId))
            {
                data.Add(TagProductionController.getInstance().getTagFromKey(key).cardId);
            }
        }
        catch
        {
        }
        return data;
    }

    /// <summary>
    /// Returns the virtual MAC to register after a database save, or an empty string, which
    /// M_worker_DoWork reads as nothing to register. Only ETechno Ble with a TagElasonBase config
    /// can yield a value. A missing properties or virtual_mac_address object, a null value, or a
    /// value equal to STR_DEFAULT_VIRTUAL_MAC_ADDRESS all give the empty string.
    /// </summary>
    string GetVirtualMacAddress(int key)
    {
        if (ProductionController.getInstance().ETechno.Equals(JalnotorTagTechno.Ble))
        {
            if (TagProductionController.getInstance().getTagFromKey(key).config is TagElasonBase elasonConfig)
            {
                // The null-conditional chain stops a missing property object from throwing. This
                // method has no catch of its own, so any exception here would end the tag loop
                // through the catch in M_worker_DoWork.
                if (elasonConfig.properties?.virtual_mac_address?.value != null)
                {
                    // The comparison uses the value's exact string form, so it is case-sensitive
                    // against the constant.
                    if (elasonConfig.properties.virtual_mac_address.value.ToString() != STR_DEFAULT_VIRTUAL_MAC_ADDRESS)
                    {
                        return elasonConfig.properties.virtual_mac_address.value.ToString();
                    }
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Picks the database list builder by ETechno alone; each builder then branches on the config
    /// type. Any other techno gets an empty list, which fails the 15-entry check in
    /// M_worker_DoWork, so the tag counts in iSend but is not saved.
    /// </summary>
    List<string> getSaveTagParameter(int key)
    {
        if (ProductionController.getInstance().ETechno.Equals(JalnotorTagTechno.Ble))
        {
            return getSaveTagBle(key);
        }
        else if (ProductionController.getInstance().ETechno.Equals(JalnotorTagTechno.Wirepas))
        {
            return getSaveTagWirepas(key);
        }
        else if (ProductionController.getInstance().ETechno.Equals(JalnotorTagTechno.Quuppa))
        {
            return getSaveTagQuuppa(key);
        }
        return new List<string>();
    }

    /// <summary>
    /// Builds the 15 positional SaveTagDb values from a TagQp config, lower-cased. The hard cast
    /// throws InvalidCastException for any other config type. That exception, like any other here,
    /// is swallowed, leaving an empty or partial list that M_worker_DoWork does not send.
    /// </summary>
    List<string> getSaveTagQuuppa(int key)
    {
        List<string> data = new List<string>();
        try
        {
            TagQp qpConfig = (TagQp)TagProductionController.getInstance().getTagFromKey(key).config;
            data.Add(TagProductionController.getInstance().getIdentifierFromKey(key).ToLower());                                          //ID
            data.Add("quuppa");                                                                                                            //STR_TAG_TECHNO
            data.Add(ProductionController.getInstance().CurrentInfo.Informations.TagQuuppaEntry.StrHardwareType.ToLower());               //STR_TYPE_NAME
            data.Add(qpConfig.title.ToLower());                                                                                            //TITLE
            // For this techno, slot 4 holds the literal "id", where the other builders put the
            // format.
            data.Add("id");                                                                                                               //ID
            // The order number is split at its first dash. "1234-AB" gives IndexOf 4, order "1234"
            // and internal reference "ab" from Substring(5, 7 - 4 - 1 = 2). "12-34-56" gives "12"
            // and "34-56". With no dash, or a dash at index 0 as in "-AB", the whole lower-cased
            // string is the order number and the reference is empty.
            int order = ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.IndexOf("-");
            if (order > 0)
            {
                data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Substring(0, order).ToLower());        //ORDER NUMBER
                data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Substring(order + 1, ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Length - order - 1).ToLower()); //INTERNAL REFERENCE
            }
            else
            {
                data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.ToLower());                       //ORDER NUMBER
                data.Add(string.Empty);                                                                                               //INTERNAL REFERENCE
            }

            data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrCustomerName.ToLower());                   //ABBREVIATION
            // Slots with no value for this techno are filled with empty strings, so every later
            // slot keeps its position in the SaveTagDb call.
            data.Add(string.Empty);                                                                                            //WP ADDRESS
            data.Add(string.Empty);                                                                                            //CHANNEL
            data.Add(qpConfig.properties.Name.value.ToString().ToLower());                                                     //NAME
            data.Add(string.Empty);                                                                                            //FORMAT
            data.Add(string.Empty);                                                                                            //CLASS
            // If either password or pack is non-blank, they are joined with a dash; password "p1"
            // with a null pack gives "p1-". The slot is empty only when both are blank.
            if (!string.IsNullOrWhiteSpace(TagProductionController.getInstance().getTagFromKey(key).password) || !string.IsNullOrWhiteSpace(TagProductionController.getInstance().getTagFromKey(key).pack))
            {
                data.Add(TagProductionController.getInstance().getTagFromKey(key).password + "-" + TagProductionController.getInstance().getTagFromKey(key).pack); //PASSWORD + PACK
            }
            else
            {
                data.Add(string.Empty);                                                 //PASSWORD + PACK
            }
            // The card id is passed as stored, without lower-casing.
            data.Add(TagProductionController.getInstance().getTagFromKey(key).cardId);  //CARD ID
        }
        catch
        {
        }
        return data;
    }

    /// <summary>
    /// Builds the SaveTagDb list for ETechno Wirepas from one of three config shapes, tried in
    /// order: TagWle, TagWleConfig with TagWleValues, then TagElasonBase. Each branch yields 13
    /// values, and the password and card id slots bring it to 15. A config of any other type yields
    /// only those last 2, which fails the length check.
    /// </summary>
    List<string> getSaveTagWirepas(int key)
    {
        List<string> data = new List<string>();
        try
        {
            object config = TagProductionController.getInstance().getTagFromKey(key).config;
            if (config is TagWle wleConfig)
            {
                data.Add(wleConfig.properties.Id.value.ToString().ToLower());                                                                       //ID
                data.Add("wirepas");                                                                                                                //STR_TAG_TECHNO
                data.Add(ProductionController.getInstance().CurrentInfo.Informations.TagWirepasEntry.StrHardwareType.ToLower());                    //STR_TYPE_NAME
                data.Add(wleConfig.title.ToLower());                                                                                                //TITLE
                // Here the format sits in slot 4 and slots 10 and 11 stay empty. The Quuppa
                // builder instead has "id" in slot 4 and the name in slot 10, so a slot's meaning
                // depends on the techno.
                data.Add(wleConfig.properties.Format.value.ToString().ToLower());                                                                  //FORMAT
                int order = ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.IndexOf("-");
                if (order > 0)
                {
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Substring(0, order).ToLower());             //ORDER NUMBER
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Substring(order + 1, ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Length - order - 1).ToLower()); //INTERNAL REFERENCE
                }
                else
                {
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.ToLower());                                 //ORDER NUMBER
                    data.Add(string.Empty);                                                                                                         //INTERNAL REFERENCE
                }

                data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrCustomerName.ToLower());                            //ABBREVIATION
                data.Add(wleConfig.properties.Add.value.ToString().ToLower());                                                                      //WP ADDRESS
                data.Add(wleConfig.properties.Chan.value.ToString().ToLower());                                                                     //CHANNEL
                data.Add(string.Empty);                                                                                                      //NAME
                data.Add(string.Empty);                                                                                                      //FORMAT
                data.Add(wleConfig.properties.Class.value.ToString().ToLower());                                                                    //CLASS
            }
            else if (config is TagWleConfig wleConfigBase)
            {
                // The hard cast throws for a value of any other type. The exception is swallowed
                // and the list stays empty, because this branch has added nothing yet.
                TagWleValues values = (TagWleValues)TagProductionController.getInstance().getTagFromKey(key).value;
                // A TagWleValuesV006 value takes its id from name, lower-cased. Every other values
                // type uses v100_id as stored, without lower-casing.
                if (values is TagWleValuesV006)
                {
                    data.Add(values.name.ToLower());     //ID
                }
                else
                {
                    data.Add(values.v100_id);            //ID
                }
                data.Add("wirepas");                                                                                                                //STR_TAG_TECHNO
                data.Add(ProductionController.getInstance().CurrentInfo.Informations.TagWirepasEntry.StrHardwareType.ToLower());                    //STR_TYPE_NAME
                data.Add(wleConfigBase.Title.ToLower());                                                                                            //TITLE
                data.Add(values.format.ToLower());                                                                                                  //FORMAT
                int order = ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.IndexOf("-");
                if (order > 0)
                {
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Substring(0, order).ToLower());             //ORDER NUMBER
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Substring(order + 1, ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Length - order - 1).ToLower()); //INTERNAL REFERENCE
                }
                else
                {
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.ToLower());                                 //ORDER NUMBER
                    data.Add(string.Empty);                                                                                                         //INTERNAL REFERENCE
                }
                data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrCustomerName.ToLower());         //ABBREVIATION
                // The same V006 test picks network_id and network_channel for the address and
                // channel slots; other versions use the v100 members.
                if (values is TagWleValuesV006)
                {
                    data.Add(values.network_id.ToLower());      //WP ADDRESS
                }
                else
                {
                    data.Add(values.v100_add.ToLower());        //WP ADDRESS
                }
                if (values is TagWleValuesV006)
                {
                    data.Add(values.network_channel.ToLower());     //CHANNEL
                }
                else
                {
                    data.Add(values.v100_chan.ToLower());           //CHANNEL
                }
                data.Add(string.Empty);                                                                                                      //NAME
                data.Add(string.Empty);                                                                                                      //FORMAT
                // The class slot is filled only for V006, V100 or V101 values. Any other
                // TagWleValues type adds nothing here, so the list ends one short at 14 and the
                // tag is not sent.
                if (values is TagWleValuesV006)
                {
                    data.Add(string.Empty);             //CLASS
                }
                else if (values is TagWleValuesV100)
                {
                    data.Add(values.v100_class.ToString().ToLower());       //CLASS
                }
                else if (values is TagWleValuesV101)
                {
                    data.Add(values.v101_class.ToString().ToLower());       //CLASS
                }
            }
            else if (TagProductionController.getInstance().getTagFromKey(key).config is TagElasonBase elasonConfig)
            {
                // This branch runs when ETechno is Wirepas but the config is a TagElasonBase. The
                // id comes from indentifiant_wp, and the title slot below takes StrVersionFirmware
                // instead of a config title.
                data.Add(elasonConfig.properties.indentifiant_wp.value.ToString().ToLower());                                                   //ID
                data.Add("wirepas");                                                                                                           //STR_TAG_TECHNO
                data.Add(ProductionController.getInstance().CurrentInfo.Informations.TagWirepasEntry.StrHardwareType.ToLower());               //STR_TYPE_NAME
                data.Add(ProductionController.getInstance().StrVersionFirmware.ToLower());                                                     //TITLE
                data.Add(elasonConfig.properties.sensor_format.value.ToString().ToLower());                                                     //FORMAT
                int order = ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.IndexOf("-");
                if (order > 0)
                {
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Substring(0, order).ToLower());        //ORDER NUMBER
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Substring(order + 1, ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Length - order - 1).ToLower()); //INTERNAL REFERENCE
                }
                else
                {
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.ToLower());                             //ORDER NUMBER
                    data.Add(string.Empty);                                                                                                      //INTERNAL REFERENCE
                }
                data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrCustomerName.ToLower());                          //ABBREVIATION
                data.Add(elasonConfig.properties.network_address.value.ToString().ToLower());                                                   //WP ADDRESS
                data.Add(elasonConfig.properties.network_channel.value.ToString().ToLower());                                                   //CHANNEL
                data.Add(string.Empty);                                                                                                      //NAME
                data.Add(string.Empty);                                                                                                      //FORMAT
                data.Add(elasonConfig.properties.network_class.value.ToString().ToLower());                                                     //CLASS
            }
            // Shared tail of all three branches: password-pack and card id fill slots 13 and 14,
            // the two values SaveTagDb receives after the log file name.
            if (!string.IsNullOrWhiteSpace(TagProductionController.getInstance().getTagFromKey(key).password) || !string.IsNullOrWhiteSpace(TagProductionController.getInstance().getTagFromKey(key).pack))
            {
                data.Add(TagProductionController.getInstance().getTagFromKey(key).password + "-" + TagProductionController.getInstance().getTagFromKey(key).pack); //PASSWORD + PACK
            }
            else
            {
                data.Add(string.Empty);                                                 //PASSWORD + PACK
            }
            data.Add(TagProductionController.getInstance().getTagFromKey(key).cardId);  //CARD ID
        }
        catch
        {
        }
        return data;
    }

    /// <summary>
    /// Builds the SaveTagDb list for ETechno Ble. The first four slots are common. A TagElasonBase
    /// config is read through its sensor fields and virtual MAC; anything else is hard-cast to
    /// TagBleBase300. A failing cast is swallowed, leaving four entries that fail the length check.
    /// Each branch adds eight slots, then RF channel, password-pack and card id complete the 15.
    /// </summary>
    List<string> getSaveTagBle(int key)
    {
        List<string> data = new List<string>();
        try
        {
            // The id slot uses the controller's identifier for the key, lower-cased, in both
            // branches.
            data.Add(TagProductionController.getInstance().getIdentifierFromKey(key).ToLower());                                          //ID
            data.Add("bluetooth");                                                                                                        //STR_TAG_TECHNO
            data.Add(ProductionController.getInstance().CurrentInfo.Informations.TagBluetoothEntry.StrHardwareType.ToLower());           //STR_TYPE_NAME
            // Both branches use the controller's firmware version for the title slot, not a config
            // title.
            data.Add(ProductionController.getInstance().StrVersionFirmware.ToLower());                                                    //TITLE

            if (TagProductionController.getInstance().getTagFromKey(key).config is TagElasonBase elasonConfig)
            {
                data.Add(elasonConfig.properties.sensor_format.value.ToString().ToLower());                                                         //FORMAT
                int order = ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.IndexOf("-");
                if (order > 0)
                {
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Substring(0, order).ToLower());        //ORDER NUMBER
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Substring(order + 1, ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Length - order - 1).ToLower()); //INTERNAL REFERENCE
                }
                else
                {
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.ToLower());                      //ORDER NUMBER
                    data.Add(string.Empty);                                                                                               //INTERNAL REFERENCE
                }
                data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrCustomerName.ToLower());                   //ABBREVIATION
                // The beacon slot depends on the format. A format equal to FORMAT_IBEACON gives
                // "uuid/major/minor", and one equal to FORMAT_EDDYSTONE gives "nid/bid"; each is
                // followed by one empty slot. Any other format gives two empty slots, so the count
                // is the same in all three cases.
                if (elasonConfig.properties.sensor_format.value.ToString().Equals(ID2s.Formats.FORMAT_IBEACON))
                {
                    data.Add(string.Format("{0}/{1}/{2}", elasonConfig.properties.ibeacon_uuid.value.ToString().ToLower(), elasonConfig.properties.ibeacon_major.value.ToString().ToLower(), elasonConfig.properties.ibeacon_minor.value.ToString().ToLower())); //IBEACON UUID/MAJOR/MINOR
                    data.Add(string.Empty);
                }
                else if (elasonConfig.properties.sensor_format.value.ToString().Equals(ID2s.Formats.FORMAT_EDDYSTONE))
                {
                    data.Add(string.Format("{0}/{1}", elasonConfig.properties.eddystone_nid.value.ToString().ToLower(), elasonConfig.properties.eddystone_bid.value.ToString().ToLower())); //EDDYSTONE NID/BID
                    data.Add(string.Empty);
                }
                else
                {
                    data.Add(string.Empty);
                    data.Add(string.Empty);
                }

                data.Add(elasonConfig.properties.name.value.ToString().ToLower());                                                  //NAME
                // Only this branch fills the MAC address slot, with virtual_mac_address
                // lower-cased; the TagBleBase300 branch leaves it empty.
                data.Add(elasonConfig.properties.virtual_mac_address.value.ToString().ToLower());                                   //MAC ADDRESS
            }
            else
            {
                TagBleBase300 bleConfig = (TagBleBase300)TagProductionController.getInstance().getTagFromKey(key).config;

                data.Add(bleConfig.properties.Format.value.ToString().ToLower());                                                           //FORMAT
                int order = ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.IndexOf("-");
                if (order > 0)
                {
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Substring(0, order).ToLower());        //ORDER NUMBER
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Substring(order + 1, ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.Length - order - 1).ToLower()); //INTERNAL REFERENCE
                }
                else
                {
                    data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber.ToLower());                      //ORDER NUMBER
                    data.Add(string.Empty);                                                                                               //INTERNAL REFERENCE
                }

                data.Add(ProductionController.getInstance().CurrentInfo.Informations.StrCustomerName.ToLower());                             //ABBREVIATION

                // The same two-slot beacon rule applies here, but the config's Format value is
                // compared against the TagBleFormatTranslate keys and the UUID, Major, Minor, NID
                // and BID properties are read.
                if (bleConfig.properties.Format.value.ToString().Equals(TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_IBEACON))
                {
                    data.Add(string.Format("{0}/{1}/{2}", bleConfig.properties.UUID.value.ToString().ToLower(), bleConfig.properties.Major.value.ToString().ToLower(), bleConfig.properties.Minor.value.ToString().ToLower())); //IBEACON UUID/MAJOR/MINOR
                    data.Add(string.Empty);
                }
                else if (bleConfig.properties.Format.value.ToString().Equals(TagBleFormatTranslate.STR_OFFICIAL_FIRM_KEY_EDDYSTONE))
                {
                    data.Add(string.Format("{0}/{1}", bleConfig.properties.NID.value.ToString().ToLower(), bleConfig.properties.BID.value.ToString().ToLower())); //EDDYSTONE NID/BID
                    data.Add(string.Empty);
                }
                else
                {
                    data.Add(string.Empty);
                    data.Add(string.Empty);
                }

                data.Add(bleConfig.properties.Name.value.ToString().ToLower());                                                     //NAME
                data.Add(string.Empty);                                                                                          //MAC ADDRESS
            }
            // RF channel is always empty for this techno. It occupies slot 12, so password-pack
            // and card id land at 13 and 14.
            data.Add(string.Empty);                                                     //RF CHANNEL
            if (!string.IsNullOrWhiteSpace(TagProductionController.getInstance().getTagFromKey(key).password) || !string.IsNullOrWhiteSpace(TagProductionController.getInstance().getTagFromKey(key).pack))
            {
                data.Add(TagProductionController.getInstance().getTagFromKey(key).password + "-" + TagProductionController.getInstance().getTagFromKey(key).pack); //PASSWORD + PACK
            }
            else
            {
                data.Add(string.Empty);                                                 //PASSWORD + PACK
            }
            data.Add(TagProductionController.getInstance().getTagFromKey(key).cardId);  //CARD ID
        }
        catch
        {
        }
        return data;
    }

    /// <summary>
    /// Turns the worker outcome into the step state. A cancelled run counts as failure. Otherwise
    /// the boolean M_worker_DoWork put in e.Result decides, and a null result also counts as
    /// failure. The order matters: the rejection dialog blocks first, then state, running flag and
    /// condition are updated before onCompleted reports the recorded and sent counts.
    /// </summary>
    private void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        bool bResult = false;
        if (e != null)
        {
            if (e.Cancelled)
            {
                bResult = false;
            }
            else if (e.Result != null)
            {
                bResult = (bool)e.Result;
            }
        }

        // Rejected keys are shown in a modal dialog only outside parallel mode. ShowDialog blocks
        // until the dialog is closed, so the step is not marked finished before then.
        if (m_lRejectedTag.Count > 0 && !m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
        {
            BaseError error = new()
            {
                StrErrorMessage = string.Format(Resources.SmiParallel_Tags_Rejection, string.Join(",", m_lRejectedTag))
            };
            WizardFactory.getInstance().getErrorDisplay(error, null).ShowDialog();
        }

        // For example, a result of true gives state_finish, while a cancelled run or a false
        // result gives state_finishWithError.
        m_eStateRunning = bResult ? EnuStateRunning.state_finish : EnuStateRunning.state_finishWithError;
        updateRunningState(false);
        m_bConditionMet = true;
        // onCompleted receives the pair (iRecords, iSend), for example (3, 4) when one of four
        // sent tags was not saved.
        onCompleted(bResult, new Tuple<int, int>(iRecords, iSend));

        // Only a step whose key matches the current statistics writes the elapsed seconds. In
        // parallel mode StartProcess did not replace the statistics, so another step's timing is
        // left as it is unless the keys match.
        if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
        {
            ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
        }
    }

    private void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        // Passes the percentage computed at the end of M_worker_DoWork, together with the progress
        // message resource, to the step's listeners.
        onReportProgress(e.ProgressPercentage, e.UserState);
    }

    /// <summary>
    /// Runs on the worker thread. After an optional parallel wait, it writes the header row once
    /// and walks every existing key from 0 up to getTagNumber, keeping only ProcessedValid tags. It
    /// rejects tags below the threshold or already saved. Each remaining tag is written once to the
    /// tag ID log, its TagQp export entry is updated, and its parameter list is sent to the
    /// database. The result is true only when at least one tag was sent and every sent tag was
    /// saved.
    /// </summary>
    private void M_worker_DoWork(object sender, DoWorkEventArgs e)
    {
        // Cleared on every run, unlike the file and database key lists, so the dialog lists only
        // this run's rejections.
        m_lRejectedTag.Clear();

        // In parallel mode the work is delayed by six slices of I_PARALLEL_SLEEP_TILE. A
        // cancellation pending before any slice sets Cancel and a false result and leaves before
        // any tag is processed. This is the only place the method checks CancellationPending.
        if (m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
        {
            for (int i = 0; i < I_SLEEP_PARALLEL_ITERATION; i++)
            {
                if (m_worker.CancellationPending)
                {
                    ProductionLogger.getInstance().addLogEvent(
                        new ProductionLogEvent("Process detect a cancellation, leaving the processing thread",
                        LogEventType.Warning));
                    e.Cancel = true;
                    e.Result = false;
                    return;
                }
                Thread.Sleep(I_PARALLEL_SLEEP_TILE);
            }
        }

        // The open and close log markers, the tag count and the summary line are written only
        // outside parallel mode.
        if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
        {
            ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));
        }
        // The counters are reset before the try, so an early exception still reports zero counts
        // rather than values from the previous run.
        iRecords = 0;
        iSend = 0;

        try
        {
            // The result starts as false, so a run with zero tags ends as finished with error, and
            // an exception caught below leaves it false.
            e.Result = false;
            if (TagProductionController.getInstance().getTagNumber() > 0)
            {
                if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
                {
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("total tags : {0}", TagProductionController.getInstance().getTagNumber())));
                }

                // The header row holds the display text of every configured output field, in the
                // order of the configuration list, each translated through its enum value. It is
                // written once per instance.
                if (TagProductionController.getInstance().getTagNumber() > 0 && !m_bTagIdHeader)
                {
                    List<string> fields = new();
                    foreach (string field in ProductionController.getInstance().CurrentInfo.Informations.OutputFileFields)
                    {
                        fields.Add(TranslateOutputFileFields.TranslateOutputField(TranslateOutputFileFields.getEnumFromTranslation(field)));
                    }
                    ProductionTagIDLogger.getInstance().addTagId(fields);
                    m_bTagIdHeader = true;
                }

                // Keys are probed from 0 to getTagNumber - 1 with isTagExisting, so gaps in the
                // key range are skipped rather than failing. The upper bound is re-read on each
                // pass.
                for (int i = 0; i < TagProductionController.getInstance().getTagNumber(); i++)
                {
                    if (TagProductionController.getInstance().isTagExisting(i))
                    {
                        // Tags in any other result state are ignored entirely: they are neither
                        // rejected nor counted in iSend.
                        if (TagProductionController.getInstance().getTagFromKey(i).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedValid))
                        {
                            // With threshold 4, a tag whose counter is 3 is rejected here, as is
                            // any key this instance already saved. Rejected tags are not counted
                            // in iSend, so they never lower the run's result by themselves.
                            if (m_iTransfoWithoutGroup > TagProductionController.getInstance().getTagFromKey(i).transformation ||
                                m_lTagKeyInDb.Contains(i))
                            {
                                //the tag is not updated, skip it
                                m_lRejectedTag.Add(i);
                                continue;
                            }

                            _ = TagProductionController.getInstance().getTagFromKey(i).getTagName();
                            _ = ProductionController.getInstance().CurrentInfo.Informations.StrCustomerName;
                            _ = ProductionController.getInstance().CurrentInfo.Informations.StrOrderNumber;
                            _ = ProductionController.getInstance().getDataBaseTechno();

                            // The row is written before the database save and whatever its
                            // outcome. A tag whose save fails still appears once in the tag ID log
                            // and is not written again on a retry.
                            if (!m_lTagKeyInFile.Contains(i))
                            {
                                List<string> data = getFields(i);
                                ProductionTagIDLogger.getInstance().addTagId(data);
                                m_lTagKeyInFile.Add(i);
                            }

                            // For a TagQp config under ETechno Quuppa, the export dictionary entry
                            // is found by the lower-cased MacAddr. Only an entry marked
                            // isInProduction is flagged isDone and flushed. This happens before
                            // the database save and does not depend on its result; a MAC missing
                            // from the dictionary is skipped without a log entry.
                            if (ProductionController.getInstance().ETechno.Equals(JalnotorTagTechno.Quuppa) &&
                                TagProductionController.getInstance().getTagFromKey(i).config is TagQp qpConfig)
                            {
                                string strMacAddressQuuppa = (qpConfig).properties.MacAddr.value.ToString().ToLower();
                                if (ProductionFileProcessQuuppa.getInstance().tagEntryDic.ContainsKey(strMacAddressQuuppa) &&
                                    ProductionFileProcessQuuppa.getInstance().tagEntryDic[strMacAddressQuuppa].isInProduction)
                                {
                                    //indicates in quuppa tag export that the tag is done
                                    ProductionFileProcessQuuppa.getInstance().tagEntryDic[strMacAddressQuuppa].isDone = true;
                                    //update the quuppa file
                                    ProductionFileProcessQuuppa.getInstance().flush(ProductionFileProcessQuuppa.getInstance().tagEntryDic[strMacAddressQuuppa].tagEntry);
                                }
                            }

                            // Only a list of exactly I_DATABASERECORD_PARAMETERS entries is sent.
                            // A shorter list is neither saved nor logged as failed, but iSend
                            // still grows below, which makes the run's result false.
                            List<string> saveTag = getSaveTagParameter(i);
                            if (saveTag.Count.Equals(I_DATABASERECORD_PARAMETERS))
                            {
                                HttpDBProductionCommand saveTagDb = new();
                                // Arguments are positional: slots 0 to 12, then the current
                                // production log file name without its directory, then
                                // password-pack from slot 13 and card id from slot 14.
                                bool bTagSaved = saveTagDb.SaveTagDb(
                                    saveTag[0],
                                    saveTag[1],
                                    saveTag[2],
                                    saveTag[3],
                                    saveTag[4],
                                    saveTag[5],
                                    saveTag[6],
                                    saveTag[7],
                                    saveTag[8],
                                    saveTag[9],
                                    saveTag[10],
                                    saveTag[11],
                                    saveTag[12],
                                    Path.GetFileName(ProductionLogger.getInstance().getFileName()),
                                    saveTag[13], //PASSWORD + PACK
                                    saveTag[14]  //CARD_ID
                                    );

                                if (bTagSaved)
                                {
                                    // Only after a successful save is a non-empty virtual MAC from
                                    // GetVirtualMacAddress registered, through a separate command
                                    // instance.
                                    string strVirtualMacAddressValue = GetVirtualMacAddress(i);
                                    if (!string.IsNullOrEmpty(strVirtualMacAddressValue))
                                    {
                                        HttpDBProductionCommand saveVirtualMac = new();
                                        saveVirtualMac.UseVirtualMacAddress(strVirtualMacAddressValue);
                                    }

                                    // A saved tag is counted and recorded in m_lTagKeyInDb, so
                                    // later runs reject it. Its transformation counter is then
                                    // raised by one, for example from 4 to 5, while holding the
                                    // tag's mutex. This serializes the increment with any other
                                    // code taking the same mutex, which must be released on this
                                    // same thread.
                                    iRecords++;
                                    m_lTagKeyInDb.Add(i);
                                    TagProductionController.getInstance().getTagFromKey(i).mutTag.WaitOne();
                                    TagProductionController.getInstance().getTagFromKey(i).transformation++;
                                    TagProductionController.getInstance().getTagFromKey(i).mutTag.ReleaseMutex();
                                }
                                else
                                {
                                    // A failed save is only logged. The key is not added to
                                    // m_lTagKeyInDb, so a later run of this instance tries the tag
                                    // again.
                                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Tag {0} was not saved in database", i)));
                                }
                            }
                            // Counted for every tag that reached this point, including those whose
                            // list was too short to send.
                            iSend++;
                        }
                    }
                }

                // Four sent and four saved gives true. Four sent and three saved gives false, and
                // so does zero sent because every tag was rejected or none was ProcessedValid.
                if (iSend > 0 && iSend == iRecords)
                {
                    e.Result = true;
                }
                if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
                {
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("{0}/{1} tags recorded in data base", iRecords, iSend)));
                }
            }
        }
        catch (Exception error)
        {
            // Any exception ends the tag loop at the current tag. The counts reached so far are
            // kept for the progress report and onCompleted, and the result is forced to false.
            LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(error));
            e.Result = false;
        }
        // Progress is the saved share of sent tags in whole percent by integer division: 100 * 2 /
        // 3 = 66. With nothing sent, the else branch reports 100, because dividing by an iSend of
        // 0 would throw.
        if (iSend > 0)
        {
            m_worker.ReportProgress(100 * iRecords / iSend, Resources.SmiDataBaseRecord_Record_Progress);
        }
        else
        {
            m_worker.ReportProgress(100, Resources.SmiDataBaseRecord_Record_Progress);
        }
        if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
        {
            // Closes the log section opened at the start of the method. It is written after the
            // progress report, even when an exception ended the loop.
            ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
        }
    }
}
