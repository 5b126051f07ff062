/*
 * Runs one production step that turns on a single tag's enable setting over the NFC reader and
 * confirms it by reading the tag back. StartProcess takes the one tag key from the parent batch
 * container, copies that tag's TagBleBase300 or TagQp configuration into m_tagConfig, and starts
 * the background worker. M_worker_DoWork sets EN and PWD on that copy, claims the tag through its
 * mutTag mutex, writes, reads back and compares, and marks the tag ProcessedValid on a match.
 * M_worker_RunWorkerCompleted then settles the tag's result according to the parallel mode,
 * releases any mutex it took, and either restarts the step or reports completion. m_iTagKey,
 * m_tagConfig and m_bReleaseTag are shared by these methods across the worker thread and the
 * completion callback.
 */
using System;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachineUpdate;
using static LanlaDor.Controller.StateMachineUpdate.ProdResult;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using System.ComponentModel;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;

namespace LanlaDor.Controller.StateMachine.Common;

/// <summary>
/// Abstract, so only a derived step type is created; it relies on m_worker, m_strKey,
/// m_strKeyParent and the running-state fields inherited from StateMachineItem.
/// </summary>
[Serializable]
public abstract class SmiTagEnableNfc : StateMachineItem
{
    /// <summary>
    /// Holds a new TagBleBase300 or TagQp object filled by copy from the tag's stored config, so
    /// DoWork edits this object rather than the tag's own config instance; it is left as it was
    /// when the tag's config is neither type.
    /// </summary>
    private object m_tagConfig;
    /// <summary>
    /// Key of the tag being processed, taken from the parent container's batch; -1 means no tag,
    /// and StartProcess then refuses to start.
    /// </summary>
    private int m_iTagKey = -1;
    /// <summary>
    /// True while this step holds the tag's mutTag, so each exit path knows it must call
    /// ReleaseMutex once and then clears the flag to avoid a second release.
    /// </summary>
    private bool m_bReleaseTag;
        
        
    public override void setConfig(object obj)
    {
        // The base class stores the configuration first, so listeners notified by onNotifyChanged
        // already see the new value.
        base.setConfig(obj);
        onNotifyChanged();
    }

