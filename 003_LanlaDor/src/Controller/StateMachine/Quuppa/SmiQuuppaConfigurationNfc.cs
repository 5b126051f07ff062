/*
 * Runs a production step that reads a Quuppa tag over NFC and writes the result into the
 * production record of the single tag held by the parent batch container. StartProcess copies that
 * tag's configuration, wires the BackgroundWorker handlers and starts the worker. M_worker_DoWork
 * reads the tag, checks its title and RC, merges what it read into the working configuration, and
 * marks the tag as handled by this step under the tag's mutex. M_worker_RunWorkerCompleted turns
 * the worker result and the tag's production state into this step's running state and may reject
 * the tag. It then either restarts the step or reports completion with the merged configuration.
 */
using JalnotorCommunicationLibrary.Nfc.NfcReader;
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
using System.Xml.Serialization;

namespace LanlaDor.Controller.StateMachine.Quuppa
{
    [Serializable]
    public class SmiQuuppaConfigurationNfc : StateMachineItem
    {
        /// <summary>
        /// Tag Quuppa
        /// </summary>
        TagQp m_tagQp;
        /// <summary>
        /// Left out of XML serialization. The constructors fill the list from the production
        /// controller or from the copied step.
        /// </summary>
        [XmlIgnore]
        public List<string> LstrRecords
        {
            get { return m_lstrRecords; }
            set { m_lstrRecords = value; }
        }
        private string m_strFirmwareVersion = string.Empty;
        [XmlIgnore]
        public string StrFirmwareVersion
        {
            get { return m_strFirmwareVersion; }
            set { m_strFirmwareVersion = value; }
        }
        /// <summary>
        /// This list is also the current state object. It is cleared and refilled in place rather
        /// than reassigned, so that object keeps seeing its contents.
        /// </summary>
        private List<string> m_lstrRecords = new List<string>();
        /// <summary>
        /// Key of the batch tag this step works on. It stays -1 until StartProcess finds a batch
        /// parent holding exactly one tag key.
        /// </summary>
        int m_iTagKey = -1;

        /// <summary>
        /// Records whether this step holds the tag's mutex, so ReleaseMutex follows only a WaitOne
        /// made here. It is reset at start, at the top of DoWork and on completion.
        /// </summary>
        bool m_bReleaseTag = false;

        public SmiQuuppaConfigurationNfc()
        {
            initializeComponents();
        }

        /// <summary>
        /// Copy constructor: defaults come first from the production controller, then the source's
        /// records and firmware version replace them.
        /// </summary>
        public SmiQuuppaConfigurationNfc(SmiQuuppaConfigurationNfc smi)
        {
            initializeComponents();

            // The map item is cloned. The transition configuration is deep-copied only when the
            // source has one; otherwise it is left as it was.
            m_oMapItem = ToolsMapping.clone(smi.OMapItem);

            if (smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }

            m_strGuiAdapterFile = smi.StrGuiAdapterFile;

            m_lstrRecords.Clear();
            foreach (string record in smi.LstrRecords)
            {
                m_lstrRecords.Add(record);
            }

            m_strFirmwareVersion = smi.StrFirmwareVersion;
        }

        void initializeComponents()
        {
            // Every constructor runs this first. It sets the step type, points the state object at
            // the record list and copies the controller's records and firmware version.
            updateType(EnuStateMachineStepsAvailable.QuuppaConfigurationNfc);

            // The state object and the record list are the same instance, so the records copied
            // below show through it.
            m_oCurrentStateObject = m_lstrRecords;

            m_eStepAction = EnuTagTransformation.TagTransformation;

            m_lstrRecords.Clear();
            foreach (string record in ProductionController.getInstance().LstrRecords)
            {
                m_lstrRecords.Add(record);
            }

            m_strFirmwareVersion = ProductionController.getInstance().StrVersionFirmware;
        }

        public override void setConfig(object obj)
        {
            base.setConfig(obj);
            // Listeners are notified after the base class has applied the configuration.
            onNotifyChanged();
        }

        public override int cancel()
        {
            // Only a running worker is cancelled. DoWork sees the request at its
            // CancellationPending checks, before and after the NFC read. The return is OK either
            // way.
            if (m_worker.IsBusy)
            {
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Cancellation is happening while the processing is not finished : " + GetType(), LogEventType.Warning));
                m_worker.CancelAsync();
            }

            return StateMachineErrors.I_ERROR_OK;
        }

        public override bool isConditionSucceed()
        {
            // DoWork sets this false when it begins, and every completion sets it true whatever
            // the outcome. It therefore means the last run finished, not that it succeeded.
            return m_bConditionMet;
        }

