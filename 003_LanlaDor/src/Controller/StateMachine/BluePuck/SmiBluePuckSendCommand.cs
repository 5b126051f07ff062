/*
 * Runs one production step that sends a Bluetooth command, with its argument and password, to
 * every tag of the parent batch container that is not already rejected, then waits until each tag
 * is confirmed. StartProcess fills m_dicCommandValid with those tag keys set to false, opens a
 * MsBluetoothSendCommand subscription and starts the background worker. M_worker_DoWork marks the
 * tags Pending under their mutex, sends the commands, and polls every 100 ms, reporting each
 * queued response as progress, until every entry has been set true through setTagValid or
 * cancellation is requested. M_worker_RunWorkerCompleted then closes the subscription, settles the
 * final state of each tag that did not finish validly, and reports the per-tag results through
 * onCompleted.
 */
using JalnotorCommunicationLibrary.Microservices.Communication;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachineUpdate;
using static LanlaDor.Controller.StateMachineUpdate.ProdResult;
using LanlaDor.Model.Production;
using LanlaDor.Views.Production.StatesConfiguration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using static JalnotorCommunicationLibrary.Microservices.Communication.MsBluetoothSendCommand;

namespace LanlaDor.Controller.StateMachine.BluePuck
{
    /// <summary>
    /// Step item configured by a command, argument and password triple; the copy constructor and
    /// setConfig mirror that triple into OCurrentStateObject, while the property setters do not.
    /// </summary>
    public class SmiBluePuckSendCommand : StateMachineUpdate.StateMachineItem
    {
        /// <summary>
        /// Sent as the command of each tag's request and shown, together with the argument, in the
        /// first progress message.
        /// </summary>
        public string StrCommand 
        {
            get
            {
                return m_strCommand;
            }
            set
            {
                m_strCommand = value;
            }
        }
        /// <summary>
        /// Sent in the data slot of each tag's command tuple.
        /// </summary>
        public string StrArgument
        {
            get
            {
                return m_strArgument;
            }
            set
            {
                m_strArgument = value;
            }
        }
        /// <summary>
        /// Sent in the password slot of each tag's command tuple.
        /// </summary>
        public string StrPassword
        {
            get
            {
                return m_strPassword;
            }
            set
            {
                m_strPassword = value;
            }
        }

        // attributes
        private string m_strCommand = string.Empty;
        private string m_strArgument = string.Empty;
        private string m_strPassword = string.Empty;
        /// <summary>
        /// Maps each collected tag key to whether its command has been confirmed; false means still
        /// waiting. Rebuilt on every StartProcess, it drives the send list, the polling loop, the
        /// progress percentage and the final result.
        /// </summary>
        private Dictionary<int, bool> m_dicCommandValid = new Dictionary<int, bool>();
        /// <summary>
        /// Responses appended by the event handler and consumed oldest first by the worker loop;
        /// Item1 is used as the device identifier and Item3 as the progress text.
        /// </summary>
        private List<Tuple<string, string, string>> m_lResponse = new List<Tuple<string, string, string>>();
        /// <summary>
        /// Created anew by each subscribeConnection call and released in the completion handler.
        /// </summary>
        private MsBluetoothSendCommand m_bleMsCommand;
        
        // constructors
        public SmiBluePuckSendCommand() : base()
        {
            initializeComponents();
        }

        /// <summary>
        /// Copies the configuration of another item: the map item is cloned, the transition
        /// configuration is copied only when present, and the current state object is rebuilt from
        /// the copied triple. The tag dictionary and response list start empty rather than copied.
        /// </summary>
        public SmiBluePuckSendCommand(SmiBluePuckSendCommand smi) : base()
        {
            initializeComponents();
            m_oMapItem = ToolsMapping.clone(smi.OMapItem);
            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }
            m_strGuiAdapterFile = smi.StrGuiAdapterFile;
            m_strCommand = smi.StrCommand;
            m_strArgument = smi.StrArgument;
            this.m_strPassword = smi.StrPassword; 
            this.OCurrentStateObject = new Tuple<string, string, string>(m_strCommand, m_strArgument, m_strPassword);
        }
        
