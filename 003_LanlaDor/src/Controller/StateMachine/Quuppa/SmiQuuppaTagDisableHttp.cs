/*
 * Runs a production step that switches off a batch of Quuppa tags over HTTP and records, per tag,
 * whether the disable was confirmed. StartProcess picks tags from the parent batch container,
 * fills m_dicTagDisable and m_dicReleaseTag with the same keys, and starts the shared background
 * worker. M_worker_DoWork locks each tag and sends the disable command to the address taken from
 * the map item. It then polls until every tag reports disabled, the round cap is reached or
 * cancellation is requested. M_worker_RunWorkerCompleted settles tags this step did not finish,
 * updates the running state, and either restarts or reports completion, with each tag's mutTag
 * mutex guarding its prodResult.
 */
using LanlaDor.Controller.Communication.http;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachineUpdate;
using static LanlaDor.Controller.StateMachineUpdate.ProdResult;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Views.Production.StatesConfiguration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;

namespace LanlaDor.Controller.StateMachine.Quuppa
{
    [System.Serializable]
    public class SmiQuuppaTagDisableHttp : StateMachineItem
    {
        /// <summary>
        /// Cap on polling rounds in M_worker_DoWork. The check runs before each send with the
        /// number of rounds already done, so up to 28 disable commands go out (rounds 0 through 27)
        /// before the loop gives up with a false result.
        /// </summary>
        private const int I_MAX_ADVERTISING_EXPECTED = 27;
        /// <summary>
        /// Passed unchanged as the age argument of HttpQuuppaCommand.IsDisable on every polling
        /// round.
        /// </summary>
        private const int I_MAX_AGE = 20000;

        /// <summary>
        /// Tags chosen by StartProcess, keyed by tag key. The value turns true once the server
        /// confirms the tag disabled, or at once under the automatic tester. DoWork iterates these
        /// keys to build the MAC list and to compute progress.
        /// </summary>
        private Dictionary<int, bool> m_dicTagDisable = new Dictionary<int, bool>();
        /// <summary>
        /// Backing field for Url. DoWork overwrites it with the map item's object name at the start
        /// of every run, so a value set through Url or the copy constructor is replaced before any
        /// HTTP call.
        /// </summary>
        private string m_strUrl = string.Empty;

        /// <summary>
        /// Not serialized; the address used at run time comes from the map item.
        /// </summary>
        [XmlIgnore]
        public string Url { get => m_strUrl; set => m_strUrl = value; }

        public SmiQuuppaTagDisableHttp()
        {
            initializeComponents();
        }
        /// <summary>
        /// Copy constructor: copies the map item through ToolsMapping.clone and builds its own
        /// TransitionConfiguration from the source's when one exists. The tag dictionaries start
        /// empty.
        /// </summary>
        public SmiQuuppaTagDisableHttp(SmiQuuppaTagDisableHttp smi)
        {
            initializeComponents();
            m_oMapItem = ToolsMapping.clone(smi.m_oMapItem);
            m_strUrl = smi.Url;
            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }
        /// <summary>
        /// Shared by both constructors: sets the step type and marks the step as a tag
        /// transformation.
        /// </summary>
        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.QuuppaTagDisableHttp);