        public override int StartProcess()
        {
            // A busy worker cannot be started again, so it is cancelled, before anything it uses
            // is replaced, and a restart is queued for when it completes.
            if (m_worker.IsBusy)
            {
                m_worker.CancelAsync();
                m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // Statistics are reset only for non-parallel steps. The completion handler fills in
            // the duration only while the statistics key still equals this step's key.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }

            // The list of last good tags is kept when the step is already active, with or without
            // error, and cleared otherwise.
            if (!m_eStateRunning.Equals(EnuStateRunning.state_active) &&
                !m_eStateRunning.Equals(EnuStateRunning.state_activeWithError))
            {
                m_lstrLastTagsOk.Clear();
            }
            m_eStateRunning = EnuStateRunning.state_running;

            m_bReleaseTag = false;

            // Handlers are removed before being added, so repeated starts leave each handler
            // attached once. Removing a handler that is not attached has no effect.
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
                // The working configuration is copied only when the parent is a batch container
                // holding exactly one tag key. Otherwise m_tagQp and m_iTagKey keep their values
                // from an earlier start.
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent))
                {
                    if (ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer smi)
                    {
                        if (smi.ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                        {
                            if (smi.TagBatch.liTagKeys.Count == 1)
                            {
                                m_iTagKey = smi.TagBatch.liTagKeys[0];

                                m_tagQp = new TagQp();
                                m_tagQp.copy(TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagQp);
                            }
                        }
                    }
                }

                // Listeners are told the step started before the worker runs, so the worker's
                // progress reports follow it.
                onStartedProgress(null);
                m_worker.RunWorkerAsync();
                return StateMachineErrors.I_ERROR_OK;
            }
            catch
            {
                // Any exception while preparing marks the step active with error and notifies
                // listeners. The worker is not started.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }
        }

