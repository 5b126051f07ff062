/*
 * Runs a production step that reads back each tag's name over HTTP and marks a tag valid when that
 * name matches its configuration. StartProcess gathers the tag keys of the parent batch container
 * into m_dicTags, then starts a BackgroundWorker. Its DoWork locks each tag's mutex, sends the
 * list of MAC identifiers, waits and polls the replies until every MAC has answered, the retry
 * limit is passed or a cancellation arrives. ProgressChanged forwards progress, and
 * RunWorkerCompleted sets each tag's final result state by parallel mode, then either restarts the
 * step or calls onCompleted. m_lTagsDone persists across runs and excludes tags from later starts,
 * while m_lstrLastTagsOk survives a start made while the step is active.
 */
using LanlaDor.Configuration;
using LanlaDor.Controller.Communication.http;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Model.Production;
using LanlaDor.Properties;
using LanlaDor.Views.Production.StatesConfiguration;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

namespace LanlaDor.Controller.StateMachine.Quuppa
{
    /// <summary>
    /// Serializable step; Url is excluded from XML, and DoWork reads the address from m_oMapItem,
    /// so the mapping item is what carries the endpoint.
    /// </summary>
    [Serializable]
    public class SmiQuuppaReadHttp : StateMachineItem
    {

        /// <summary>
        /// Number of retries allowed after the first request: the loop breaks once iTimeout exceeds
        /// 11, so a run makes the first send plus 12 retries, 13 sends in all.
        /// </summary>
        private const int I_MAX_ADVERTISING_EXPECTED = 11;
        /// <summary>
        /// Pause in milliseconds between each send and its receive; with 13 sends the worker can
        /// sleep about 130 seconds before giving up.
        /// </summary>
        private const int I_SLEEP_TILE = 10000;

        [XmlIgnore]
        public string Url { get => m_strUrl; set => m_strUrl = value; }

        /// <summary>
        /// Tag key to identifier string for the current run; identifiers are compared in lower case
        /// against the reply keys. In automatic tester mode the value is the MAC address from the
        /// tag's TagQp configuration instead.
        /// </summary>
        private Dictionary<int, string> m_dicTags = new Dictionary<int, string>();
        /// <summary>
        /// Keys counted as done; DoWork fills it and StartProcess never clears it, so a tag read
        /// once is skipped by every later start until clearTagDoneList runs.
        /// </summary>
        private List<int> m_lTagsDone = new List<int>();
        private string m_strUrl = string.Empty;
        /// <summary>
        /// Tag key to a flag telling whether the current thread holds that tag's mutex and must
        /// release it; DoWork and RunWorkerCompleted each take and release mutexes on their own
        /// thread, since a Mutex can only be released by the thread that owns it.
        /// </summary>
        private Dictionary<int, bool> m_dicReleaseTag = new Dictionary<int, bool>();
        public SmiQuuppaReadHttp()
        {
            initializeComponents();
        }

