/*
 * Runs one production step that writes a Wirepas TagWle configuration over NFC to the single tag
 * of a batch and verifies it by reading it back. StartProcess checks that the parent is a one-tag
 * batch whose tag is still eligible, copies that tag's configuration into m_tagWle and starts the
 * background worker. M_worker_DoWork settles what to write, sets the enable field, then writes and
 * re-reads with retries, marking the tag ProcessedValid on a match. M_worker_RunWorkerCompleted
 * adjusts the tag result by parallel mode, updates the running state, and either restarts or
 * reports completion. Tag result changes happen under the tag's mutTag.
 */
namespace LanlaDor.Controller.StateMachine.Wirepas
{
    using LanlaDor.Controller.Mapping;
    using LanlaDor.Controller.Production;
    using LanlaDor.Controller.StateMachine;
    using LanlaDor.Controller.StateMachineUpdate;
    using static LanlaDor.Controller.StateMachineUpdate.ProdResult;
    using LanlaDor.Error;
    using LanlaDor.Model.Production;
    using LanlaDor.Properties;
    using LanlaDor.Views.Dialog.WizardSheet;
    using LanlaDor.Views.Production.StatesConfiguration;
    using JalnotorCommunicationLibrary.Nfc.NfcReader;
    using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;
    using System;
    using System.ComponentModel;
    using System.Threading;

    [Serializable]
    public class SmiWirepasTagWriteConfiguration : LanlaDor.Controller.StateMachineUpdate.StateMachineItem
    {
        /// <summary>
        /// This is the pause before each write attempt after the first. With I_MAX_RETRY at 5 the
        /// loop makes at most 6 attempts, so the pauses add up to at most 5 × 2000 ms = 10 s.
        /// </summary>
        private const int I_MAX_WAIT_MS = 2000;
        private const int I_MAX_RETRY = 5;
        /// <summary>
        /// This is the quick-config power value. DoWork sets Pmin to 15, and sets Pmax to 15 when
        /// the two were equal or to 30 otherwise.
        /// </summary>
        private const int I_P_QUICK = 15;
        /// <summary>
        /// It is written to the EN field as 1 when true and 0 when false. The Enable and Disable
        /// subclasses fix it in their constructors, and the base keeps true.
        /// </summary>
        protected bool m_bStateTagToWrite = true;
        /// <summary>
        /// This is the configuration DoWork writes and compares against the read-back. StartProcess
        /// fills it from the tag record; when that record's config is not a TagWle, it keeps
        /// whatever value it already had.
        /// </summary>
        protected TagWle m_tagWle;
        /// <summary>
        /// It is true while this step holds the tag's mutTag and still owes a ReleaseMutex. Each
        /// branch that waits on the mutex sets it right after the wait.
        /// </summary>
        private bool m_bReleaseTag;
        private bool m_bDisableValidity;
        /// <summary>
        /// With neither flag set, DoWork rebuilds m_tagWle from the tag's current contents. Quick
        /// config applies the preset power values. First config alone writes m_tagWle exactly as
        /// StartProcess copied it.
        /// </summary>
        protected bool m_bQuickConfig;
        protected bool m_bFirstConfig;
        /// <summary>
        /// This is the key of the batch's single tag, -1 until StartProcess reads it. DoWork
        /// replaces it with the key of the tag actually read back after a write.
        /// </summary>
        protected int m_iTagKey = -1;

        public bool BQuickConfig
        {
            get => this.m_bQuickConfig;
            set => this.m_bQuickConfig = value;
        }

        public bool BFirstConfig
        {
            get => this.m_bFirstConfig;
            set => this.m_bFirstConfig = value;
        }

        public SmiWirepasTagWriteConfiguration()
        {
            this.initializeComponents();
        }