        void M_worker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs? e)
        {
            // The step begins pessimistic: it becomes active only when the worker returned true
            // and a configuration is present. A cancelled run, a worker exception or a missing
            // result all count as failure.
            m_eStateRunning = EnuStateRunning.state_activeWithError;

            m_bReleaseTag = false;
            bool bRes = false;

            if (e != null)
            {
                if (e.Cancelled)
                {
                    bRes = false;
                }
                else
                {
                    if (e.Error == null && e.Result != null)
                    {
                        bRes = (bool)e.Result;
                    }
                }
            }

            if (bRes && m_tagQp != null)
            {
                m_eStateRunning = EnuStateRunning.state_active;

                // In a parallel step, a tag that DoWork did not finish as this step's work is
                // marked RejectedByCode under its mutex. That means its CurrentSmi differs from
                // this key and its state is not ProcessedValid. Both branches apply the same test,
                // whether or not the parent container's condition has succeeded.
                if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
                {
                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) &&
                        ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer &&
                        (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed())
                    {
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey &&
                            !TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedValid))
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;

                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                            m_bReleaseTag = true;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;

                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("The Tag : " + m_iTagKey + " was rejected", LogEventType.Warning));
                        }
                    }
                    else if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey &&
                             !TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedValid))
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;

                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;

                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("The Tag : " + m_iTagKey + " was rejected", LogEventType.Warning));
                    }
                }
                else
                {
                    // For Main or Both, a tag last claimed by another step is set to
                    // ProcessedUnvalid under its mutex. A tag claimed by this step but not
                    // ProcessedValid is also set to ProcessedUnvalid, without taking the mutex.
                    if (EnuParallelStateMachine.Main == m_eParallelStateMachine ||
                        EnuParallelStateMachine.Both == m_eParallelStateMachine)
                    {
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey)
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;

                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                            m_bReleaseTag = true;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                        }
                        else if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedValid))
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;

                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                        }
                    }
                }

                // The mutex is released only in the branches that acquired it above.
                if (m_bReleaseTag)
                {
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                }
            }
            else
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            // The condition is reported as met even after a failed run.
            m_bConditionMet = true;


            // The completion payload carries the merged configuration and no value.
            TagProduction tagProduction = new TagProduction();

            tagProduction.config = m_tagQp;
            tagProduction.value = null;


            if (EnuStateRunning.state_running.Equals(m_eStateRunning))
            {
                m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (EnuStateRunning.state_runningWithError.Equals(m_eStateRunning))
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            // The final running state is published before the step either restarts or reports
            // completion.
            updateRunningState(false);

            // A start request that found the worker busy cancelled it and set this flag; the step
            // starts again here, on the tag now in the batch, instead of reporting completion.
            if (m_bRestartProcess)
            {
                StartProcess();

                m_bRestartProcess = false;
            }
            else
            {
                onCompleted(bRes, tagProduction);
            }

            // The duration is in seconds since TimeStart. It is filled only when the statistics
            // object was created by this step's StartProcess.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        void M_worker_ProgressChanged(object? sender, ProgressChangedEventArgs e)
        {
            // Forwards the percentage and the resource message that DoWork passed to
            // ReportProgress.
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        void M_worker_DoWork(object? sender, DoWorkEventArgs e)
        {
            m_bConditionMet = false;
            m_bReleaseTag = false;

            // Result stays false unless a TagQp is read and passes the title and RC check.
            e.Result = false;

            m_worker.ReportProgress(0, Resources.SmiBluePuckTagEnableNfc_Step_ManageNfcConnection);

            ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));

            // Nothing is read when the current reader name is empty. The method then only reports
            // 100 percent and closes the log entry.
            if (!NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty))
            {
                if (!m_worker.CancellationPending)
                {
                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Nfc connection etablished"));

                    var readTag = NFCReaderController.getInstance().readTag();

                    // Cancellation is checked again after the blocking read, so a cancel that
                    // arrives during the read discards its result.
                    if (m_worker.CancellationPending)
                    {
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Process detect a cancellation, leaving the processing thread", LogEventType.Warning));
                        e.Cancel = true;
                        e.Result = false;
                    }
                    else
                    {
                        if (readTag != null)
                        {
                            if (readTag.Item1 is TagQp)
                            {
                                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Configuration Read tag to update ID value Success"));

                                // The read tag must have the same title as the working
                                // configuration. When the list of available RCs is non-empty, the
                                // tag's FW_RS must also be in it; an empty list accepts any value.
                                // A mismatch reports 100 percent, closes the log and returns with
                                // Result still false.
                                if (!(readTag.Item1 as TagQp).title.Equals(m_tagQp.title) ||
                                   (TagProductionController.getInstance().GetAvailableRc().Count > 0 && !TagProductionController.getInstance().GetAvailableRc().Contains((readTag.Item1 as TagQp).FW_RS)))
                                {
                                    m_worker.ReportProgress(100, LanlaDor.Properties.Resources.SmiBluePuckTagEnableNfc_Step_Configuration);

                                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Invalid firmware version or rc", LogEventType.Warning));

                                    ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
                                    return;
                                }

                                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent((readTag.Item1 as TagQp).toJson()));

                                var readRawByte = NFCReaderController.getInstance().readRawByte();

                                // The card ID is the first 8 raw bytes as hex. BitConverter turns
                                // bytes 0x04, 0xA1 into "04-A1", and removing dashes leaves
                                // "04A1", so 8 bytes give 16 characters.
                                if (readRawByte.Item1.Length >= 8)
                                {
                                    string strIdTag = (BitConverter.ToString(readRawByte.Item1.Take(8).ToArray())).Replace("-", "");
                                    ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Card Id : " + strIdTag));

                                    // The tag is updated only for a card ID other than this
                                    // string. Result is still set true below in that case, and
                                    // also when fewer than 8 bytes come back.
                                    if (!strIdTag.Equals("0000000000000000"))
                                    {
                                        if (m_tagQp.production == null)
                                        {
                                            m_tagQp.production = new TagQp.Production();
                                        }
                                        // Day, month and year are zero-padded to 2, 2 and 4 digits
                                        // and joined into an 8-character day-month-year string.
                                        m_tagQp.production.Date = DateTime.Now.Day.ToString("00") + DateTime.Now.Month.ToString("00") + DateTime.Now.Year.ToString("0000");

                                        string strTagName = TagProductionController.getInstance().getTagName(m_iTagKey);

                                        // The merge result replaces the working configuration. The
                                        // MAC address and name are then set on that merged object.
                                        m_tagQp = TagQpTools.merge(readTag.Item1 as TagQp, m_tagQp);

                                        // Always read and update the MAC address
                                        m_tagQp.properties.MacAddr.value = (new TagQp(readTag.Item1 as TagQp)).properties.MacAddr.value;

                                        m_tagQp.properties.Name.value = strTagName;

                                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Configuration Read tag to update ID value Success"));

                                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(m_tagQp.toJson()));

                                        if(ProductionController.getInstance().getAutomaticTester())
                                        {
                                            // For the automatic tester, the MAC address becomes
                                            // "000000" followed by the tag name, so a tag named
                                            // "A1B2C3" gets "000000A1B2C3".
                                            m_tagQp.properties.MacAddr.value = "000000" + new String(strTagName.ToCharArray());
                                        }
                                                                                
                                        // Under the tag's mutex, the production record is set to
                                        // Pending and claimed by this step, and its transformation
                                        // count rises by one. It receives the card ID and is
                                        // associated with the MAC address, then ends as
                                        // ProcessedValid. The completion handler tests exactly
                                        // these CurrentSmi and ProcessedValid values.
                                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                                        {
                                            m_bReleaseTag = true;

                                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.Pending;
                                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation += 1;

                                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).cardId = strIdTag;

                                            TagProductionController.getInstance().AssociateIdentifier(m_iTagKey, m_tagQp.properties.MacAddr.value.ToString());

                                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedValid;

                                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(m_tagQp.toJson()));
                                        }
                                    }
                                }

                                if (m_bReleaseTag)
                                {
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                                }

                                // True means a valid TagQp was read, even when the card ID step
                                // above was skipped.
                                e.Result = true;
                            }
                        }
                        else
                        {
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Configuration Failed, cannot Read the tag and update ID"));
                        }
                    }
                }
            }

            // Both normal exits end with 100 percent progress and a closing log entry, as the RC
            // mismatch exit does.
            m_worker.ReportProgress(100, LanlaDor.Properties.Resources.SmiBluePuckTagEnableNfc_Step_Configuration);

            ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
        }
    }
}