        /// <summary>
        /// Copies the mapping item, URL, transition configuration when present and adapter file,
        /// but starts with empty tag dictionaries and an empty done list.
        /// </summary>
        public SmiQuuppaReadHttp(SmiQuuppaReadHttp smi)
        {
            initializeComponents();
            m_oMapItem = ToolsMapping.clone(smi.m_oMapItem);
            this.m_strUrl = smi.Url;
            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }
        /// <summary>
        /// Define the Type of StateMachine
        /// </summary>
        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.QuuppaTagReadHttp);
            m_eStepAction = EnuTagTransformation.TagTransformation;
        }
        /// <summary>
        /// When the configuration is setting it must update the gui
        /// </summary>
        /// <param name="obj"></param>
        public override void setConfig(object obj)
        {
            base.setConfig(obj);
            onNotifyChanged();
        }

        /// <summary>
        /// Condition is meet when Completed has been done (without exception)
        /// </summary>
        /// <returns></returns>
        public override bool isConditionSucceed()
        {
            // m_bConditionMet is set false when DoWork begins and true at every completion
            // whatever the worker's outcome, so this reports that the last run has finished; the
            // read outcome itself is passed to onCompleted.
            return m_bConditionMet;
        }

        /// <summary>
        /// This method ask for worker to cancel the task if busy
        /// </summary>
        /// <returns></returns>
        public override int cancel()
        {
            // Cancellation is only noticed at the top of DoWork's retry loop, so a request during
            // the first send or any 10-second sleep waits for that step to end; the method returns
            // OK whether or not a worker was running.
            if (m_worker.IsBusy)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("Cancellation is happening while the processing is not finished : {0}", GetType()), LogEventType.Warning));
                m_worker.CancelAsync();
            }
            return StateMachineErrors.I_ERROR_OK;
        }
        /// <summary>
        /// this method clear the list of tags done, usefull if many but unefficient stepmachine, to restart to pending
        /// </summary>
        public void clearTagDoneList()
        {
            if (m_lTagsDone != null)
            {
                // After clearing, the next StartProcess readmits every batch tag that is not
                // rejected.
                m_lTagsDone.Clear();
            }
        }

        /// <summary>
        /// Start Process, attach events-handler and start Worker if not Busy
        /// If the Worker is busy, it must cancel it and start again when the worker state is canceled
        /// If the Tag list is empty Active with error, for update GUI
        /// </summary>
        /// <returns></returns>
        public override int StartProcess()
        {
            // Timing statistics are only opened by steps not in Parallel mode; RunWorkerCompleted
            // writes the duration back only when StepStatistics still carries this step's key.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }

            // Tags validated in the previous run stay in m_lstrLastTagsOk while the step is active
            // or active with error, so DoWork will not mark them valid or increment their
            // transformation count a second time.
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active) && !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                m_lstrLastTagsOk.Clear();
            }

            // When the worker is still busy, cancel is requested and RunWorkerCompleted starts
            // the step again.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // Both dictionaries are rebuilt on every start while the worker is idle, while
            // m_lTagsDone is kept. Tags handled in an earlier run stay excluded until
            // clearTagDoneList is called.
            m_dicReleaseTag.Clear();
            m_dicTags.Clear();
            m_eStateRunning = EnuStateRunning.state_running;

            // Unsubscribe
            m_worker.DoWork -= M_worker_DoWork;
            m_worker.ProgressChanged -= M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted -= M_worker_RunWorkerCompleted;

            // Subscribe
            m_worker.DoWork += M_worker_DoWork;
            m_worker.ProgressChanged += M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted += M_worker_RunWorkerCompleted;

            // Both flags are set before RunWorkerAsync, since ReportProgress and CancelAsync throw
            // on a worker that does not support them.
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            // Tags are only gathered when the parent key names a StateMachineContainer repeating
            // in Batch mode; any other parent falls through to the active-with-error path at the
            // end and returns I_ERROR_KO.
            if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) &&
             ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
            {
                if (((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer)
                                .ERepeatCondition).Equals(EnuContainerRepeatCondition.Batch))
                {
                    foreach (var i in (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys)
                    {
                        // A batch tag is taken when it is not rejected by code or by user, not
                        // already listed and not in m_lTagsDone; with a null m_lTagsDone no tag is
                        // taken. Example: batch keys 1,2,3 with 2 rejected by user and 3 done
                        // earlier gives m_dicTags {1}.
                        if (!TagProductionController.getInstance().getTagFromKey(i).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                        {
                            if (!TagProductionController.getInstance().getTagFromKey(i).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                            {
                                if (!m_dicTags.ContainsKey(i))
                                {
                                    if (m_lTagsDone != null && !m_lTagsDone.Contains(i))
                                    {
                                        m_dicTags.Add(i, TagProductionController.getInstance().getIdentifierFromKey(i));
                                        if (ProductionController.getInstance().getAutomaticTester())
                                        {
                                            // In automatic tester mode the identifier is replaced
                                            // by the MAC address from the TagQp configuration,
                                            // which is what DoWork later matches replies against.
                                            m_dicTags[i] = ((TagProductionController.getInstance().getTagFromKey(i).config as TagQp)!.properties.MacAddr.value).ToString()!;
                                        }
                                        // Each selected tag gets a release flag starting false, so
                                        // the lookups by key in DoWork and RunWorkerCompleted find
                                        // an entry.
                                        m_dicReleaseTag.Add(i, false);
                                    }
                                }
                            }
                        }
                    }

                    if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
                    {
                        // The number of tags selected for this run is stored only for non-Parallel
                        // steps, matching where the statistics were created.
                        ProductionController.getInstance().StepStatistics.ITags = m_dicTags.Count;
                    }

                    onStartedProgress(null);

                    // The worker is checked again after gathering tags, with the same
                    // cancel-and-restart handling as at the top.
                    if (m_worker.IsBusy)
                    {
                        m_worker.CancelAsync();
                        m_bRestartProcess = true;
                        return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
                    }
                    else
                    {
                        // An empty selection, for instance when every batch tag is rejected or
                        // already done, ends the step as active with error without running the
                        // worker.
                        if (m_dicTags != null && m_dicTags.Count > 0)
                        {
                            // Tags already processed are not anymore handled
                            m_worker.RunWorkerAsync();
                            return StateMachineErrors.I_ERROR_OK;
                        }
                        else
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            updateRunningState(false);
                            return StateMachineErrors.I_ERROR_KO;
                        }
                    }
                }
            }
            m_eStateRunning = EnuStateRunning.state_activeWithError;
            updateRunningState(false);
            return StateMachineErrors.I_ERROR_KO;
        }

        /// <summary>
        /// QP all the name in Hexa, while we need to convert into ASCII
        /// discard 0, convert Hexa into Byte and convert Byte into ASCII String 
        /// in this append, only one byte is kept out from QP
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        private byte[] getByteFromQuuppaName(string strName)
        {
            // Example: "0x41 0x42 0x43" becomes "414243" after the replacements; length 6 gives
            // 6/2-1 = 2 bytes read from offsets 2 and 4, so the result is 0x42,0x43 and the first
            // byte pair is skipped. The "00" removal applies to every occurrence of those two
            // characters in the string.
            strName = strName.Replace("0x", "").Replace("00", "").Replace(" ", "");
            // A stripped string shorter than 2 characters gives a length of -1 and throws; inside
            // DoWork that is caught and the run ends with a false outcome. An odd length drops the
            // last character, e.g. 7 characters give 2 bytes.
            byte[] data = new byte[(strName.Length / 2) - 1];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(strName.Substring((i + 1) * 2, 2), 16);
            }
            return data;
        }
        private void M_worker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs? e)
        {
            // All release flags are reset first, because those left true by DoWork refer to
            // mutexes already released on the worker thread; this handler sets a flag only for
            // mutexes it takes itself.
            foreach (var strKey in m_dicReleaseTag.Keys.ToList())
            {
                m_dicReleaseTag[strKey] = false;
            }

            bool bConditionMet = false;
            if (e != null)
            {
                // Cancelled is tested before Result because reading Result of a cancelled
                // BackgroundWorker run throws; null event args or a null Result leave the outcome
                // false.
                if (e.Cancelled)
                {
                    bConditionMet = false;
                }
                else if (e.Result != null)
                {
                    bConditionMet = (bool)e.Result;
                }
            }

            // One entry per tag of this run, pairing its key with whether it is in
            // m_lstrLastTagsOk, validated now or in an earlier run kept there; this list goes to
            // onCompleted.
            List<Tuple<int, bool>> lResultOperationBarCode = new List<Tuple<int, bool>>();
            List<int> lReject = new List<int>();
            foreach (var iStrKey in m_dicTags.Keys)
            {
                lResultOperationBarCode.Add(new Tuple<int, bool>(iStrKey, m_lstrLastTagsOk.Contains(iStrKey)));
                m_dicReleaseTag[iStrKey] = false;
                // In Parallel mode, a tag now owned by another step and not valid has its mutex
                // taken. It is rejected by code when the parent container's condition has
                // succeeded, or marked valid otherwise; either case sets active with error.
                if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
                {
                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) &&
                      ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer
                      && (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer)!.isConditionSucceed())
                    {
                        if ((TagProductionController.getInstance().getTagFromKey(iStrKey).prodResult.CurrentSmi
                                != this.m_strKey)
                            && (TagProductionController.getInstance().getTagFromKey(iStrKey).prodResult.ResultState
                                  != ProdResult.EnuProdResultState.ProcessedValid))
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            TagProductionController.getInstance().getTagFromKey(iStrKey).mutTag.WaitOne();
                            m_dicReleaseTag[iStrKey] = true;
                            (TagProductionController.getInstance().getTagFromKey(iStrKey).prodResult
                                .ResultState) = ProdResult.EnuProdResultState.RejectedByCode;
                            // Rejected keys are collected so they are logged together after the
                            // loop.
                            lReject.Add(iStrKey);

                        }
                    }
                    else
                    {
                        if ((TagProductionController.getInstance().getTagFromKey(iStrKey).prodResult.CurrentSmi
                      != this.m_strKey) && (TagProductionController.getInstance().getTagFromKey(iStrKey).prodResult.ResultState
                                     != ProdResult.EnuProdResultState.ProcessedValid))
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            TagProductionController.getInstance().getTagFromKey(iStrKey).mutTag.WaitOne();
                            m_dicReleaseTag[iStrKey] = true;
                            (TagProductionController.getInstance().getTagFromKey(iStrKey).prodResult
                                .ResultState) = ProdResult.EnuProdResultState.ProcessedValid;
                        }
                    }
                }
                else if (EnuParallelStateMachine.Main == m_eParallelStateMachine ||
                                        EnuParallelStateMachine.Both == m_eParallelStateMachine)
                {
                    // In Main or Both mode, a tag now owned by another step is marked unvalid
                    // under its mutex. A tag still owned by this step that was not validated, such
                    // as one left Pending because its reply name did not match, is marked unvalid
                    // without taking the mutex.
                    if ((TagProductionController.getInstance().getTagFromKey(iStrKey).prodResult.CurrentSmi
                      != this.m_strKey))
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(iStrKey).mutTag.WaitOne();
                        m_dicReleaseTag[iStrKey] = true;
                        (TagProductionController.getInstance().getTagFromKey(iStrKey).prodResult
                            .ResultState) = ProdResult.EnuProdResultState.ProcessedUnvalid;
                    }
                    else
                    {
                        if ((TagProductionController.getInstance().getTagFromKey(iStrKey).prodResult.ResultState
                                     != ProdResult.EnuProdResultState.ProcessedValid))
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            (TagProductionController.getInstance().getTagFromKey(iStrKey).prodResult
                                .ResultState) = ProdResult.EnuProdResultState.ProcessedUnvalid;
                        }
                    }
                }
                // The mutex is released in the same iteration that took it, so no tag stays locked
                // after this handler.
                if (m_dicReleaseTag[iStrKey])
                {
                    TagProductionController.getInstance().getTagFromKey(iStrKey).mutTag.ReleaseMutex();
                }
            }

            if (lReject.Count > 0)
            {
                ProductionLogger.getInstance().addLogEvent(
                    new ProductionLogEvent(string.Format("User Reject the current tags to be redone : {0}", string.Join(",", lReject)), LogEventType.Warning));
            }

            // Set whatever the outcome; running becomes active and running with error becomes
            // active with error, while a state already set to active with error above stays as it
            // is.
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

            // A restart was requested while the worker was still busy. Starting the step again
            // here gathers the tags anew and skips onCompleted for the cancelled run.
            if (m_bRestartProcess)
            {
                m_bRestartProcess = false;
                StartProcess();
            }
            else
            {
                onCompleted(bConditionMet, lResultOperationBarCode);
            }
            // After a restart, StartProcess has just recreated the statistics, and the completion
            // of the restarted run overwrites this value.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }
        /// <summary>
        /// When Progress change in Backgroundworker this event print in REdGUI the result
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_worker_ProgressChanged(object? sender, ProgressChangedEventArgs? e)
        {
            // UserState is a Tuple of the identifier list and a label at start, then a Tuple of
            // MAC, decoded name and label for each answered tag; both are passed through
            // unchanged.
            onReportProgress(e!.ProgressPercentage, e!.UserState);
        }
        /// <summary>
        /// Handle DoWork, it can only contains references from SMI and, Project but not from GUI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_worker_DoWork(object? sender, DoWorkEventArgs? e)
        {
            // The member is cleared as the run begins so isConditionSucceed reports false until
            // RunWorkerCompleted sets it; the local carries the outcome returned through e.Result.
            m_bConditionMet = false;
            var bConditionMet = true;
            try
            {
                //0 est valeur de debut, puis on la modifie avec la valeur de requete
                long lCounter = 0;
                //variable pour enregistrer les valeurs du MAC address recupere dans la requette
                Dictionary<string, string> dicMacAddressAndQuppaNameResult = new Dictionary<string, string>();
                string strQuuppaName = string.Empty;
                var iTimeout = 0;
                HttpQuuppaCommand httpQp = new HttpQuuppaCommand();
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));
                // The URL comes from the mapping item's object name, overwriting any value set
                // through Url.
                m_strUrl = m_oMapItem.StrObjectName;
                if (m_dicTags is not null)
                {
                    // Each tag's mutex is awaited without a timeout, so the worker blocks until
                    // any other holder releases it. Once held, the tag is marked Pending and owned
                    // by this step, which RunWorkerCompleted later checks through CurrentSmi.
                    foreach (int iTag in m_dicTags.Keys)
                    {
                        if (TagProductionController.getInstance().getTagFromKey(iTag).mutTag.WaitOne())
                        {
                            m_dicReleaseTag[iTag] = true;
                            TagProductionController.getInstance()
                                .getTagFromKey(iTag).prodResult.ResultState = ProdResult.EnuProdResultState.Pending;
                            TagProductionController.getInstance()
                                .getTagFromKey(iTag).prodResult.CurrentSmi = this.m_strKey;
                        }
                    }
                }
                // Progress 0 carries the whole identifier list together with the step label.
                m_worker!.ReportProgress(0, new Tuple<List<string>, string>(m_dicTags!.Values.ToList(), Resources.SmiQuuppaTagRead_Step_Configuration));
                var liMac = new List<string>();
                foreach (int iTag in m_dicTags!.Keys)
                {
                    liMac.Add(TagProductionController.getInstance().getIdentifierFromKey(iTag).ToLower());
                }
                // In automatic tester mode the request names only the single MAC address
                // configured for the tester, not the tags' identifiers.
                if (ProductionController.getInstance().getAutomaticTester())
                {
                    liMac = new List<string>() { DmConfiguration.getInstance().CfgProduction.AutomatedStateMachineItems[ProductionTesterConfigurationTools.KEY_QP_MACADDR_HTTP_REQUEST] };

                }

                string strJson = httpQp.formatMacAddressList(liMac);
                // The counter returned by this first send is reused by every later receive; the
                // return values of the retry sends are discarded.
                lCounter = httpQp.send(m_strUrl, strJson, HttpQuuppaCommand.getName, "000000000000000000000000");
                Thread.Sleep(I_SLEEP_TILE);
                dicMacAddressAndQuppaNameResult.Clear();
                // After the 10-second wait the reply is read as a map keyed by MAC, which is
                // looked up below with lower-case keys.
                dicMacAddressAndQuppaNameResult = httpQp.receive(m_strUrl, HttpQuuppaCommand.getName, lCounter);
                var liMacInUse = new List<string>(); // the list of the done mac

                if (dicMacAddressAndQuppaNameResult is not null)
                {
                    // For each requested MAC present in the reply, the tag with that identifier is
                    // found and its decoded name compared with the Name in its TagQp
                    // configuration; a match not yet counted makes the tag ProcessedValid and
                    // increments its transformation count once.
                    foreach (var iMacInList in liMac)
                    {
                        string formattedmac = iMacInList.ToLower();
                        if (dicMacAddressAndQuppaNameResult.ContainsKey(formattedmac))
                        {
                            if (m_dicTags!.Any(x => x.Value.ToLower().Equals(formattedmac)))
                            {
                                var iTag = m_dicTags!.First(x => x.Value.ToLower().Equals(formattedmac)).Key;
                                strQuuppaName = Encoding.ASCII.GetString(getByteFromQuuppaName(dicMacAddressAndQuppaNameResult[formattedmac]));
                                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("http Configuration Name is readed " + strQuuppaName));
                                if ((TagProductionController.getInstance()
                                    .getTagFromKey(iTag).config is TagQp) &&
                                    (strQuuppaName.Equals((TagProductionController.getInstance()
                                    .getTagFromKey(iTag).config as TagQp)!.properties.Name.value.ToString())) &&
                                    (!m_lstrLastTagsOk.Contains(iTag)))
                                {
                                    TagProductionController.getInstance().getTagFromKey(iTag).prodResult.ResultState
                            = ProdResult.EnuProdResultState.ProcessedValid;
                                    TagProductionController.getInstance().getTagFromKey(iTag).transformation++;
                                    m_lstrLastTagsOk.Add(iTag);
                                }
                            }
                            // Any MAC that answered counts as done even when the name did not
                            // match, so its tag leaves the retry list and stays Pending for
                            // RunWorkerCompleted to judge.
                            liMacInUse.Add(formattedmac);
                            m_lTagsDone.Add(m_dicTags.FirstOrDefault(x => x.Value.ToLower().Equals(formattedmac)).Key);
                            // Integer percentage of done keys over this run's tags, e.g. 3 done of
                            // 4 tags gives 300/4 = 75; m_lTagsDone also holds keys from earlier
                            // runs until it is cleared.
                            int iProgressValue = 100 * m_lTagsDone.Count / m_dicTags.Count;
                            m_worker.ReportProgress(iProgressValue, new Tuple<string, string, string>(formattedmac, strQuuppaName, Resources.SmiQuuppaTagRead_Step_Configuration));
                        }
                    }


                    // Answered MACs are removed after the scan rather than inside it, because
                    // removing from liMac while it is being enumerated would throw.
                    foreach (string strMac in liMacInUse)
                    {
                        if (liMac.Contains(strMac))
                        {
                            liMac.Remove(strMac);
                        }
                    }
                }

                // Retries continue until every MAC has answered; each pass checks cancellation
                // first, then the retry limit, and resends only the MACs still missing.
                while (liMac.Count != 0)
                {
                    if (m_worker.CancellationPending)
                    {
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Process detect a cancellation, leaving the processing thread", LogEventType.Warning));
                        // Setting Cancel makes RunWorkerCompleted see Cancelled and treat the run
                        // as failed.
                        e!.Cancel = true;
                        bConditionMet = false;
                        break;
                    }
                    // iTimeout counts retries already sent, so the break comes when it reaches 12.
                    if (iTimeout > I_MAX_ADVERTISING_EXPECTED)
                    {
                        e!.Result = false;
                        bConditionMet = false;
                        break;
                    }
                    strJson = httpQp.formatMacAddressList(liMac);
                    httpQp.send(m_strUrl, strJson, HttpQuuppaCommand.getName, "000000000000000000000000");
                    Thread.Sleep(I_SLEEP_TILE);
                    iTimeout++;
                    dicMacAddressAndQuppaNameResult?.Clear();
                    dicMacAddressAndQuppaNameResult = httpQp.receive(m_strUrl, HttpQuuppaCommand.getName, lCounter);
                    if (dicMacAddressAndQuppaNameResult is not null)
                    {
                        foreach (var iMacInList in liMac)
                        {
                            string formattedmac = iMacInList.ToLower();
                            if (dicMacAddressAndQuppaNameResult.ContainsKey(formattedmac))
                            {
                                if (m_dicTags!.Any(x => x.Value.ToLower().Equals(formattedmac)))
                                {
                                    var iTag = m_dicTags!.First(x => x.Value.ToLower().Equals(formattedmac)).Key;
                                    strQuuppaName = Encoding.ASCII.GetString(getByteFromQuuppaName(dicMacAddressAndQuppaNameResult[formattedmac]));
                                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("http Configuration Name is readed " + strQuuppaName));
                                    if ((TagProductionController.getInstance()
                                       .getTagFromKey(iTag).config is TagQp) &&
                                         (strQuuppaName.Equals((TagProductionController.getInstance()
                                       .getTagFromKey(iTag).config as TagQp)!.properties.Name.value.ToString())) &&
                                           (!m_lstrLastTagsOk.Contains(iTag)))
                                    {
                                        TagProductionController.getInstance().getTagFromKey(iTag).prodResult.ResultState
                                         = ProdResult.EnuProdResultState.ProcessedValid;
                                        TagProductionController.getInstance().getTagFromKey(iTag).transformation++;
                                        m_lstrLastTagsOk.Add(iTag);
                                    }
                                }
                                // Same bookkeeping as the first pass: answered MACs count as done
                                // whether or not the name matched.
                                liMacInUse.Add(formattedmac);
                                m_lTagsDone.Add(m_dicTags.FirstOrDefault(x => x.Value.ToLower().Equals(formattedmac)).Key);
                                int iProgressValue = 100 * m_lTagsDone.Count / m_dicTags.Count;
                                m_worker.ReportProgress(iProgressValue, new Tuple<string, string, string>(formattedmac, strQuuppaName, Resources.SmiQuuppaTagRead_Step_Configuration));
                            }
                        }
                        foreach (string strMac in liMacInUse)
                        {
                            if (liMac.Contains(strMac))
                            {
                                liMac.Remove(strMac);
                            }
                        }
                    }
                }
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
            }
            catch (Exception ex)
            {
                // Any exception, including one from decoding a reply name, ends the run with a
                // false outcome; the mutex release below sits outside the try, so held mutexes are
                // still released.
                var strMessage = ex.Message;
                bConditionMet = false;
            }
            // In automatic tester mode every tag of the run is marked valid and its transformation
            // count incremented after the loop, whatever the replies were; the logged text is the
            // tag's stored MAC address.
            if (ProductionController.getInstance().getAutomaticTester())
            {
                foreach (var i in m_dicTags)
                {
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("http Configuration Name is readed " + m_dicTags[i.Key]));
                    TagProductionController.getInstance().getTagFromKey(i.Key).prodResult.ResultState
                         = ProdResult.EnuProdResultState.ProcessedValid;
                    TagProductionController.getInstance().getTagFromKey(i.Key).transformation++;
                }
            }

            // Mutexes are released here on the worker thread that took them, using the flags set
            // when each was acquired.
            if (m_dicReleaseTag is not null)
            {
                foreach (var strKey in m_dicReleaseTag)
                {
                    if (strKey.Value)
                    {
                        TagProductionController.getInstance().getTagFromKey(strKey.Key).mutTag.ReleaseMutex();
                    }
                }
            }
            // A timeout leaves both e.Result and the local false; after a cancellation the Result
            // set here is not read, since RunWorkerCompleted tests Cancelled first.
            e!.Result = bConditionMet;
        }

    }
}