        /// <summary>
        /// Copies a clone of the mapping item, a new TransitionConfiguration built from the
        /// source's, and the GUI adapter file. The quick-config and first-config flags keep their
        /// defaults here.
        /// </summary>
        public SmiWirepasTagWriteConfiguration(SmiWirepasTagWriteConfiguration smi)
        {
            this.initializeComponents();
            this.m_oMapItem = ToolsMapping.clone(smi.m_oMapItem);
            if (smi.TransitionConfiguration != null)
            {
                this.m_transitionConfig = new TransitionConfiguration(smi.TransitionConfiguration);
            }
            this.m_strGuiAdapterFile = smi.StrGuiAdapterFile;
        }

        /// <summary>
        /// Runs from the parameterless constructor, which each subclass constructor reaches
        /// implicitly. The subclass then calls updateType with its own step type, while the
        /// m_eStepAction set here stays.
        /// </summary>
        private void initializeComponents()
        {
            updateType(EnuStateMachineStepsAvailable.WirepasTagWriteConfiguration);
            m_eStepAction = EnuTagTransformation.TagTransformation;
        }

        public override void setConfig(object obj)
        {
            base.setConfig(obj);

            this.onNotifyChanged();
        }

        /// <summary>
        /// Returns OK without touching the worker. A running write is cancelled only by a second
        /// StartProcess call.
        /// </summary>
        public override int cancel()
        {
            return StateMachineErrors.I_ERROR_OK;
        }

        /// <summary>
        /// DoWork clears m_bConditionMet when it starts, and the completion handler sets it true
        /// whatever the write result. So this reports that a run finished, not that it succeeded.
        /// </summary>
        public override bool isConditionSucceed()
        {
            return m_bConditionMet;
        }

