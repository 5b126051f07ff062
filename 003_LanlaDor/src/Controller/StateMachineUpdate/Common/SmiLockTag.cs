/*
 * Reads a tag through the current NFC reader, matches it to a production tag key and locks it with
 * the password and pack from the current production info. StartProcess only starts the background
 * worker when the parent step is a batch container holding exactly one tag key, and that tag is
 * not rejected. M_worker_DoWork reads the tag, claims it under its mutex, enables the password and
 * checks the lock. M_worker_RunWorkerCompleted then settles the tag's result state according to
 * the parallel mode and either restarts the worker or reports completion. The worker writes
 * m_tagConfig, m_tagValues, m_iTagKey and m_bConditionMet, and the completion handler reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using BraviRen.Components.Hardware.Configuration;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Properties;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300;
using JalnotorTagClassLibrary.JalnotorTags.Common.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Nfc;
using JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
using Newtonsoft.Json;

namespace LanlaDor.Controller.StateMachineUpdate.Common
{
    public class SmiLockTag : StateMachineItem
    {
        /// <summary>
        /// Milliseconds passed to Thread.Sleep both before and after enablePassword, so each
        /// locking attempt takes at least 4000 ms.
        /// </summary>
        private const int I_MAX_SLEEP = 2000;

        /// <summary>
        /// Copied from the current production info on every StartProcess and upper-cased before
        /// being sent to the reader.
        /// </summary>
        private string m_strPassword = string.Empty;
        private string m_strPack = string.Empty;

        /// <summary>
        /// Item1 of the readTag tuple; getTagKey tests it against several tag configuration types,
        /// and it is handed to onCompleted.
        /// </summary>
        private object m_tagConfig;
        /// <summary>
        /// Item2 of the readTag tuple; getTagKey only consults it for TagWleValues, and only when
        /// m_tagConfig is not null.
        /// </summary>
        private object m_tagValues;

        /// <summary>
        /// -1 means no tag matched. StartProcess sets it from the batch, and M_worker_DoWork then
        /// replaces it with the result of getTagKey.
        /// </summary>
        private int m_iTagKey = -1;

        /// <summary>
        /// True while the current tag's mutTag is held by this step and must be released; the
        /// completion handler resets it first.
        /// </summary>
        private bool m_bReleaseTag;

        public SmiLockTag()
        {
            initializeComponents();
        }

        /// <summary>
        /// Copies only the transition configuration; every other field starts fresh from
        /// initializeComponents.
        /// </summary>
        public SmiLockTag(SmiLockTag smi)
        {
            initializeComponents();

            if(smi.TransitionConfiguration != null)
            {
                m_transitionConfig = new Views.Production.StatesConfiguration.TransitionConfiguration(smi.TransitionConfiguration);
            }
        }

        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.CommonLockTag);
            m_eStepAction = EnuTagTransformation.TagTransformation;
        }

        /// <summary>
        /// Cleared when a run starts and set true at the end of every completed run, whatever its
        /// result, so it signals that the step finished rather than that it succeeded.
        /// </summary>
        public override bool isConditionSucceed()
        {
            return m_bConditionMet;
        }

        public override int StartProcess()
        {
            // Timing statistics are skipped for parallel runs; the completion handler only writes
            // the step time when the statistics key still matches this step.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new Model.Production.SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }

            m_eStateRunning = EnuStateRunning.state_running;

            // Removing the handlers before adding them keeps each one subscribed once, even when
            // StartProcess is called again on the same worker.
            m_worker.DoWork -= M_worker_DoWork;
            m_worker.ProgressChanged -= M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted -= M_worker_RunWorkerCompleted;

            m_worker.DoWork += M_worker_DoWork;
            m_worker.ProgressChanged += M_worker_ProgressChanged;
            m_worker.RunWorkerCompleted += M_worker_RunWorkerCompleted;

            m_worker.WorkerReportsProgress = true;
            m_worker.WorkerSupportsCancellation = true;

            m_bConditionMet = false;

            m_strPassword = ProductionController.getInstance().CurrentInfo.Informations.StrPassword;
            m_strPack = ProductionController.getInstance().CurrentInfo.Informations.StrPack;
            
            
            try
            {
                // The step only runs inside a container that repeats by Batch with exactly one tag
                // key; for example, a batch of two keys falls through to the error return below.
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent))
                {
                    if (ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
                    {
                        if ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch) && 1 == (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count)
                        {
                            m_iTagKey = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];

                            if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode))
                            {
                                if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser))
                                {
                                    onStartedProgress(null);

                                    // A still-running worker is asked to cancel, and
                                    // m_bRestartProcess makes the completion handler start a fresh
                                    // run instead of calling onCompleted.
                                    if (m_worker.IsBusy)
                                    {
                                        m_worker.CancelAsync();
                                        m_bRestartProcess = true;
                                        return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
                                    }
                                    else
                                    {
                                        m_worker.RunWorkerAsync();
                                        return StateMachineErrors.I_ERROR_OK;
                                    }
                                }
                            }
                        }
                    }
                }

                // Reached when any check fails: no worker is started, the step shows an error and
                // I_ERROR_KO is returned.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);

                return StateMachineErrors.I_ERROR_KO; ;
            }
            catch
            {
                // Any exception during the checks, for example while looking up the tag or the
                // parent step, ends the same way as a failed check.
                m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);

                return StateMachineErrors.I_ERROR_KO; ;
            }
        }

        /// <summary>
        /// Only requests cancellation and always returns I_ERROR_OK; M_worker_DoWork checks
        /// CancellationPending just once, before reading the tag.
        /// </summary>
        public override int cancel()
        {
            if (m_worker.IsBusy)
            {
                LanlaDor.Controller.Production.ProductionLogger.getInstance().addLogEvent(new Production.ProductionLogEvent(string.Format("Cancellation is happening while the processing is not finished : {0}", GetType()), LogEventType.Warning));

                m_worker.CancelAsync();
            }
            return StateMachineErrors.I_ERROR_OK;
        }

        /// <summary>
        /// Takes the tag name from the first matching case in this order: TagBleBase300, TagWle,
        /// TagWleValues (V006 uses bleName, other versions v100_ble_name), TagQp, then
        /// TagElasonBase. It then searches production tags by name.
        /// </summary>
        private int getTagKey()
        {
            string strTagName = string.Empty;
            if (m_tagConfig != null)
            {
                if (m_tagConfig is TagBleBase300 && ((GenericProperties)(m_tagConfig as TagBleBase300).properties)?.Name?.value != null)
                {
                    strTagName = (m_tagConfig as TagBleBase300).properties.Name.value.ToString();
                }
                else if (m_tagConfig is TagWle && (m_tagConfig as TagWle).properties?.Name?.value != null)
                {
                    strTagName = (m_tagConfig as TagWle).properties.Name.value.ToString();
                }
                else if (m_tagValues is TagWleValues)
                {
                    if (m_tagValues is TagWleValuesV006)
                    {
                        strTagName = (m_tagValues as TagWleValues).bleName;
                    }
                    else
                    {
                        strTagName = (m_tagValues as TagWleValues).v100_ble_name;
                    }
                }
                else if (m_tagConfig is TagQp && (m_tagConfig as TagQp).properties?.Name?.value != null)
                {
                    strTagName = (m_tagConfig as TagQp).properties.Name.value.ToString();
                }
                else if (m_tagConfig is TagElasonBase)
                {
                    if ((m_tagConfig as TagElasonBase).properties?.name?.value != null)
                    {
                        strTagName = (m_tagConfig as TagElasonBase).properties.name.value.ToString();       
                    }
                }
            }

            // Scans keys from 0 up to and including the batch's first key and returns the first
            // whose name matches; for example, with first key 5, keys 0 to 5 are checked. Without
            // a match the result is -1.
            if ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count > 0)
            {
                int iMaxTagKey = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];

                for (int i = 0; i <= iMaxTagKey; i++)
                {

                    if (TagProductionController.getInstance().getTagName(i).Equals(strTagName))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// The state starts as activeWithError and only moves to active when a tag key was found.
        /// bResult stays false when the run was cancelled or produced no result.
        /// </summary>
        private void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_eStateRunning = EnuStateRunning.state_activeWithError;

            m_bReleaseTag = false;

            bool bResult = false;

            if (e != null)
            {
                if (e.Cancelled)
                {
                    bResult = false;
                }
                else
                {
                    if (e.Result != null)
                    {
                        bResult = (bool)e.Result;
                    }
                }
            }

            if (-1 != m_iTagKey)
            {
                m_eStateRunning = EnuStateRunning.state_active;

                // In Parallel mode both branches apply the same test. A tag whose CurrentSmi is
                // another step and which is not ProcessedValid is marked RejectedByCode under its
                // mutex and logged.
                if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
                {
                    if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) && ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer && (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed())
                    {
                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey && !TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedValid))
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;

                            // WaitOne blocks until the tag's mutex is free; m_bReleaseTag makes
                            // sure the release further down runs.
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                            m_bReleaseTag = true;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;
                            LanlaDor.Controller.Production.ProductionLogger.getInstance().addLogEvent(new Production.ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                        }
                    }
                    else
                    {
                        if(TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey && !TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedValid))
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;

                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                            m_bReleaseTag = true;
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.RejectedByCode;
                            LanlaDor.Controller.Production.ProductionLogger.getInstance().addLogEvent(new Production.ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                        }
                    }
                }
                else if (EnuParallelStateMachine.Main == m_eParallelStateMachine || EnuParallelStateMachine.Both == m_eParallelStateMachine)
                {
                    // In Main or Both mode, a tag claimed by another step becomes ProcessedUnvalid
                    // under its mutex. A tag still on this step that is not ProcessedValid becomes
                    // ProcessedUnvalid without taking the mutex.
                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != m_strKey)
                    {
                        m_eStateRunning = EnuStateRunning.state_activeWithError;

                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne();
                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                    }
                    else
                    {
                        if(!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedValid))
                        {
                            m_eStateRunning = EnuStateRunning.state_activeWithError;

                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedUnvalid;
                        }
                    }
                }

                if (m_bReleaseTag)
                {
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                }
            }
            else
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            // Set whatever the outcome, so the state machine can move on; success or failure
            // reaches listeners through onCompleted's bResult.
            m_bConditionMet = true;

            // Maps a running state to its finished counterpart before updateRunningState publishes
            // it.
            if (m_eStateRunning.Equals(EnuStateRunning.state_running))
            {
                m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
            {
                m_eStateRunning = EnuStateRunning.state_activeWithError;
            }

            updateRunningState(false);

            // A restart requested by StartProcess while the worker was busy replaces the
            // onCompleted call for this run.
            if (m_bRestartProcess)
            {
                m_worker.RunWorkerAsync();
                m_bRestartProcess = false;
            }
            else
            {
                onCompleted(bResult, m_tagConfig);

            }

            // Records elapsed seconds only when the shared statistics belong to this step, which
            // StartProcess sets up for non-parallel runs.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(m_strKey))
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
        }

        /// <summary>
        /// Forwards worker progress; UserState carries the eNfcLockedState shown for this step.
        /// </summary>
        private void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            onReportProgress(e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// Reports progress at 0 on start, 33 once the tag is eligible, 66 after enablePassword,
        /// and 100 with locked or error at the end. e.Result becomes true only when the lock is
        /// confirmed.
        /// </summary>
        private void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            m_bConditionMet = false;

            e.Result = false;

            bool bSuccessfullyRead = false;
            bool bMutexTaken = false;
            try
            {
                m_worker.ReportProgress(0, BraviRen.Components.Hardware.Configuration.TagNfcLocker.eNfcLockedState.unlocked);

                LanlaDor.Controller.Production.ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));

                // Nothing is read when no reader is selected or cancellation is already pending;
                // the run then ends with error progress.
                if (!JalnotorCommunicationLibrary.Nfc.NfcReader.NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty) && !m_worker.CancellationPending)
                {
                    // Item3 of the tuple is not used by this step.
                    Tuple<object, object, long> SensorValues = JalnotorCommunicationLibrary.Nfc.NfcReader.NFCReaderController.getInstance().readTag();

                    
                    m_tagConfig = SensorValues.Item1;
                    m_tagValues = SensorValues.Item2;
                    m_iTagKey = getTagKey();

                    if (-1 != m_iTagKey)
                    {
                        // A tag is eligible when it is not rejected by code or by user, and is
                        // either not ProcessedUnvalid or was made unvalid by this same step, which
                        // allows a retry here. It is then claimed: Pending, with CurrentSmi set to
                        // this step.
                        if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode) && !TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser) && (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedUnvalid) || TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey))
                        {
                            if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                            {
                                m_bReleaseTag = true;
                                bMutexTaken = true;

                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.Pending;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;
                            }
                        }

                        // The same test is run again after the claim. A tag that failed it above
                        // fails here too, so no lock is attempted and the error progress below is
                        // reported.
                        if (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode) && !TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser) && (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedUnvalid) || TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == m_strKey))
                        {
                            m_worker.ReportProgress(33, BraviRen.Components.Hardware.Configuration.TagNfcLocker.eNfcLockedState.unlocked);


                            // Password and pack are sent upper-cased, and the authentication flag
                            // is always true here.
                            NfcSecurityInfos sNfcSecurityInfos = new NfcSecurityInfos();
                            sNfcSecurityInfos.sPassword = m_strPassword.ToUpper();
                            sNfcSecurityInfos.sPack = m_strPack.ToUpper();
                            sNfcSecurityInfos.bEnableAuthenticationLastState = true;

                            // The first of two fixed waits around the password write; the second
                            // comes before the lock check.
                            Thread.Sleep(I_MAX_SLEEP);
                            JalnotorCommunicationLibrary.Nfc.NfcReader.NFCReaderController.getInstance().enablePassword(sNfcSecurityInfos.bEnableAuthenticationLastState, sNfcSecurityInfos.sPassword, sNfcSecurityInfos.sPack);

                            m_worker.ReportProgress(66, BraviRen.Components.Hardware.Configuration.TagNfcLocker.eNfcLockedState.unlocked);

                            Thread.Sleep(I_MAX_SLEEP);

                            // isLocked returns a nullable bool, and a null answer counts as not
                            // locked.
                            if (JalnotorCommunicationLibrary.Nfc.NfcReader.NFCReaderController.getInstance().isLocked().GetValueOrDefault())
                            {
                                m_bReleaseTag = true;

                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.Pending;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = m_strKey;

                                e.Result = true;
                                // The log entry masks both the password and the pack with
                                // asterisks.
                                LanlaDor.Controller.Production.ProductionLogger.getInstance().addLogEvent(new Production.ProductionLogEvent(string.Format(Properties.Resources.SmiLockTag_Step_Password, m_iTagKey, "****", "****")));


                                // One is added to the transformation counter for each successful
                                // lock, for example 2 becomes 3, and the tag is then marked
                                // ProcessedValid.
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation = TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation + 1;
                                TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedValid;

                                m_worker.ReportProgress(100, BraviRen.Components.Hardware.Configuration.TagNfcLocker.eNfcLockedState.locked);

                                bSuccessfullyRead = true;
                            }
                            else
                            {
                                // A failed lock check still sets bSuccessfullyRead so the error is
                                // not reported twice; e.Result stays false.
                                m_worker.ReportProgress(100, BraviRen.Components.Hardware.Configuration.TagNfcLocker.eNfcLockedState.error);

                                bSuccessfullyRead = true;
                            }
                        }

                        // Clearing bMutexTaken after the release stops the catch block from
                        // releasing the same mutex again.
                        if (m_bReleaseTag)
                        {
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                            bMutexTaken = false;
                        }
                    }
                }

                // Covers the paths where no reader was selected, cancellation was pending, no key
                // matched or the tag was not eligible.
                if (!bSuccessfullyRead)
                {
                    m_worker.ReportProgress(100, BraviRen.Components.Hardware.Configuration.TagNfcLocker.eNfcLockedState.error);
                }

                LanlaDor.Controller.Production.ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
            }
            catch (Exception ex)
            {
                // On an exception the mutex is released only if it is still held. The failure is
                // logged, the log type is closed and error progress is reported, leaving e.Result
                // false.
                if (bMutexTaken)
                {
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                }

                LanlaDor.Controller.Production.ProductionLogger.getInstance().addLogEvent(new Production.ProductionLogEvent(String.Format("Nfc reading / writing failed {0}", ex.Message), LogEventType.Error));

                LanlaDor.Controller.Production.ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));

                m_worker.ReportProgress(100, BraviRen.Components.Hardware.Configuration.TagNfcLocker.eNfcLockedState.error);
            }
        }
    }
}