    /// <summary>
    /// Returns I_ERROR_OK only when the worker was actually started; each rejected precondition
    /// sets state_activeWithError, refreshes the running state and returns I_ERROR_KO.
    /// </summary>
    public override int StartProcess()
    {
        // When a previous run is still busy, it is cancelled and marked for restart, before
        // anything it uses is replaced; the completion handler then starts the step again.
        if (m_worker.IsBusy)
        {
            m_worker.CancelAsync();
            m_bRestartProcess = true;
            return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
        }

        // Step statistics are recorded only outside a parallel state machine; TimeStart set here
        // is used by the completion handler to compute DStepTime.
        if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
        {
            ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
            ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
            ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
            ProductionController.getInstance().StepStatistics.ITags = 1;
            ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
        }

        // The list of last good tags is kept when the step is already active, so a re-run from an
        // active state adds to it instead of starting over.
        if (!m_eStateRunning.Equals(EnuStateRunning.state_active) &&
            !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
        {
            m_lstrLastTagsOk.Clear();
        }

        m_eStateRunning = EnuStateRunning.state_running;
        // The busy case returned above, so on every start that reaches this line the worker is
        // idle and the mutex flag from an earlier run is reset.
        if (!m_worker.IsBusy)
        {
            m_bReleaseTag = false;
        }
        // Handlers are removed before being added so that repeated starts keep exactly one
        // subscription each; without the removals every call would add another copy and each
        // handler would run several times per run.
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
            // The step starts only when the parent is a StateMachineContainer repeating by Batch
            // with exactly one tag key; for example, a batch holding two keys falls through to the
            // error return below.
            if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) &&
                ProductionController.getInstance().getStepFromKey(m_strKeyParent) is
                    StateMachineContainer)
            {
                if ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as
                        StateMachineContainer)
                    .ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch) &&
                    1 == (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as
                        StateMachineContainer).TagBatch.liTagKeys.Count)
                {
                    m_iTagKey =
                        (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as
                            StateMachineContainer).TagBatch.liTagKeys[0];

                    if (-1 != m_iTagKey)
                    {
                        // Tags already RejectedByCode or RejectedByUser are not processed; both
                        // cases also end in the error return below.
                        if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult
                                .ResultState
                                .Equals(ProdResult.EnuProdResultState.RejectedByCode))
                        {
                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult
                                    .ResultState
                                    .Equals(ProdResult.EnuProdResultState.RejectedByUser))
                            {
                                try
                                {
                                    // The configuration is taken as TagBleBase300 first and as
                                    // TagQp only when that cast yields null.
                                    TagBleBase300 l_tagConfigBleBase300 = TagProductionController.getInstance()
                                        .getTagFromKey(m_iTagKey).config as TagBleBase300;

                                    if (null != l_tagConfigBleBase300)
                                    {
                                        m_tagConfig = new TagBleBase300();
                                        (m_tagConfig as TagBleBase300).copy(l_tagConfigBleBase300);
                                    }
                                    else
                                    {
                                        TagQp l_tagConfigQuuppa = TagProductionController.getInstance()
                                                .getTagFromKey(m_iTagKey).config as TagQp;

                                        if (null != l_tagConfigQuuppa)
                                        {
                                            m_tagConfig = new TagQp();
                                            (m_tagConfig as TagQp).copy(l_tagConfigQuuppa);
                                        }
                                    }

                                    // Listeners are told the step started before the worker runs,
                                    // so a progress report from the worker cannot come before the
                                    // start notice.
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
            }

            // Reached whenever one of the checks above fails, such as no container parent, a batch
            // not of one tag, key -1 or a rejected tag.
            m_eStateRunning = EnuStateRunning.state_activeWithError;
            updateRunningState(false);
            return StateMachineErrors.I_ERROR_KO;
        }
        catch (Exception l_exception)
        {
            m_eStateRunning = EnuStateRunning.state_activeWithError;
            updateRunningState(false);
            return StateMachineErrors.I_ERROR_KO;
        }
    }

    public override bool isConditionSucceed()
    {
        // False from the start of DoWork until the completion handler runs; it turns true after
        // every run, whether or not the write was confirmed.
        return m_bConditionMet;
    }

    public override int cancel()
    {
        // Only requests cancellation and always returns I_ERROR_OK; DoWork notices
        // CancellationPending and skips its write or read-back, and the completion handler still
        // runs afterwards.
        if (m_worker.IsBusy)
        {
            ProductionLogger.getInstance().addLogEvent(new
                ProductionLogEvent(
                    string.Format("Cancellation is happening while the processing is not finished : {0}",
                        GetType()), LogEventType.Warning));
            m_worker.CancelAsync();
        }

        return StateMachineErrors.I_ERROR_OK;
    }

    private void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        m_eStateRunning = EnuStateRunning.state_activeWithError;
        m_bReleaseTag = false;

        // Stays false when the run was cancelled or produced no result; otherwise it takes the
        // bool set by DoWork.
        bool l_Result = false;

        if (null != e)
        {
            if (e.Cancelled)
            {
                l_Result = false;
            }
            else if (null != e.Result)
            {
                l_Result = (bool) e.Result;
            }
        }

        // Starts from state_active; each branch below lowers it to state_activeWithError when the
        // tag did not end up processed by this step.
        m_eStateRunning = EnuStateRunning.state_active;

        // In a parallel state machine, a tag that this step did not claim (CurrentSmi differs from
        // m_strKey) and that is not ProcessedValid is locked through its mutex, marked
        // RejectedByCode and logged; both branches of the parent-container check apply this same
        // rule.
        if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
        {
            if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) &&
                ProductionController.getInstance().getStepFromKey(m_strKeyParent) is
                    StateMachineContainer
                && (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as
                    StateMachineContainer).isConditionSucceed())
            {
                if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi !=
                    m_strKey
                    && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState !=
                    ProdResult.EnuProdResultState.ProcessedValid)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                    m_bReleaseTag = true;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState =
                        ProdResult.EnuProdResultState.RejectedByCode;
                    ProductionLogger.getInstance().addLogEvent(new
                        ProductionLogEvent(
                            string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                }
            }
            else
            {
                if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi !=
                    m_strKey
                    && TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState !=
                    ProdResult.EnuProdResultState.ProcessedValid)
                {
                    m_eStateRunning = EnuStateRunning.state_activeWithError;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                    m_bReleaseTag = true;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState =
                        ProdResult.EnuProdResultState.RejectedByCode;
                    ProductionLogger.getInstance().addLogEvent(new
                        ProductionLogEvent(
                            string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                }
            }
        }
        else if (EnuParallelStateMachine.Main == m_eParallelStateMachine ||
                 EnuParallelStateMachine.Both == m_eParallelStateMachine)
        {
            if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey)
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                m_bReleaseTag = true;
                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState =
                    ProdResult.EnuProdResultState.ProcessedUnvalid;
            }
            else if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState !=
                     ProdResult.EnuProdResultState.ProcessedValid)
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState =
                    ProdResult.EnuProdResultState.ProcessedUnvalid;
            }
        }

        // Releases the mutex taken by one of the branches above, so a later step waiting on mutTag
        // can proceed.
        if (m_bReleaseTag)
        {
            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
            m_bReleaseTag = false;
        }

        // Marks the step's condition as met whatever the result, so a caller polling
        // isConditionSucceed sees the step as finished.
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

        // When StartProcess found the worker busy, it set m_bRestartProcess, so the step is
        // started again here, on the tag now in the batch, instead of reporting completion.
        if (m_bRestartProcess)
        {
            StartProcess();
            m_bRestartProcess = false;
        }
        else
        {
            onCompleted(l_Result, m_tagConfig);
        }

        // DStepTime is stored in seconds and only when the statistics record belongs to this step;
        // for example, a start at 10:00:00 and completion at 10:00:02.5 give 2.5.
        if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            ProductionController.getInstance().StepStatistics.DStepTime =
                DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
    }

    private void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        // Forwards the worker's percentage and resource text to listeners on the thread that
        // BackgroundWorker raises ProgressChanged on.
        onReportProgress(e.ProgressPercentage, e.UserState);
    }

    private void M_worker_DoWork(object sender, DoWorkEventArgs e)
    {
        m_bConditionMet = false;
        // Failure is the default, so an early skip or an exception before the comparison reports
        // false to the completion handler.
        e.Result = false;

        try
        {
            m_worker.ReportProgress(0, Resources.SmiBluePuckTagEnableNfc_Step_ManageNfcConnection);
            ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));

            // With an empty NfcReaderCurrent or a pending cancellation, nothing is written or
            // read, e.Result stays false and only the 100 percent report and closing log entry
            // follow.
            if (!NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty) && !m_worker.CancellationPending)
            {
                ProductionLogger.getInstance().addLogEvent(new
                    ProductionLogEvent("Current configuration write in tag : "));

                // On the copied configuration, EN is set to 1, a production section is created
                // when missing, and PWD is given a fixed value; the resulting JSON is logged
                // before writing.
                if (null != m_tagConfig)
                {
                    if (m_tagConfig is TagBleBase300)
                    {
                        (m_tagConfig as TagBleBase300).properties.EN.value = 1;

                        if (null == (m_tagConfig as TagBleBase300).production)
                        {
                            (m_tagConfig as TagBleBase300).production = new JalnotorTagClassLibrary.JalnotorTags.Common.Configuration.Production();
                        }
                    
                        (m_tagConfig as TagBleBase300).production.PWD = 14101990;
                        ProductionLogger.getInstance().addLogEvent(new
                            ProductionLogEvent((m_tagConfig as TagBleBase300).toJson()));
                    }
                    else if (m_tagConfig is TagQp)
                    {
                        (m_tagConfig as TagQp).properties.EN.value = 1;

                        if (null == (m_tagConfig as TagQp).production)
                        {
                            (m_tagConfig as TagQp).production = new TagQp.Production();
                        }
                    
                        (m_tagConfig as TagQp).production.PWD = 14101990;
                        ProductionLogger.getInstance().addLogEvent(new
                            ProductionLogEvent((m_tagConfig as TagQp).toJson()));
                    }
                }
                
                // The tag is claimed only when it is not rejected, and when it is ProcessedUnvalid
                // only if this step set that state; WaitOne blocks until the tag's mutex is free,
                // then the tag becomes Pending with CurrentSmi set to this step's key.
                if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState
                        .Equals(ProdResult.EnuProdResultState.RejectedByCode))
                {
                    if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState
                            .Equals(ProdResult.EnuProdResultState.RejectedByUser))
                    {
                        if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState
                                .Equals(ProdResult.EnuProdResultState.ProcessedUnvalid) ||
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi ==
                            m_strKey)
                        {
                            if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                            {
                                m_bReleaseTag = true;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState =
                                    ProdResult.EnuProdResultState.Pending;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi =
                                    m_strKey;
                            }
                        }
                    }
                }

                m_worker.ReportProgress(33, Resources.SmiBluePuckTagEnableNfc_Step_WritingConfiguration);

                // Only a tag claimed above is written, and only a confirmed write that was not
                // cancelled is read back for checking; a failed write leaves e.Result false.
                if (m_bReleaseTag && NFCReaderController.getInstance().writeTag(m_tagConfig).Item1 && !m_worker.CancellationPending)
                {
                    m_worker.ReportProgress(66, Resources.SmiBluePuckTagEnableNfc_Step_MatchConfiguration);

                    bool l_bMatch = false;
                    // Only Item1 of the read tuple is used, as the configuration read back from
                    // the tag.
                    Tuple<object, object, long> l_Tuple = NFCReaderController.getInstance().readTag();

                    // The read configuration is copied into a fresh object of the same type and
                    // compared with Equals; a null read or a type different from m_tagConfig
                    // leaves the match false.
                    if (null != l_Tuple?.Item1)
                    {
                        if (m_tagConfig is TagBleBase300)
                        {
                            if (l_Tuple.Item1 is TagBleBase300)
                            {
                                TagBleBase300 l_tagConfigTemp = new TagBleBase300();
                                l_tagConfigTemp.copy(l_Tuple.Item1 as TagBleBase300);
                                l_bMatch = (m_tagConfig as TagBleBase300).Equals(l_tagConfigTemp);
                            }
                        }
                        else if (m_tagConfig is TagQp)
                        {                        
                            if (l_Tuple.Item1 is TagQp)
                            {
                                TagQp l_tagConfigTemp = new TagQp();
                                l_tagConfigTemp.copy(l_Tuple.Item1 as TagQp);
                                l_bMatch = (m_tagConfig as TagQp).Equals(l_tagConfigTemp);
                            }
                        }  
                    }

                    e.Result = l_bMatch;

                    if (l_bMatch)
                    {
                        ProductionLogger.getInstance()
                            .addLogEvent(new ProductionLogEvent("NFC Configuration Read and Write are Valid"));

                        // The same rejection and ownership checks are repeated before marking
                        // success; the tag passes through Pending to ProcessedValid, and
                        // transformation is incremented once for each confirmed write.
                        if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState
                                .Equals(ProdResult.EnuProdResultState.RejectedByCode))
                        {
                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult
                                    .ResultState
                                    .Equals(ProdResult.EnuProdResultState.RejectedByUser))
                            {
                                if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult
                                        .ResultState
                                        .Equals(ProdResult.EnuProdResultState.ProcessedUnvalid) ||
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult
                                        .CurrentSmi == m_strKey)
                                {
                                    m_bReleaseTag = true;
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult
                                            .ResultState =
                                        ProdResult.EnuProdResultState.Pending;
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult
                                            .CurrentSmi =
                                        m_strKey;
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation++;
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult
                                            .ResultState =
                                        ProdResult.EnuProdResultState.ProcessedValid;
                                }
                            }
                        }
                    }
                    else
                    {
                        ProductionLogger.getInstance()
                            .addLogEvent(new ProductionLogEvent("NFC CONFIGURATION IS INVALID !",
                                LogEventType.Error));
                    }
                }

                // The mutex is released after every attempt in which this step holds it, whether
                // the read-back matched or not.
                if (m_bReleaseTag)
                {
                    m_bReleaseTag = false;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                }
            }

            // Reported both after a completed write and after a skipped one, so progress always
            // reaches 100 when no exception occurs.
            m_worker.ReportProgress(100, Resources.SmiBluePuckTagEnableNfc_Step_Configuration);
            ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
        }
        catch (Exception exc)
        {
            ProductionLogger.getInstance()
                .addLogEvent(new ProductionLogEvent(
                    string.Format("Nfc reading / writing failed {0}", exc.Message), LogEventType.Error));
            ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));

            // Releases the tag's mutex if this step still holds it, so an exception does not leave
            // the tag locked for other steps.
            if (m_bReleaseTag)
            {
                m_bReleaseTag = false;
                TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
            }
        }
    }
}