        /// <summary>
        /// A start while the previous run is still busy only cancels that run. Otherwise the step
        /// runs only when the parent is a batch container holding exactly one tag key, and that tag
        /// is neither rejected nor marked unvalid by another step. Every other case ends in
        /// activeWithError and returns KO.
        /// </summary>
        public override int StartProcess()
        {
            // A busy worker is cancelled and flagged for restart, before anything it uses is
            // replaced. The completion handler then starts the step again instead of reporting a
            // result.
            if (this.m_worker.IsBusy)
            {
                this.m_worker.CancelAsync();
                this.m_bRestartProcess = true;
                return StateMachineErrors.I_ERROR_WORKER_BUSY_CANCEL_FAILED;
            }

            // Step timing is recorded only outside Parallel mode. The completion handler fills
            // DStepTime only while the statistics still carry this step's key.
            if (EnuParallelStateMachine.Parallel != m_eParallelStateMachine)
            {
                ProductionController.getInstance().StepStatistics = new SmiTimeStatistics();
                ProductionController.getInstance().StepStatistics.StrKey = this.m_strKey;
                ProductionController.getInstance().StepStatistics.StrName = m_eTypeStep.ToString();
                ProductionController.getInstance().StepStatistics.ITags = 1;
                ProductionController.getInstance().StepStatistics.TimeStart = DateTime.Now;
            }
            // The list of last good tags survives a rerun from the active or activeWithError state
            // and is cleared on any other start.
            if ((!this.m_eStateRunning.Equals(EnuStateRunning.state_active)) && (!this.m_eStateRunning.Equals(EnuStateRunning.state_activeWithError)))
            {
                this.m_lstrLastTagsOk.Clear();
            }
            this.m_eStateRunning = EnuStateRunning.state_running;
            this.m_bReleaseTag = false;
            // Each handler is removed before it is added, so repeated starts leave exactly one
            // subscription and each worker event runs once. Removing a handler that is not
            // attached does nothing.
            this.m_worker.DoWork -= new DoWorkEventHandler(this.M_worker_DoWork);
            this.m_worker.ProgressChanged -= new ProgressChangedEventHandler(this.M_worker_ProgressChanged);
            this.m_worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.M_worker_RunWorkerCompleted);
            this.m_worker.DoWork += new DoWorkEventHandler(this.M_worker_DoWork);
            this.m_worker.ProgressChanged += new ProgressChangedEventHandler(this.M_worker_ProgressChanged);
            this.m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.M_worker_RunWorkerCompleted);
            this.m_worker.WorkerReportsProgress = true;
            this.m_worker.WorkerSupportsCancellation = true;
            try
            {
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent))
                {
                    if (ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer)
                    {
                        // Only a Batch container with exactly one tag key qualifies. With zero or
                        // several keys the step falls through to the KO path below.
                        if ((ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch) && (1 == (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count))
                        {
                            m_iTagKey = (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];
                            if (m_iTagKey != -1)
                            {
                                // A tag is eligible unless it was rejected by code or by the user.
                                // A ProcessedUnvalid tag stays eligible only while this step is
                                // its CurrentSmi. DoWork repeats this same test before claiming
                                // and before validating the tag.
                                if ((!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode)) && (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser)) && ((!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedUnvalid)) || (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == this.m_strKey)))
                                {
                                    try
                                    {
                                        // The step works on a new TagWle filled by copy, not on
                                        // the record's own config object.
                                        if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).config is TagWle)
                                        {
                                            this.m_tagWle = new TagWle();

                                            this.m_tagWle.copy(TagProductionController.getInstance().getTagFromKey(m_iTagKey).config as TagWle);
                                        }

                                        // The start is announced before RunWorkerAsync, so
                                        // listeners learn of it before any worker progress report.
                                        onStartedProgress(null);
                                        this.m_worker.RunWorkerAsync();
                                        return StateMachineErrors.I_ERROR_OK;
                                    }
                                    catch
                                    {
                                        this.m_eStateRunning = EnuStateRunning.state_activeWithError;
                                        updateRunningState(false);
                                        return StateMachineErrors.I_ERROR_KO;
                                    }
                                }
                            }
                        }
                    }
                }

                // Reached when the parent key is unknown or not a container, when the parent is
                // not a one-tag batch, when the key is -1, or when the tag is not eligible.
                this.m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }
            catch
            {
                this.m_eStateRunning = EnuStateRunning.state_activeWithError;
                updateRunningState(false);
                return StateMachineErrors.I_ERROR_KO;
            }
        }

        private void M_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cleared so that the mutex DoWork already released on the worker thread is not
            // released a second time here.
            m_bReleaseTag = false;

            bool bSuccess = false;

            // bSuccess stays false for a cancelled run or a null result. DoWork assigns a bool to
            // e.Result on every path, including its catch.
            if (e != null)
            {
                if (e.Cancelled)
                {
                    bSuccess = false;
                }
                else if (e.Result != null)
                {
                    bSuccess = (bool)e.Result;
                }
            }

            if (!m_bDisableValidity)
            {
                BaseError err = new BaseError();
                err.StrErrorMessage = Resources.UcTagBleConfigureNfc_RejectedTag;

                WizardFactory.getInstance().getErrorDisplay(err, null).ShowDialog();
            }

            //Gestion de la mutex
            if (EnuParallelStateMachine.Parallel == m_eParallelStateMachine)
            {
                // In Parallel mode the tag result is touched only when another step owns the tag
                // and it is not already ProcessedValid. If the parent container's condition
                // succeeded, the tag is rejected by code and a warning is logged; otherwise it is
                // set ProcessedValid.
                if (ProductionController.getInstance().isStepKeyContained(m_strKeyParent) &&
                    ProductionController.getInstance().getStepFromKey(m_strKeyParent) is StateMachineContainer &&
                    (ProductionController.getInstance().getStepFromKey(m_strKeyParent) as StateMachineContainer).isConditionSucceed())
                {
                    if ((TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != this.m_strKey) &&
                        (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid))
                    {
                        //Drapeau de validité du tag
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne(); //wait for mutex

                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.RejectedByCode;
                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(string.Format("The Tag : {0} was rejected", m_iTagKey), LogEventType.Warning));
                    }
                }
                else if ((TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != this.m_strKey) && (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid))
                {
                    //Drapeau de validité du tag
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne(); //wait for mutex

                    m_bReleaseTag = true;
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.ProcessedValid;

                                       
                }
            }
            else if ((EnuParallelStateMachine.Main == m_eParallelStateMachine) || (EnuParallelStateMachine.Both == m_eParallelStateMachine))
            {
                // In Main or Both mode, a tag owned by another step becomes ProcessedUnvalid under
                // the mutex. A tag owned by this step that is not ProcessedValid becomes
                // ProcessedUnvalid without taking the mutex. Other modes leave the tag result
                // unchanged.
                if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi != this.m_strKey)
                {
                        //Drapeau de validité du tag
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne(); //wait for mutex

                        m_bReleaseTag = true;
                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                    
                }
                else if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState != EnuProdResultState.ProcessedValid)
                {
                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.ProcessedUnvalid;
                }
            }


            // ReleaseMutex must come from the thread that waited, and here both the wait and the
            // release happen in this handler. The flag limits the release to the one branch that
            // took the mutex.
            if (m_bReleaseTag)
            {
                TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
            }

            //Etat du smi
            this.m_bConditionMet = true;
            // running becomes active and runningWithError becomes activeWithError. Any other state
            // is left as it is.
            if (this.m_eStateRunning.Equals(EnuStateRunning.state_running))
            {
                this.m_eStateRunning = EnuStateRunning.state_active;
            }
            else if (this.m_eStateRunning.Equals(EnuStateRunning.state_runningWithError))
            {
                this.m_eStateRunning = EnuStateRunning.state_activeWithError;
            }
            this.updateRunningState(false);
            // A restart requested during StartProcess takes the place of the onCompleted
            // notification for this run; the step starts again, on the tag now in the batch.
            if (m_bRestartProcess)
            {
                StartProcess();
                this.m_bRestartProcess = false;
            }
            else if (m_tagWle != null)
            {
                // Completion is reported with the configuration that was used. With m_tagWle null,
                // nothing is reported.
                onCompleted(bSuccess, m_tagWle);
            }

            // For example, if this handler runs 12.5 s after the statistics' TimeStart, DStepTime
            // becomes 12.5.
            if (ProductionController.getInstance().StepStatistics.StrKey.Equals(this.m_strKey))
            {
                ProductionController.getInstance().StepStatistics.DStepTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds;
            }
        }

        /// <summary>
        /// UserState is cast to string because every ReportProgress call in DoWork passes a
        /// resource string.
        /// </summary>
        private void M_worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            onReportProgress(e.ProgressPercentage, (string)e.UserState);
        }

        private void M_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The condition stays false until the completion handler runs. e.Result defaults to
            // false, so every early exit reports failure.
            m_bConditionMet = false;
            e.Result = false;
            m_bDisableValidity = true;
            try
            {
                m_worker.ReportProgress(0, Resources.SmiBluePuckTagEnableNfc_Step_ManageNfcConnection);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.openType(GetType()));

                // Nothing is read or written without a current NFC reader. The run still reports
                // 100 % and closes the log, with Result false.
                if (!NFCReaderController.getInstance().NfcReaderCurrent.Equals(string.Empty))
                {
                    //Si une connexion NFC a bien été établie, on travaille dessus
                    if (!m_worker.CancellationPending)
                    {
                        // Cancellation is checked once here, before any work. Later, a pending
                        // cancel only stops the read-backs inside the write loop.
                        string strIdentifier = string.Empty;

                        // This is the default path, with neither quick nor first config. It
                        // rebuilds m_tagWle from what the tag holds now, taking only Pmin and Pmax
                        // from the production configuration, and only when that configuration sets
                        // them.
                        if (!m_bQuickConfig && !m_bFirstConfig)
                        {
                            //Lis le config du tag
                            Tuple<object, object, long> tplObjectToWrite = NFCReaderController.getInstance().readTag();

                            Tuple<object, object> tplTagConfiguration = ProductionController.getInstance().getTagConfiguration();

                            if (tplObjectToWrite?.Item1 is TagWle)
                            {
                                TagWle tagWle = tplTagConfiguration?.Item1 as TagWle;
                                if (tagWle != null)
                                {
                                    strIdentifier = ((tplObjectToWrite.Item1 as TagWle).properties.Id.value).ToString().ToLower();

                                    // The identifier read from the tag must map to the batch's tag
                                    // key. Otherwise the method returns with Result false,
                                    // skipping the 100 % report and the close log event.
                                    if (m_iTagKey != TagProductionController.getInstance().getKeyFromIdentifier(strIdentifier.ToUpper()))
                                    {
                                        //Cas du replicate de config avec tags différents ( config complete dans la conf, mais adapter les id)
                                        return;
                                    }

                                    this.m_tagWle = new TagWle();

                                    this.m_tagWle.copy(tplObjectToWrite.Item1 as TagWle);

                                    // For example, if the tag holds Pmin 5 and the production
                                    // config sets Pmin 20 with Pmax unset, m_tagWle gets Pmin 20
                                    // and keeps the tag's own Pmax.
                                    if (tagWle.properties?.Pmin?.value != null)
                                    {
                                        m_tagWle.properties.Pmin.value = tagWle.properties.Pmin.value;
                                    }

                                    if (tagWle.properties?.Pmax?.value != null)
                                    {
                                        m_tagWle.properties.Pmax.value = tagWle.properties.Pmax.value;
                                    }
                                }
                            }
                        }
                        else if (m_bQuickConfig && (this.m_tagWle != null))
                        {
                            // The two values are compared as text. Pmin 10 / Pmax 10 becomes 15 /
                            // 15, and Pmin 10 / Pmax 60 becomes 15 / 30.
                            if (m_tagWle.properties.Pmin.value.ToString() == m_tagWle.properties.Pmax.value.ToString())
                            {
                                m_tagWle.properties.Pmin.value = I_P_QUICK;
                                m_tagWle.properties.Pmax.value = I_P_QUICK;
                            }
                            else
                            {
                                m_tagWle.properties.Pmin.value = I_P_QUICK;
                                m_tagWle.properties.Pmax.value = 30;
                            }
                        }

                        // The identifier is taken again from the key, replacing any value read
                        // above. A null identifier skips the whole write and leaves Result false.
                        strIdentifier = TagProductionController.getInstance().getIdentifierFromKey(m_iTagKey);

                        if (strIdentifier == null)
                        {
                            ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("PROBLEM READING TAG !", LogEventType.Error));
                        }
                        else
                        {
                            // Claims an eligible tag for this step by setting Pending with
                            // CurrentSmi equal to this key. The mutex is released at once, so
                            // other steps are not blocked during the write.
                            if ((!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode)) && (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser)) && ((!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedUnvalid)) || (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == this.m_strKey)))
                            {
                                if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                                {
                                    //Drapeau de validité du tag
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.Pending;
                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = this.m_strKey;

                                    TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                                }
                            }

                            if (m_tagWle != null)
                            {
                                // EN is the one field set from the step type: 1 for Enable and 0
                                // for Disable.
                                m_tagWle.properties.EN.value = this.m_bStateTagToWrite ? 1 : 0;

                                m_worker.ReportProgress(33, Resources.SmiBluePuckTagEnableNfc_Step_WritingConfiguration);

                                
                                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Current configuration write in tag : "));
                                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(m_tagWle.toJson()));
                            }

                            
                            // The loop makes up to I_MAX_RETRY + 1 = 6 write-and-read passes, with
                            // a 2000 ms pause before every pass after the first. Only a read-back
                            // that equals m_tagWle ends it early.
                            bool bSuccess = false;
                            bool bCanCompare = false;
                            int iRetry = 0;
                            do
                            {
                                if (iRetry > 0)
                                {
                                    Thread.Sleep(I_MAX_WAIT_MS);
                                }
                                
                                // The write is attempted before the cancellation check. When
                                // m_tagWle is null, the write fails or a cancel is pending, the
                                // pass reads nothing back, and the loop runs its full count.
                                if ((m_tagWle != null) && (NFCReaderController.getInstance().writeTag(m_tagWle, null)).Item1 && (!m_worker.CancellationPending))
                                {
                                    m_worker.ReportProgress(66, Resources.SmiBluePuckTagEnableNfc_Step_MatchConfiguration);

                                    Tuple<object, object, long> tplObjectReaded = NFCReaderController.getInstance().readTag();
                                    if ((tplObjectReaded != null) && (tplObjectReaded.Item1 != null) && (tplObjectReaded.Item1 is TagWle))
                                    {
                                        // The key is taken from the tag just read, so the
                                        // ownership updates below apply to that tag.
                                        m_iTagKey = TagProductionController.getInstance().getKeyFromIdentifier(((tplObjectReaded.Item1 as TagWle).properties.Id.value).ToString().ToLower());

                                        TagWle tagWleReaded = new TagWle();

                                        tagWleReaded.copy(tplObjectReaded.Item1 as TagWle);

                                        // bCanCompare records that at least one read-back parsed
                                        // as a TagWle. A mismatch leads to another pass.
                                        bSuccess = this.m_tagWle.Equals(tagWleReaded);

                                        bCanCompare = true;


                                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("Configuration after write : "));
                                        ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent((tplObjectReaded.Item1 as TagWle).toJson()));
                                    }
                                }

                                iRetry++;

                                if (bCanCompare)
                                {
                                    if(bSuccess)
                                    { 
                                        break;
                                    }
                                }
                            }while (iRetry <= I_MAX_RETRY);

                            // This is true only when the last comparison matched.
                            e.Result = bCanCompare && bSuccess;

                            if (bCanCompare && bSuccess)
                            {
                                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC Configuration Read and Write are Valid"));
                                // Applies the same eligibility test as StartProcess to the key
                                // just read. The tag is then taken, its transformation count goes
                                // up by one, and it is marked ProcessedValid. The mutex stays held
                                // until the release below.
                                if ((!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByCode)) &&
                                    (!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.RejectedByUser)) &&
                                    ((!TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedUnvalid)) || (TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi == this.m_strKey)))
                                {
                                    if (TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.WaitOne())
                                    {
                                        m_bReleaseTag = true;

                                        //Drapeau de validité du tag
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = EnuProdResultState.Pending;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.CurrentSmi = this.m_strKey;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).transformation++;
                                        TagProductionController.getInstance().getTagFromKey(m_iTagKey).prodResult.ResultState = ProdResult.EnuProdResultState.ProcessedValid;
                                        
                                    }
                                }
                            }
                            else
                            {
                                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent("NFC CONFIGURATION IS INVALID !", LogEventType.Error));
                            }
                        }

                        // Releases, on this worker thread, the mutex taken for validation, before
                        // the completion handler runs.
                        if (m_bReleaseTag)
                        {
                            TagProductionController.getInstance().getTagFromKey(m_iTagKey).mutTag.ReleaseMutex();
                        }
                    }

                }
                // This is also reached when the reader name is empty, a cancel was pending or the
                // identifier was null. In those cases Result is still false.
                m_worker.ReportProgress(100, Resources.SmiBluePuckTagEnableNfc_Step_Configuration);
                ProductionLogger.getInstance().addLogEvent(ProductionLogEventFactory.closeType(GetType()));
            }

            catch (Exception ex)
            {
                // Any exception, including one from the NFC calls, ends the run as failed and logs
                // its message. The completion handler still runs afterwards.
                e.Result = false;
                ProductionLogger.getInstance().addLogEvent(new ProductionLogEvent(ex.Message, LogEventType.Error));
            }
        }
    }
}