        /// <summary>
        /// Defaults shared by both constructors; the current state object is built from the field
        /// values at that moment, which are empty strings in a fresh item.
        /// </summary>
        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.BluePuckSendCommand);
            m_oCurrentStateObject = new Tuple<string, string, string>(m_strCommand, m_strArgument, m_strPassword);
            m_eStepAction = LanlaDor.Controller.StateMachineUpdate.EnuTagTransformation.TagTransformation;
            I_PARALLEL_SLEEP_TILE = 10000;
        }

        /// <summary>
        /// Accepts either the send-command control itself or a next-steps association control that
        /// contains one. In the first case base.setConfig is skipped; in the second it runs before
        /// the triple is read. A value that is not a three-string tuple leaves the triple
        /// unchanged, and onNotifyChanged runs in every case.
        /// </summary>
        public override void setConfig(object obj)
        {
            if (obj is LanlaDor.Views.Production.StatesConfiguration.UcSmcProdStateBleSendCommand)
            {
                Object objTuple = ((LanlaDor.Views.Production.StatesConfiguration.UcSmcProdStateBleSendCommand)obj).getValues();
                if (objTuple is Tuple<string, string, string>)
                {
                    m_strCommand = (objTuple as Tuple<string, string, string>).Item1;
                    m_strArgument = (objTuple as Tuple<string, string, string>).Item2;
                    m_strPassword = (objTuple as Tuple<string, string, string>).Item3;
                    this.OCurrentStateObject = new Tuple<string, string, string>(m_strCommand, m_strArgument,m_strPassword);
                }
            }
            else
            {
                base.setConfig(obj);
                if (obj is LanlaDor.Views.Production.StatesConfiguration.UcSmcProdNextStepsAssociation)
                {
                    // A null or foreign component leaves the triple as it was, after the base
                    // configuration has already been applied.
                    Object objComp = ((LanlaDor.Views.Production.StatesConfiguration.UcSmcProdNextStepsAssociation)obj).getComponent(typeof(UcSmcProdStateBleSendCommand));
                    if(objComp != null && objComp is UcSmcProdStateBleSendCommand)
                    {
                        Object objTuple = ((UcSmcProdStateBleSendCommand)objComp).getValues();
                        if (objTuple is Tuple<string, string,string>)
                        {
                            m_strCommand = (objTuple as Tuple<string, string,string>).Item1;
                            m_strArgument = (objTuple as Tuple<string, string,string>).Item2;
                            m_strPassword = (objTuple as Tuple<string, string,string>).Item3;
                            this.OCurrentStateObject = new Tuple<string, string, string>(m_strCommand, m_strArgument,m_strPassword);
                        }
                    }
                }
            }

            onNotifyChanged();
        }

        /// <summary>
        /// m_bConditionMet is cleared when the worker starts, recomputed by setTagValid and forced
        /// to true when the worker completes, so it reads false while the step waits for
        /// confirmations.
        /// </summary>
        public override bool isConditionSucceed()
        {
            return m_bConditionMet;
        }

        /// <summary>
        /// Only requests cancellation; the worker notices it on its next polling pass, within about
        /// 100 ms, and the completion handler then runs as usual. The return value is OK whether or
        /// not a worker was running.
        /// </summary>
        public override int cancel()
        {
            if (m_worker.IsBusy)
            {
                ProductionLogger.getInstance().addLogEvent(
                    new ProductionLogEvent(string.Format("Cancellation is happening while the processing is not finished : {0}",
                    this.GetType()), LogEventType.Warning));
                m_worker.CancelAsync();
            }

            return StateMachineErrors.I_ERROR_OK;
        }

        /// <summary>
        /// Prepares and launches one run of the step. Removing each handler before adding it keeps
        /// it attached once even when StartProcess is called repeatedly on the same worker.
        /// </summary>
        public override int StartProcess()
        {
            // Statistics are reset only for non-parallel runs; the completion handler updates the
            // step time only if the shared statistics still carry this step's key.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }
            // Both collections are emptied so results and responses from a previous run do not
            // carry into this one.
            m_dicCommandValid.Clear();
            m_lResponse.Clear();
            m_eStateRunning = EnuStateRunning.state_running;
            m_worker.DoWork -= new DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged -= new ProgressChangedEventHandler(M_worker_ReportProgress);
            m_worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);
            m_worker.DoWork += new DoWorkEventHandler(M_worker_DoWork);
            m_worker.ProgressChanged += new ProgressChangedEventHandler(M_worker_ReportProgress);
            m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(M_worker_RunWorkerCompleted);
            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            // only users are tested "invalid"
            if(
                (ProductionController.getInstance().isStepKeyContained(m_strKeyParent)                                                 &&
                (ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer))                         &&
                ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch)))
            {
                // Tags are collected only when the parent is a batch container; otherwise the
                // dictionary stays empty, the worker loop ends at once, and the step completes
                // with a true result after an empty command list.
                foreach (int iId in (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys)
                {
                    if (!(TagProductionController.getInstance().getTagFromKey(iId).prodResult.ResultState.Equals(EnuProdResultState.RejectedByCode) ||
                        TagProductionController.getInstance().getTagFromKey(iId).prodResult.ResultState.Equals(EnuProdResultState.RejectedByUser)))
                    {
                        // Tags rejected by code or by the user get no entry, so they receive no
                        // command and never hold up the loop; every collected tag starts
                        // unconfirmed.
                        m_dicCommandValid.Add(iId, false);
                    }
                }
            }
            // The subscription must exist before the worker starts, since sendCommand uses
            // m_bleMsCommand and responses arrive through its event.
            subscribeConnection();

            // Two initial progress reports: first the command and argument as text, then the list
            // of tag keys awaiting confirmation.
            this.onReportProgress(0, string.Format("{0} {1}", this.StrCommand, this.StrArgument));
            this.onReportProgress(0, m_dicCommandValid.Keys.ToList());

            // launch backgroundworker
            if (m_worker.IsBusy)
            {
                // A still-busy previous run is asked to cancel and m_bRestartProcess is set; the
                // busy error is returned and no new run starts here.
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

        /// <summary>
        /// Create a subscription to receive messages from procomm
        /// </summary>
        public void subscribeConnection()
        {
            // The device name comes from the mapped object's name; the new service object replaces
            // any previous one held in m_bleMsCommand.
            string stringBTDevice = m_oMapItem.StrObjectName;
            m_bleMsCommand = new MsBluetoothSendCommand();
            m_bleMsCommand.subscribeConnection(stringBTDevice);
            m_bleMsCommand.evCommandCompleted += BleMsCommand_evCommandCompleted;
        }

        /// <summary>
        /// Close the subscription to receive messages from procomm
        /// </summary>
        public void unsubscribeConnection()
        {
            // The null check lets this run even if no subscription was ever made.
            if (m_bleMsCommand != null)
            {
                m_bleMsCommand.unsubscribeConnection();
                m_bleMsCommand.evCommandCompleted -= BleMsCommand_evCommandCompleted;
            }
        }

        /// <summary>
        /// Send commands to microservice
        /// </summary>
        public void sendCommand()
        {
            var listCommands = new List<Tuple<string, string, string, string, bool>>();//`0` deviceID, `1` command, `2` Password, `3` Data, `4` RawData
            // Only unconfirmed tags are included; because the worker calls this once right after
            // the dictionary is filled with false, every collected tag gets a command.
            foreach (KeyValuePair<int, bool> pair in m_dicCommandValid)
            {
                if (!pair.Value)
                {
                    // The tag key is turned into the identifier the service expects; the worker
                    // maps responses back with getKeyFromIdentifier.
                    string strDeviceId = TagProductionController.getInstance().getIdentifierFromKey(pair.Key);
                    listCommands.Add(new Tuple<string, string, string, string, bool>(strDeviceId, StrCommand, m_strPassword, this.StrArgument, false));//RawData is true only while choosing temperature report
                }
            }
            m_bleMsCommand.executeCommands(listCommands);
        }

        /// <summary>
        /// Only queues the response; reporting it and any state change are left to the worker loop.
        /// </summary>
        private void BleMsCommand_evCommandCompleted(object sender, Tuple<string, string, string> response)
        {
            m_lResponse.Add(response);
        }

        /// <summary>
        /// Receives the result of the backgrounworder for each test item
        /// </summary>
        /// <param name="iId"></param>
        /// <param name="bValid"></param>
        public bool setTagValid(int iId, bool bValid)
        {
            if (m_dicCommandValid.ContainsKey(iId))
            {
                m_dicCommandValid[iId] = bValid;

                if (m_dicCommandValid.Any(x => x.Value == false))
                {
                    m_bConditionMet = false;
                }
                else
                {
                    m_bConditionMet = true;
                }

                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Runs after DoWork ends, whether all tags were confirmed, cancellation was requested or
        /// an exception stopped the work. Each tag's final state is settled here according to the
        /// parallel mode.
        /// </summary>
        void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            unsubscribeConnection();

            // lResultValidPartial keeps every tag with its confirmed flag for onCompleted; liCopy
            // collects the tags rejected for redo, used only in the log message.
            List<Tuple<int, bool>> lResultValidPartial = new List<Tuple<int, bool>>();
            List<int> liCopy = new List<int>();

            foreach (var item in m_dicCommandValid)
            {
                bool bRequireUnlock = false;
                lResultValidPartial.Add(new Tuple<int, bool>(item.Key, item.Value));

                int iCurrentId = item.Key;
                if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
                {
                    // In parallel mode, when the parent container's condition has succeeded, a tag
                    // still owned by this step and not ProcessedValid becomes RejectedByCode and
                    // is listed for the log; without that condition such a tag becomes
                    // ProcessedUnvalid.
                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent)                                  &&
                        (ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)          &&
                        (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed())
                    {                        
                        if (TagProductionController.getInstance().getTagFromKey(iCurrentId).prodResult.CurrentSmi == m_strKey
                            && TagProductionController.getInstance().getTagFromKey(iCurrentId).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;
                            TagProductionController.getInstance().getTagFromKey(iCurrentId).mutTag.WaitOne();
                            bRequireUnlock = true;
                            TagProductionController.getInstance().getTagFromKey(iCurrentId).prodResult.ResultState = EnuProdResultState.RejectedByCode;
                            liCopy.Add(iCurrentId);
                        }
                    }
                    else if (TagProductionController.getInstance().getTagFromKey(iCurrentId).prodResult.CurrentSmi == m_strKey && 
                        TagProductionController.getInstance().getTagFromKey(iCurrentId).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(iCurrentId).mutTag.WaitOne();
                        bRequireUnlock = true;
                        TagProductionController.getInstance().getTagFromKey(iCurrentId).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                    }
                }
                else if(EnuParallelStateMachine.Main == m_eParallelStateMachine || EnuParallelStateMachine.Both == m_eParallelStateMachine)
                {
                    // In main or both mode, a tag whose current step is some other step becomes
                    // ProcessedUnvalid, and so does a tag still owned by this step that did not
                    // reach ProcessedValid.
                    if(TagProductionController.getInstance().getTagFromKey(iCurrentId).prodResult.CurrentSmi != m_strKey)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(iCurrentId).mutTag.WaitOne();
                        bRequireUnlock = true;
                        TagProductionController.getInstance().getTagFromKey(iCurrentId).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                    }
                    else if (TagProductionController.getInstance().getTagFromKey(iCurrentId).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;
                        TagProductionController.getInstance().getTagFromKey(iCurrentId).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                    }
                }

                // Only a branch that took the tag's mutex releases it, tracked through
                // bRequireUnlock.
                if (bRequireUnlock)
                {
                    TagProductionController.getInstance().getTagFromKey(iCurrentId).mutTag.ReleaseMutex();
                }
            }

            if (liCopy.Count > 0)
            {
                ProductionLogger.getInstance().addLogEvent(
                    new ProductionLogEvent(
                        string.Format("User Reject the current tags to be redone : {0}", string.Join(",", liCopy)),
                        LogEventType.Warning ));
            }
            
            m_bConditionMet = true; //this is because the previous condition of negative result was not met and this will exit out of the loop

            // Branches above already set activeWithError, so this mapping only turns the running
            // states left untouched into their active counterparts.
            if (m_eStateRunning.Equals(EnuStateRunning.state_running))
            {
                m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            // The reported success is true only when every tag was confirmed; a cancelled or
            // failed run with unconfirmed tags reports false along with the per-tag list.
            updateRunningState(false);
            //if any false is found in the dictionary, the process is not complete
            this.onCompleted(!m_dicCommandValid.Any(x => x.Value == false), lResultValidPartial);
            
            // The shared statistics may belong to another step, for example after a parallel run
            // skipped resetting them, so the time is stored only when the key matches.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(this.StrKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }            
        }

        /// <summary>
        /// Forwards the worker's percentage and user state unchanged to this item's own progress
        /// reporting.
        /// </summary>
        void M_worker_ReportProgress(object sender, ProgressChangedEventArgs e)
        {
            this.onReportProgress(e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// The step result is false only when an exception was thrown; a cancelled run still
        /// reports true here.
        /// </summary>
        void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool bCompleteStep = true;
            m_bConditionMet = false; //when start is pressed, set this up to indicate the process is still running for this step

            try
            {
                // Each tag is claimed for this step under its mutex before commands go out, so the
                // later CurrentSmi and Pending checks refer to this run.
                foreach ( int iTag in m_dicCommandValid.Keys )
                {
                    if (TagProductionController.getInstance().getTagFromKey(iTag).mutTag.WaitOne())
                    {
                        TagProductionController.getInstance().getTagFromKey(iTag).prodResult.ResultState = EnuProdResultState.Pending;
                        TagProductionController.getInstance().getTagFromKey(iTag).prodResult.CurrentSmi = m_strKey;
                        TagProductionController.getInstance().getTagFromKey(iTag).mutTag.ReleaseMutex();
                    }
                }

                /// send commands
                sendCommand();
                // Polls until every tag is confirmed or cancellation is requested. Each pass
                // reports at most one queued response, with the share of confirmed tags as the
                // percentage: with 3 tags and 1 confirmed, 1*100/3 gives 33. The division never
                // sees zero, because an empty dictionary skips the loop.
                while (m_dicCommandValid.Any(x => x.Value == false))
                {
                    if (m_worker.CancellationPending) break;
                    if (m_lResponse.Count > 0)
                    {
                        m_worker.ReportProgress((m_dicCommandValid.Count(x => x.Value == true) * 100 / m_dicCommandValid.Count), new Tuple<int,string>(TagProductionController.getInstance().getKeyFromIdentifier(m_lResponse[0].Item1), m_lResponse[0].Item3));
                        m_lResponse.RemoveAt(0);
                    }
                    // The 100 ms pause sets both the polling rate and the delay before
                    // cancellation is noticed; responses arriving faster than one per pass wait in
                    // the list.
                    Thread.Sleep(100);
                }

                /// set transformation to tags done with success
                foreach (KeyValuePair<int, bool> pair in m_dicCommandValid)
                {
                    // Only confirmed tags still owned by this step and still Pending count as
                    // transformed: their transformation counter goes up by one and their state
                    // becomes ProcessedValid.
                    int iTag = pair.Key; 
                    if (pair.Value &&
                        TagProductionController.getInstance().getTagFromKey(iTag).prodResult.CurrentSmi == m_strKey &&
                        EnuProdResultState.Pending == TagProductionController.getInstance().getTagFromKey(iTag).prodResult.ResultState)
                    {
                        if (TagProductionController.getInstance().getTagFromKey(iTag).mutTag.WaitOne())
                        {
                            TagProductionController.getInstance().getTagFromKey(iTag).transformation++;
                            TagProductionController.getInstance().getTagFromKey(iTag).prodResult.ResultState = EnuProdResultState.ProcessedValid;
                            TagProductionController.getInstance().getTagFromKey(iTag).mutTag.ReleaseMutex();
                        }
                    }
                }
            }
            catch (Exception ev)
            {
                // Any exception ends the work; its message is kept only in a local and the step
                // result becomes false.
                string strEx = ev.Message;
                bCompleteStep = false;
            }
            
            e.Result = bCompleteStep;
        }
    }
}