            m_eStepAction = EnuTagTransformation.TagTransformation;
        }

        /// <summary>
        /// Per tag key, true while the current thread holds that tag's mutTag mutex. StartProcess
        /// adds keys here together with m_dicTagDisable, which lets the completion handler index
        /// this dictionary for every selected tag.
        /// </summary>
        private Dictionary<int, bool> m_dicReleaseTag = new Dictionary<int, bool>();
        /// <summary>
        /// Keys of tags confirmed disabled by a run of this instance. StartProcess in parallel mode
        /// skips tags already listed here.
        /// </summary>
        private List<int> m_lTagsDone = new List<int>();

        public override void setConfig(object obj)
        {
            base.setConfig(obj);

            onNotifyChanged();
        }
        /// <summary>
        /// False from the moment DoWork starts until the completion handler runs, so a caller
        /// polling this sees the step as done only after tag states are settled.
        /// </summary>
        public override bool isConditionSucceed()
        {
            return m_bConditionMet;
        }

        /// <summary>
        /// Only requests cancellation. DoWork sees the request at the top of its next polling
        /// round, so a round already in progress still sends and polls. Returns OK whether or not a
        /// worker was running.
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
        /// Selects the tags for this run and starts the worker. Returns OK once started, or the
        /// busy error after scheduling a restart.
        /// </summary>
        public override int StartProcess()
        {
            // A worker that is still running cannot be started again. It is asked to cancel, and
            // the completion handler calls StartProcess again because m_bRestartProcess is set.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // Step timing statistics are created only for non-parallel runs. The completion
            // handler fills in the elapsed time when the statistics key still matches this step.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }

            // Tags confirmed in an earlier run are forgotten unless the step is already active. A
            // re-entry while active keeps them, so transformation is not incremented again for the
            // same tag.
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active) && !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                m_lstrLastTagsOk.Clear();
            }

            // Parallel runs keep the previous selections and add to them; other runs start from an
            // empty selection.
            if (!m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
            {
                m_dicTagDisable.Clear();
                m_dicReleaseTag.Clear();
            }

            m_eStateRunning = EnuStateRunning.state_running;

            // Handlers are removed before being added, so repeated StartProcess calls on the
            // shared worker never subscribe twice. A double subscription would run DoWork and the
            // completion logic twice per run.
            m_worker.DoWork -= new System.ComponentModel.DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged -= new System.ComponentModel.ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);

            m_worker.DoWork += new System.ComponentModel.DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(M_worker_ProgressChanged);
            m_worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);

            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            // Tags are selected only when the parent step is a StateMachineContainer repeating per
            // batch. Otherwise nothing is added, and the worker runs with whatever the
            // dictionaries already hold, which is nothing for a non-parallel run.
            if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
            {
                if (((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch)))
                {
                    foreach (int iKeyTag in ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys))
                    {
                        // Tags already rejected by code or by the user are never selected.
                        if (!TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode))
                        {
                            if (!TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser))
                            {
                                bool bAdd = false;

                                if (m_eParallelStateMachine.Equals(EnuParallelStateMachine.Parallel))
                                {
                                    // Sequence split
                                    if (TagProductionController.getInstance().getTagFromKey(iKeyTag).transformation >= ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).INumTagTransfo))
                                    {
                                        string strCurrentSMI = TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.CurrentSmi;
                                        string strKeyParent = strCurrentSMI != null ? ProductionController.getInstance().getStepFromKey(strCurrentSMI).StrKeyParent : null;
                                        // In parallel mode a tag qualifies only once its
                                        // transformation count reaches the container's
                                        // INumTagTransfo and it has a current step. Because &&
                                        // binds tighter than ||, this test is true when that step
                                        // is not among the running steps or when its parent is a
                                        // container. Tags in m_lTagsDone are then skipped.
                                        if (strCurrentSMI != null && (!ProductionController.getInstance().getCurrents().Contains(strCurrentSMI)
                                        || (ProductionController.getInstance().getCurrents().Contains(strCurrentSMI))
                                        && ProductionController.getInstance().getStepFromKey(strKeyParent) is StateMachineContainer))
                                        {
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
                                    // False means not yet confirmed. Under the automatic tester
                                    // the tag counts as disabled at once, and DoWork later sends
                                    // no HTTP command for it.
                                    m_dicTagDisable.Add(iKeyTag, false);
                                    if (ProductionController.getInstance().getAutomaticTester())
                                    {
                                        m_dicTagDisable[iKeyTag] = true;
                                    }

                                    // Registered with the same key so the completion handler can
                                    // index m_dicReleaseTag for every selected tag.
                                    m_dicReleaseTag.Add(iKeyTag, false);
                                }
                            }
                        }

                    }
                }
            }

            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                // Records how many tags this run handles, for the statistics.
                ProductionController.getInstance().StepStatistics.ITags = m_dicTagDisable.Count;
            }

            onStartedProgress(null);

            // Re-checked after selection. If the worker became busy meanwhile, the same
            // cancel-and-restart path as above is taken.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }
            else
            {
                m_worker.RunWorkerAsync();
            }

            return StateMachineErrors.I_ERROR_OK;
        }

        private void M_worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The flags DoWork set belonged to the worker thread. A Mutex is owned by the thread
            // that acquired it, so this handler starts with all flags false and releases only
            // locks it takes itself.
            foreach (int iKeyTag in m_dicReleaseTag.Keys.ToList())
            {
                m_dicReleaseTag[iKeyTag] = false;
            }

            // A cancelled or result-less run counts as failed; otherwise the bool set by DoWork is
            // used.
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

            List<Tuple<int, bool>> liTagStatus = new List<Tuple<int, bool>>();
            List<int> liTagRejected = new List<int>();

            // Settles each selected tag that this run did not finish. Each branch that changes a
            // tag owned by another step first waits on the tag's mutex and flags it for release at
            // the bottom of the loop.
            foreach (KeyValuePair<int, bool> pair in m_dicTagDisable)
            {
                liTagStatus.Add(new Tuple<int, bool>(pair.Key, pair.Value));
                int iKeyTag = pair.Key;

                if (EnuParallelStateMachine.Parallel == this.m_eParallelStateMachine)
                {
                    // In parallel mode, when the parent container's condition has succeeded, tags
                    // owned by another step and not yet valid are rejected by code and listed for
                    // a warning log.
                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent)
                        && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer
                        && (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed()) //Recursive batch
                    {

                        if (TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.CurrentSmi != m_strKey
                            && TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;

                            TagProductionController.getInstance().getTagFromKey(iKeyTag).mutTag.WaitOne();
                            m_dicReleaseTag[iKeyTag] = true;
                            TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState = EnuProdResultState.RejectedByCode;
                            liTagRejected.Add(iKeyTag);
                        }
                    }
                    else if (TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.CurrentSmi != m_strKey
                        && TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;

                        TagProductionController.getInstance().getTagFromKey(iKeyTag).mutTag.WaitOne();
                        m_dicReleaseTag[pair.Key] = true;
                        TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState = EnuProdResultState.ProcessedValid;
                    }
                }
                else if (EnuParallelStateMachine.Main == this.m_eParallelStateMachine || EnuParallelStateMachine.Both == this.m_eParallelStateMachine)
                {
                    // In Main or Both mode, a tag now owned by another step is marked
                    // ProcessedUnvalid under its mutex. A tag still owned by this step that did
                    // not reach ProcessedValid is marked ProcessedUnvalid without locking. Either
                    // case flags the step as active with error.
                    if (TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.CurrentSmi != m_strKey)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;

                        TagProductionController.getInstance().getTagFromKey(iKeyTag).mutTag.WaitOne();
                        m_dicReleaseTag[pair.Key] = true;
                        TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                    }
                    else if (TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                    }
                }
                // Releases only a mutex acquired in this iteration, on the same thread that
                // acquired it.
                if (m_dicReleaseTag[(pair.Key)])
                {
                    TagProductionController.getInstance().getTagFromKey(iKeyTag).mutTag.ReleaseMutex();
                }
            }
            if (liTagRejected.Count() > 0)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format(Resources.SmiParallel_Tags_Rejection, string.Join(",", liTagRejected)), LogEventType.Warning));
            }
            // Set even when the run failed or was cancelled; the outcome travels through bResult
            // and the running state instead.
            m_bConditionMet = true;

            // Error states set above are kept; only the plain running states move to their active
            // counterparts.
            if (m_eStateRunning.Equals(EnuStateRunning.state_running))
            {
                m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            updateRunningState(false);

            // Set by a StartProcess call that found the worker busy. The worker is no longer busy
            // inside this handler, so StartProcess starts a fresh run and onCompleted is not
            // raised for the cancelled one. The flag is cleared only after StartProcess returns.
            if (m_bRestartProcess)
            {
                StartProcess();
                m_bRestartProcess = false;
            }
            else
            {
                onCompleted(bResult, liTagStatus);
            }

            // Elapsed time is stored only when the current statistics object was created for this
            // step's key.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        private void M_worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {

            // Forwards worker progress to the step's listeners. The user state is either a status
            // text or the tuple built in DoWork.
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// Worker body, run on a thread-pool thread. It reaches the UI only through ReportProgress.
        /// </summary>
        private void M_worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The condition stays false for the whole run; only the completion handler sets it
            // back to true.
            m_bConditionMet = false;
            bool bResult = true;
            try
            {
                int iCompteur = 0;
                HttpQuuppaCommand oHttpQuuppa = new HttpQuuppaCommand();

                m_worker.ReportProgress(00, Resources.SmiBluePuckTagEnableNfc_Step_WritingConfiguration);

                // The map item's object name serves as the HTTP address for every command and
                // status query of this run.
                m_strUrl = m_oMapItem.StrObjectName;

                // WaitOne without a timeout blocks until the tag's mutex is free, so this worker
                // waits for any other step holding the tag. Each locked tag is claimed for this
                // step as Pending and flagged for release at the end of DoWork.
                foreach (KeyValuePair<int, bool> pair in m_dicTagDisable)
                {
                    if (TagProductionController.getInstance().getTagFromKey(pair.Key).mutTag.WaitOne())
                    {
                        m_dicReleaseTag[pair.Key] = true;
                        TagProductionController.getInstance().getTagFromKey(pair.Key).prodResult.ResultState = EnuProdResultState.Pending;
                        TagProductionController.getInstance().getTagFromKey(pair.Key).prodResult.CurrentSmi = m_strKey;
                    }
                }

                List<string> liMac = new List<string>();

                // One identifier per selected tag, so liMac starts with the same count as
                // m_dicTagDisable.
                foreach (KeyValuePair<int, bool> pair in m_dicTagDisable)
                {
                    liMac.Add(TagProductionController.getInstance().getIdentifierFromKey(pair.Key));
                }

                // The automatic tester sends nothing; its tags are marked valid after the try
                // block instead.
                if (ProductionController.getInstance().getAutomaticTester())
                {
                    liMac.Clear();
                }

                if (liMac.Count > 0)
                {
                    ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));
                }
                // Each round sends the disable command for all tags not yet confirmed, waits, then
                // asks the server which of them are disabled, and confirmed tags leave liMac. The
                // loop ends when liMac is empty, on cancellation, or after the round cap.
                while (liMac.Count > 0)
                {
                    if (m_worker.CancellationPending)
                    {
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Process detect a cancellation, leaving the processing thread", LogEventType.Warning));
                        e.Cancel = true;
                        bResult = false;
                        break;
                    }
                    if (iCompteur > I_MAX_ADVERTISING_EXPECTED)
                    {
                        bResult = false;
                        break;
                    }

                    // The remaining MACs are formatted into one list and sent in a single request
                    // per round.
                    string strMac = oHttpQuuppa.formatMacAddressList(liMac);

                    oHttpQuuppa.send(m_strUrl, strMac, HttpQuuppaCommand.disable, "000000000000000000000000");

                    Thread.Sleep(I_PARALLEL_SLEEP_TILE);
                    iCompteur++;

                    // A null answer leaves liMac unchanged, and the round still counts toward the
                    // cap.
                    Dictionary<string, bool> di = HttpQuuppaCommand.IsDisable(m_strUrl, liMac, I_MAX_AGE);
                    if (di != null)
                    {
                        List<string> liMacToRemove = new List<string>();
                        foreach (string mac in liMac)
                        {
                            if (di.ContainsKey(mac))
                            {
                                if (di[mac])
                                {
                                    // A MAC maps back to its tag key by comparing identifiers; the
                                    // first matching tag is taken.
                                    if (m_dicTagDisable.Any(x => TagProductionController.getInstance().getIdentifierFromKey(x.Key) == mac))
                                    {
                                        int iKeyTag = m_dicTagDisable.First(x => TagProductionController.getInstance().getIdentifierFromKey(x.Key) == mac).Key;
                                        m_dicTagDisable[iKeyTag] = di[mac];
                                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("http Configuration En is readed " + m_dicTagDisable[iKeyTag]));
                                        // Listing the tag in m_lstrLastTagsOk keeps transformation
                                        // from being incremented more than once per tag while the
                                        // list is kept.
                                        if (m_lstrLastTagsOk != null && !m_lstrLastTagsOk.Contains(iKeyTag))
                                        {
                                            m_lstrLastTagsOk.Add(iKeyTag);
                                            TagProductionController.getInstance().getTagFromKey(iKeyTag).transformation++;
                                        }
                                        // For Quuppa tag configurations the stored EN property is
                                        // set to 0, so the configuration matches the disabled tag.
                                        if (TagProductionController.getInstance().getTagFromKey(iKeyTag).config is TagQp)
                                        {
                                            (TagProductionController.getInstance().getTagFromKey(iKeyTag).config as TagQp).properties.EN.value = 0;
                                        }

                                        TagProductionController.getInstance().getTagFromKey(iKeyTag).prodResult.ResultState = EnuProdResultState.ProcessedValid;

                                    }
                                    liMacToRemove.Add(mac);
                                    // Recorded so later parallel runs skip this tag in
                                    // StartProcess.
                                    m_lTagsDone.Add(m_dicTagDisable.FirstOrDefault(x => TagProductionController.getInstance().getIdentifierFromKey(x.Key) == mac).Key);
                                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("http Configuration Read and Write are Valid"));
                                }
                            }
                        }
                        foreach (string mac in liMacToRemove)
                        {
                            if (liMac.Contains(mac))
                            {
                                liMac.Remove(mac);
                            }
                        }
                        // Percentage of selected tags confirmed. m_dicTagDisable cannot be empty
                        // here because liMac started with one entry per key. Example: 4 tags with
                        // 1 MAC left gives 100 * 3 / 4 = 75.
                        int ipCentProgessBar = (100 * (m_dicTagDisable.Keys.Count - liMac.Count) / m_dicTagDisable.Keys.Count);
                        // The user state carries all tag keys and their confirmation flags in
                        // matching order, so the progress handler can show status per tag.
                        m_worker.ReportProgress(ipCentProgessBar, new Tuple<List<int>, List<bool>, string>(m_dicTagDisable.Keys.ToList(), m_dicTagDisable.Values.ToList(), Resources.SmiQuuppaTagRead_Step_Configuration));
                    }
                }
                m_worker.ReportProgress(100, Resources.SmiBluePuckTagEnableNfc_Step_Configuration);
                if (liMac.Count > 0)
                {
                    ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
                }
            }
            catch (Exception e1)
            {
                // Any exception ends the run as failed. The mutexes are still released below,
                // because the release loop sits outside the try.
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("http reading / writing failed {0}", e1.Message), LogEventType.Error));
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
                bResult = false;
            }

            // Read by the completion handler unless the run was cancelled.
            e.Result = bResult;


            // Automatic tester: every selected tag is marked valid and counted as transformed
            // once, with no HTTP exchange.
            if (ProductionController.getInstance().getAutomaticTester())
            {
                foreach (KeyValuePair<int, bool> pair in m_dicTagDisable)
                {
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("http Configuration En is readed " + m_dicTagDisable[pair.Key]));
                    TagProductionController.getInstance().getTagFromKey(pair.Key).prodResult.ResultState = EnuProdResultState.ProcessedValid;
                    if (m_lstrLastTagsOk != null && !m_lstrLastTagsOk.Contains(pair.Key))
                    {
                        m_lstrLastTagsOk.Add(pair.Key);
                        TagProductionController.getInstance().getTagFromKey(pair.Key).transformation++;
                    }
                }
            }

            // Releases, on the worker thread that took them, every tag mutex locked at the start
            // of DoWork, whether the loop succeeded, failed or was cancelled.
            foreach (KeyValuePair<int, bool> pair in m_dicReleaseTag)
            {
                if (pair.Value)
                {
                    TagProductionController.getInstance().getTagFromKey(pair.Key).mutTag.ReleaseMutex();
                }
            }

        }
    }
}
