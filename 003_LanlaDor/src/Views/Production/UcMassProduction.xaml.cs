/*
 * Runs the operator view of a production run. It holds one current state machine step, shows the
 * control built for that step in gridAssociatedComponent, and moves between steps on button
 * clicks, on step completion in automatic mode, or from dialog callbacks.
 * setMassProductionInformations primes the shared ProductionController and starts the primary
 * steps. After that, updateCurrentStep swaps the displayed control and moves the start, progress
 * and completion handlers from the previous step to the new one. Next, repeat, reject, no-more-tag
 * and stop actions log to ProductionLogger, record time statistics and then ask the controller to
 * advance, restart or cancel steps. When the run finishes or is stopped, the loggers are closed,
 * tags are cleared and evMassProductionFinish is raised.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Production;
using LanlaDor.Controller.Production.Quuppa;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachine.Quuppa;
using LanlaDor.Controller.StateMachine.Wirepas;
using LanlaDor.Controller.StateMachineUpdate;
using LanlaDor.Controller.StateMachineUpdate.Common;
using LanlaDor.Error;
using LanlaDor.Model.Production;
using LanlaDor.Model.Production.Groups;
using LanlaDor.Views.Dialog.DialogSheet;
using LanlaDor.Views.Dialog.WizardSheet;
using LanlaDor.Views.Production.StatesController;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace LanlaDor.Views.Production
{
    /// <summary>
    /// Interaction logic for UcMassProduction.xaml
    /// </summary>
    public partial class UcMassProduction : UserControl, SyvoMex.Interfaces.IUserControlBase, SyvoMex.Interfaces.IUserTheme
    {
        /// <summary>
        /// State machine whose header is written to the time statistics in
        /// setMassProductionInformations. It starts as the controller's first machine and is
        /// replaced when switchStateMachine resolves a known key.
        /// </summary>
        private Controller.StateMachine.StateMachine associtedstateMachine = null;
        /// <summary>
        /// Control built by the factory for the current step. Several methods check it for null
        /// before asking the controller to start or advance, so a step with no control is never
        /// started from this view.
        /// </summary>
        private UserControl m_CurrentControl;
        /// <summary>
        /// The single step whose evStartProcess, evReportProgress and evProgressCompleted events
        /// are hooked to this view. updateCurrentStep unhooks the old step before storing a new
        /// one.
        /// </summary>
        private StateMachineItem m_currentStep;
        /// <summary>
        /// Number of times the user repeated a step on the current tag. It only appears in the
        /// repeat log message and is reset to zero whenever a move to the next step is accepted.
        /// </summary>
        private int m_iRepeatStepCounter = 0;
        /// <summary>
        /// Theme last applied to this view. Each newly displayed step control receives it in
        /// updateCurrentStep, so step controls match the rest of the view.
        /// </summary>
        private UITheme m_currentTheme = new UITheme();

        /// <summary>
        /// Event declaration to notify the parent view that the Mass Production is Finished.
        /// </summary>
        public event MassProductionFinishedEventHandler evMassProductionFinish;

        /// <summary>
        /// Constructor
        /// </summary>
        public UcMassProduction()
        {
            // Must run first, because the calls below use the named XAML elements it creates.
            InitializeComponent();

            // Localization comes after initialization, since it sets tooltips on the buttons
            // configured there.
            initializeInternalComponents();
            localizeComponents();
        }

        /// <summary>
        /// Function implemented from <see cref="SyvoMex.Interfaces.IUserControlBase.initializeInternalComponents"/>
        /// Function that will init each children controls of this composed control.
        /// </summary>
        public void initializeInternalComponents()
        {
            // Default state machine until switchStateMachine selects another one.
            associtedstateMachine = StateMachineController.getInstance().getFirst();

            btnNextStep.setPictogram(SyvoMex.Icons.SegeoPictogram.Next);
            btnNextStep.setFontSize(128);
            // A next-step click follows the same path as an automatic advance after completion,
            // through nextStepIsRequested.
            btnNextStep.evCircleButtonClick += BtnNextStep_evCircleButtonClick;

            btnRepeatStep.setPictogram(SyvoMex.Icons.SegeoPictogram.Refresh);
            btnRepeatStep.setFontSize(128);
            // A repeat click only opens a reason dialog. The repeat itself happens in that
            // dialog's callback.
            btnRepeatStep.evCircleButtonClick += BtnRepeatStep_evCircleButtonClick;

            // Start and pause only toggle whether the buttons and the step grid are enabled. Stop,
            // delete and no-more-tag open dialogs whose callbacks do the actual work.
            stateMachineDisplay.evStarted += StateMachineDisplay_evStarted;
            stateMachineDisplay.evPaused += StateMachineDisplay_evPaused;
            stateMachineDisplay.evStopped += StateMachineDisplay_evStopped;
            stateMachineDisplay.evDeleted += StateMachineDisplay_evDeleted;
            stateMachineDisplay.evNoMoreTag += StateMachineDisplay_evNoMoreTag;

            // Fills the hardware map from the controller's current items. switchStateMachine
            // clears and refills it when the machine changes.
            prodMainControl.addHardware(ProductionController.getInstance().getHardwareMapItems());

            // Register On ProductionController event
            ProductionController.getInstance().evProductionControllerFinished += ProductionController_evProductionControllerFinished;
            // Both subscriptions are removed again at the end of
            // ProductionController_evProductionControllerFinished.
            ProductionController.getInstance().evProductionControllerUpdateTitle += ProductionController_evProductionControllerUpdateTitle;

            // Update theme at the end of initialisation !
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);

        }

        /// <summary>
        /// Function implemented from <see cref="SyvoMex.Interfaces.IUserControlBase.localizeComponents"/>
        /// Function that will localize each labels of this user control.
        /// </summary>
        public void localizeComponents()
        {
            // Tooltip title and explanation for both buttons come from the resource strings.
            btnNextStep.setTooltipTitle(Properties.Resources.UcMassProduction_btnNextStep_title);
            btnNextStep.setTooltipExplanation(Properties.Resources.UcMassProduction_btnNextStep_explain);
            btnRepeatStep.setTooltipTitle(Properties.Resources.UcMassProduction_btnRepeatStep_title);
            btnRepeatStep.setTooltipExplanation(Properties.Resources.UcMassProduction_btnRepeatStep_explain);
        }

        /// <summary>
        /// Function to update the user theme
        /// </summary>
        /// <param name="theme">The user theme to apply</param>
        public void updateUserTheme(UserTheme theme)
        {
            // Passes only the component part of the user theme to the UITheme overload.
            updateUserTheme(theme.component);
        }

        /// <summary>
        /// Function to update the user theme
        /// </summary>
        /// <param name="uitheme">The UI theme to apply</param>
        public void updateUserTheme(UITheme uitheme)
        {
            prodMainControl.updateUserTheme(uitheme);
            btnNextStep.updateUserTheme(uitheme);
            btnRepeatStep.updateUserTheme(uitheme);
            btnNextStep.updateUserTheme(uitheme);
            btnRepeatStep.updateUserTheme(uitheme);

            // Stores a UITheme built from the argument, so every step control shown later receives
            // the same theme.
            m_currentTheme = new UITheme(uitheme);
        }

        public void switchStateMachine(String stateMachineName)
        {
            // Resolves the given key to a state machine name through the StateMachineController.
            string sStateMachineName = StateMachineController.getInstance().getStateMachineNameFromKey(stateMachineName);

            // An empty name means the key was not resolved. The current machine and the hardware
            // map then stay as they are.
            if (sStateMachineName.Equals(String.Empty)) { return; }

                // From here on, setMassProductionInformations writes this machine's header to the
                // statistics.
                associtedstateMachine = StateMachineController.getInstance().getStateMachine(sStateMachineName);
                string sStateMachineXml = associtedstateMachine.Header.StrStateMachineKey + ".xml";
                string sSelectedStateMachineWithPath = string.Format("{0}{1}", DmConfiguration.getInstance().CfgProduction.StrConfigurationStateMachineFolder, sStateMachineXml);

                // The controller checks its tag configuration before the hardware map is rebuilt
                // from its items.
                ProductionController.getInstance().checkTagConfiguration();

                // Update the hardware map according to new created productionController object.

                prodMainControl.clearHardware();
                // The map is cleared first, so hardware items from the previous machine do not
                // remain next to the new ones.
                prodMainControl.addHardware(ProductionController.getInstance().getHardwareMapItems());
        }

        /// <summary>
        /// Function that set the current mass production information
        /// </summary>
        /// <param name="infos">The mass production information</param>
        public void setMassProductionInformations(MassProduction infos)
        {
            // The first call creates CurrentInfo from infos. Later calls hand infos to clone on
            // the existing object instead of replacing it.
            if (ProductionController.getInstance().CurrentInfo == null)
            {
                ProductionController.getInstance().CurrentInfo = new MassProduction(infos);
            }
            else
            {
                ProductionController.getInstance().CurrentInfo.clone(infos);
            }
            // Populate the main controller with MassProduction infos :
            prodMainControl.setMassProdcutionInformations(infos);

            // Inactive groups are added by display name to GroupTagNotUsed, and active ones are
            // removed from it. goToNextStep later reads this list to suppress transition messages.
            // Example: groups A (active) and B (inactive) leave B in the list and take A out.
            foreach (GroupInfo group in GroupInfoController.getInstance().getGroups())
            {
                if (!group.BCurrentStatus)
                {
                    ProductionController.getInstance().CurrentInfo.Informations.GroupTagNotUsed.Add(group.StrGroupDisplayname);
                }
                else
                {
                    if (ProductionController.getInstance().CurrentInfo.Informations.GroupTagNotUsed.Contains(group.StrGroupDisplayname))
                    {
                        ProductionController.getInstance().CurrentInfo.Informations.GroupTagNotUsed.Remove(group.StrGroupDisplayname);
                    }
                }

            }
            // Copies the configured automated-testing flag. When it is true,
            // Item_evProgressCompleted calls nextStepIsRequested by itself after each completion.
            ProductionController.getInstance().setAutomaticTester(DmConfiguration.getInstance().CfgProduction.BAutomatedTesting);

            // Setup the events handler
            ProductionController.getInstance().initItemEvents();
            // Resets the no-more-tag flag for the new run. While it is false, an errored NFC
            // configuration step blocks advancing in nextStepIsRequested.
            TagProductionController.getInstance().BNoMoreTag = false;
            // The statistics header combines the associated machine's header, the software version
            // and the number of tags to produce.
            ProductionTimeStatistics.getInstance().addHeader(associtedstateMachine.Header, Versions.getSoftwareVersion(), ProductionController.getInstance().CurrentInfo.Informations.UiNumberTagToProduce);

            // Finds out whether any database record step exists. StateMachineDisplay_evStopped
            // reads this flag to offer a database record before stopping, and goToNextStep clears
            // it when that step is left.
            foreach (var item in ProductionController.getInstance().States)
            {
                if (item is SmiDataBaseRecord)
                {
                    ProductionController.getInstance().setDbRecordNeeded(true);
                    break;
                }
            }

            // Tag format, the main incremental variable and the saved tag configuration are
            // prepared before the run is marked as running.
            ProductionController.getInstance().feetTagFormat();
            ProductionController.getInstance().updateMainBleIncrementalVariable();
            ProductionController.getInstance().saveTagConfig();

            // The run is flagged as running only after all preparation above has finished.
            ProductionController.getInstance().setProductionRunning(true);

            // If a step control is still displayed, its title is changed to the name of the
            // current tag.
            if (this.gridAssociatedComponent.Children.Count > 0 && this.gridAssociatedComponent.Children[0] is IStateMachineUserControl)
            {
                (this.gridAssociatedComponent.Children[0] as IStateMachineUserControl).setTitle(TagProductionController.getInstance().getTagName(TagProductionController.getInstance().getCurrentTagKey()));
            }

            // Initiate controller
            foreach (string key in ProductionController.getInstance().getPrimarySteps())
            {
                // Each primary step allowed by the group rules is started. A step in the Main or
                // Both parallel machine also sets the displayed step to the next item to do from
                // its key. If several qualify, the last one processed stays displayed.
                if (GroupInfoController.getInstance().isStateMachinItemAllowedToPlay(ProductionController.getInstance().getStepFromKey(key)))
                {
                    if (ProductionController.getInstance().getStepFromKey(key).EParallelStateMachine.Equals(EnuParallelStateMachine.Main) || (ProductionController.getInstance().getStepFromKey(key).EParallelStateMachine.Equals(EnuParallelStateMachine.Both)))
                    {
                        StateMachineItem StepNext = ProductionController.getInstance().getStepFromKey(ProductionController.getInstance().getNextItemToDo(key)) as StateMachineItem;
                        updateCurrentStep(StepNext);
                    }

                    // Every getThreadSafe call in this view is followed right away by
                    // releaseThreadSafe. Keep the two calls paired when adding new step access.
                    ProductionController.getInstance().getThreadSafe(key).StartProcess();
                    ProductionController.getInstance().releaseThreadSafe();
                }
            }
        }

        /// <summary>
        /// Function that update the current step
        /// </summary>
        /// <param name="item"></param>
        private void updateCurrentStep(StateMachineItem item)
        {
            // A null item leaves the current step, its event hooks and the displayed control
            // untouched.
            if (item != null)
            {
                // Unhooks the old step, so its progress and completion events stop reaching the
                // view and can no longer trigger an automatic advance.
                if (m_currentStep != null)
                {
                    m_currentStep.evStartProcess -= M_currentStep_evStartProcess;
                    m_currentStep.evReportProgress -= Item_evReportProgress;
                    m_currentStep.evProgressCompleted -= Item_evProgressCompleted;
                }

                m_currentStep = item;

                // The display name and the progress marker are updated even when the factory
                // returns no suitable control.
                stateMachineDisplay.setCurrentStateName(item.StrStateMachineTranslatedName);
                prodMainControl.updateProgress(m_currentStep.StrKey);

                // If the factory returns null or a control that is not IStateMachineUserControl,
                // the grid keeps showing the old control. The new step's events are then not
                // hooked, although m_currentStep already points to it.
                m_CurrentControl = ProductionStateControllerFactory.getInstance().get(m_currentStep);

                if (m_CurrentControl != null && m_CurrentControl is IStateMachineUserControl)
                {
                    // The grid holds at most one child. The event handlers always read Children[0]
                    // to find the displayed control.
                    this.gridAssociatedComponent.Children.Clear();

                    // The theme is applied before the control is added to the grid.
                    if (m_CurrentControl is SyvoMex.Interfaces.IUserTheme)
                    {
                        (m_CurrentControl as SyvoMex.Interfaces.IUserTheme).updateUserTheme(m_currentTheme);
                    }

                    this.gridAssociatedComponent.Children.Add(m_CurrentControl);

                    // The title is set only for a step inside a Batch container that holds exactly
                    // one tag. It then shows that tag's name. A WirepasTagDisable step whose
                    // Wirepas entry has no wirepas_id incremental variable gets a fixed resource
                    // title instead.
                    if (ProductionController.getInstance().isStepKeyContained(m_currentStep.StrKeyParent) && ProductionController.getInstance().getStepFromKey(m_currentStep.StrKeyParent) is StateMachineContainer)
                    {
                        if ((ProductionController.getInstance().getStepFromKey(m_currentStep.StrKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                        {
                            if ((ProductionController.getInstance().getStepFromKey(m_currentStep.StrKeyParent) as StateMachineContainer).TagBatch.liTagKeys.Count.Equals(1))
                            {
                                // Key of the only tag in the batch. The check above guarantees
                                // that index 0 exists.
                                int pkey = (ProductionController.getInstance().getStepFromKey(m_currentStep.StrKeyParent) as StateMachineContainer).TagBatch.liTagKeys[0];

                                if (m_currentStep.ETypeStep.Equals(EnuStateMachineStepsAvailable.WirepasTagDisable) && !ProductionController.getInstance().CurrentInfo.Informations.TagWirepasEntry.LVariableSpecific.Any(x => x.EIncrementalVar.Equals(EnuIncrementalVariable.wirepas_id)))
                                {
                                    (m_CurrentControl as IStateMachineUserControl).setTitle(Properties.Resources.StateMachineItem_BluePuckTagDisable);
                                }
                                else
                                {
                                    (m_CurrentControl as IStateMachineUserControl).setTitle(TagProductionController.getInstance().getTagName(pkey));
                                }

                            }
                        }
                    }

                    // The state object combines the step's current object with the controller's
                    // tag configuration tuple: Item1 is the configuration and Item2 the values.
                    StateMachineStateObject stateObject = new StateMachineStateObject();
                    stateObject.OCurrentStateObject = m_currentStep.OCurrentStateObject;
                    stateObject.TagConfig = ProductionController.getInstance().getTagConfiguration().Item1;
                    stateObject.TagValues = ProductionController.getInstance().getTagConfiguration().Item2;
                    (m_CurrentControl as IStateMachineUserControl).update(stateObject);

                    // Hooked only after the new control is in the grid, so every event the step
                    // raises reaches that control.
                    m_currentStep.evStartProcess += M_currentStep_evStartProcess;
                    m_currentStep.evReportProgress += Item_evReportProgress;
                    m_currentStep.evProgressCompleted += Item_evProgressCompleted;
                }
            }
        }

        /// <summary>
        /// Function called when some state machine item report that it has started his process
        /// </summary>
        /// <param name="startedObject">The object provided by the started item</param>
        private void M_currentStep_evStartProcess(object startedObject)
        {
            // Forwards the start to whatever control is in the grid. It does nothing when the grid
            // is empty, for example after a reset, a stop or the end of the run.
            if (this.gridAssociatedComponent.Children.Count > 0)
            {
                System.Windows.UIElement displayedController = this.gridAssociatedComponent.Children[0];

                if (displayedController is IStateMachineUserControl)
                {
                    (displayedController as IStateMachineUserControl).startProcess(startedObject);
                }
            }
        }

        /// <summary>
        /// Function called when some state machine item report progression
        /// </summary>
        /// <param name="purcentage">The progression percentage</param>
        /// <param name="objectProgression">The object provided with the progression</param>
        private void Item_evReportProgress(int purcentage, object objectProgression)
        {
            // Passes the percentage and its object unchanged to the displayed control. An empty
            // grid drops the report.
            if (this.gridAssociatedComponent.Children.Count > 0)
            {
                System.Windows.UIElement displayedController = this.gridAssociatedComponent.Children[0];

                if (displayedController is IStateMachineUserControl)
                {
                    (displayedController as IStateMachineUserControl).reportProcessProgression(purcentage, objectProgression);
                }
            }
        }

        /// <summary>
        /// Event handler for item completed by itself
        /// </summary>
        /// <param name="key">Key of the completed item</param>
        /// <param name="bResult">Result of the production test</param>
        /// <param name="objectResult">The object provided with the result</param>
        private void Item_evProgressCompleted(string key,bool bResult, object objectResult)
        {
            // The displayed control is told the result first. Only then can automatic mode move
            // on.
            if (this.gridAssociatedComponent.Children.Count > 0)
            {
                System.Windows.UIElement displayedController = this.gridAssociatedComponent.Children[0];

                if (displayedController is IStateMachineUserControl)
                {
                    (displayedController as IStateMachineUserControl).completedProcess(bResult, objectResult);
                }
            }

            // In automatic mode, every completion of the hooked step advances the run without a
            // button click. This includes a completion with bResult false, which still passes
            // through the dialogs in nextStepIsRequested.
            if (ProductionController.getInstance().getAutomaticTester())
            {
                nextStepIsRequested();
            }
        }

        /// <summary>
        /// Function that will notify when next step will be requested.
        /// </summary>
        private void nextStepIsRequested()
        {
            // Three gates come in order. An unfinished step needs a reason and is then cancelled.
            // An errored NFC configuration step blocks advancing while tags remain. Any other
            // errored step needs a confirmation and is recorded as a reject.
            if (m_currentStep != null && !m_currentStep.isConditionSucceed())
            {
                DialogSheet d = DialogFactory.getInstance().getReason(Properties.Resources.UcMassProduction_CurrentStepNonFinished, null);

                // A false dialog result leaves the current step running and nothing is logged.
                if (!d.ShowDialog().Value)
                {
                    return;
                }
                // The unfinished step is cancelled only after the user has given a reason.
                m_currentStep.cancel();

                ProductionLogEvent log = new ProductionLogEvent("User force to go to NEXT STEP, Current step was not finished!", LogEventType.Warning);
                ProductionLogger.getInstance().addLogEvent(log);
            }

            if (m_currentStep != null)
            {
                // This block is skipped once BNoMoreTag is set, so the no-more-tag path can leave
                // an errored NFC step behind.
                if (m_currentStep.getRunningState().Equals(EnuStateRunning.state_activeWithError) && !TagProductionController.getInstance().BNoMoreTag)
                {
                    // The three NFC configuration step types can never be skipped with an error.
                    // The user sees an error and the method returns without advancing.
                    if (m_currentStep.ETypeStep.Equals(EnuStateMachineStepsAvailable.BluePuckConfigurationNfc) || m_currentStep.ETypeStep.Equals(EnuStateMachineStepsAvailable.WirepasConfigureNfc) || m_currentStep.ETypeStep.Equals(EnuStateMachineStepsAvailable.QuuppaConfigurationNfc))
                    {
                        BaseError error = new BaseError();
                        error.StrErrorMessage = LanlaDor.Properties.Resources.UcMassProduction_StateConfigurationNfcError;
                        WizardFactory.getInstance().getErrorDisplay(error, null).ShowDialog();

                        ProductionLogEvent log = new ProductionLogEvent("State Configuration NFC couldn't read tag ! Can't go to next step !", LogEventType.Warning);
                        ProductionLogger.getInstance().addLogEvent(log);
                        return;

                    }
                }
            }

            // If current step has a configuration but result is Error + forcefuly to next step,
            // Add a log event to warn userese
            if (m_currentStep != null && m_currentStep.getRunningState().Equals(EnuStateRunning.state_activeWithError))
            {
                // An errored step of any other type may be passed after confirmation. Declining
                // keeps the step displayed.
                DialogSheet d = DialogFactory.getInstance().getReason(Properties.Resources.UcMassProduction_CurrentStepFinishedWithError, null);

                if (!d.ShowDialog().Value)
                {
                    return;
                }

                ProductionLogEvent log = new ProductionLogEvent("User force to go to NEXT STEP, Current step finished with errors!", LogEventType.Warning);
                ProductionLogger.getInstance().addLogEvent(log);

                // Setting the reject action here stops the default next-step action from being
                // applied below.
                ProductionController.getInstance().StepStatistics.StrActionType = SmiTimeStatistics.STR_REJECT;
            }

            // Reset repeat step counter for this tag.
            m_iRepeatStepCounter = 0;

            // Logged for every accepted advance, including forced ones that were already logged as
            // warnings above.
            ProductionLogEvent log2 = new ProductionLogEvent("User accept to go to NEXT STEP", LogEventType.Info);
            ProductionLogger.getInstance().addLogEvent(log2);

            // Statistics are recorded only when a step key is set. DActionTime is the elapsed time
            // since TimeStart minus DStepTime. Example: TimeStart 30 s ago and DStepTime 12 s give
            // 18 s.
            if (ProductionController.getInstance().StepStatistics != null && !ProductionController.getInstance().StepStatistics.StrKey.Equals(string.Empty))
            {
                ProductionController.getInstance().StepStatistics.DActionTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds - ProductionController.getInstance().StepStatistics.DStepTime;

                // An empty action type defaults to next step. A reject set above is kept.
                if (ProductionController.getInstance().StepStatistics.StrActionType.Equals(string.Empty)) { ProductionController.getInstance().StepStatistics.StrActionType = SmiTimeStatistics.STR_NEXT_STEP; }

                ProductionTimeStatistics.getInstance().addSmiStatistics(ProductionController.getInstance().StepStatistics);
            }
            // Everything up to here only validates and records. The actual move happens in
            // goToNextStep.
            goToNextStep();
        }

        /// <summary>
        /// Function that will move the production to the next main step
        /// </summary>
        private void goToNextStep()
        {
            // Any exception is logged through LoggerHandler. The step already displayed when it
            // occurs stays on screen.
            try
            {
                // Stays empty when there is no current step. nextStepRequest is then skipped at
                // the end.
                string key = String.Empty;

                if (m_currentStep != null)
                {
                    key = m_currentStep.StrKey;

                    // Leaving a Quuppa HTTP read step clears its list of completed tags.
                    if (m_currentStep is SmiQuuppaReadHttp)
                    {
                        (m_currentStep as SmiQuuppaReadHttp).clearTagDoneList();

                    }
                    // Leaving the database record step clears the flag, so a later stop no longer
                    // offers the database dialog.
                    if (m_currentStep is SmiDataBaseRecord)
                    {
                        ProductionController.getInstance().setDbRecordNeeded(false);
                    }
                }

                // The tag result is updated for the step being left, before the next step is
                // chosen.
                ProductionController.getInstance().updateTagResult(key);

                m_currentStep.updateRunningState(true);

                // isFinishedContainer becomes true if any next step belongs to the Main or Both
                // machine. appendMessage becomes false if such a step has a group listed in
                // GroupTagNotUsed. Example: next step in Main with group G, and G unused: no
                // message.
                if ((m_currentStep != null) && (m_currentStep.TransitionConfiguration != null))
                {
                    bool isFinishedContainer = false;
                    bool appendMessage = true;

                    foreach (string stepKey in m_currentStep.LKeyNext)
                    {
                        if (ProductionController.getInstance().getStepFromKey(stepKey) != null)
                        {
                            if (ProductionController.getInstance().getStepFromKey(stepKey).EParallelStateMachine.Equals(EnuParallelStateMachine.Main) || ProductionController.getInstance().getStepFromKey(stepKey).EParallelStateMachine.Equals(EnuParallelStateMachine.Both))
                            {
                                isFinishedContainer = true;
                                foreach (string group in ProductionController.getInstance().getStepFromKey(stepKey).LGroupTag)
                                {
                                    if (ProductionController.getInstance().CurrentInfo.Informations.GroupTagNotUsed.Contains(group))
                                    {
                                        appendMessage = false;
                                    }
                                }

                            }
                        }
                    }

                    // When no next step is in the main machine, an unfinished Batch parent
                    // container also counts as finished for the message.
                    if (!isFinishedContainer && ProductionController.getInstance().getStepFromKey(m_currentStep.StrKeyParent) is StateMachineContainer)
                    {
                        if ((ProductionController.getInstance().getStepFromKey(m_currentStep.StrKeyParent) as StateMachineContainer).ERepeatCondition.Equals(EnuContainerRepeatCondition.Batch))
                        {
                            if (!(ProductionController.getInstance().getStepFromKey(m_currentStep.StrKeyParent) as StateMachineContainer).isConditionSucceed())
                            {
                                isFinishedContainer = true;
                            }
                        }
                    }

                    if ((m_currentStep.TransitionConfiguration.BDisplayMessage) && isFinishedContainer && appendMessage)
                    {
                        // The automatic-tester flag is passed to the transition dialog, which is
                        // shown through ShowDialogAutomode.
                        DialogFactory.getInstance().getDisplayTransition(m_currentStep.TransitionConfiguration.StrTransitionMessage, m_currentStep.TransitionConfiguration.StrTransitionImagePath, ProductionController.getInstance().getAutomaticTester(), null).ShowDialogAutomode();
                    }
                }

                // The next main step is looked up from the current step's key. A null result keeps
                // the current step and its control displayed.
                string keyNext = ProductionController.getInstance().getNextMainStep(m_currentStep.StrKey);

                if (keyNext != null)
                {
                    StateMachineItem stepNext = ProductionController.getInstance().getStepFromKey(keyNext) as StateMachineItem;

                    updateCurrentStep(stepNext);
                }

                // The controller is told which step was left, but only when a step control exists.
                // Without a control, the controller is not advanced from here.
                if (string.Empty != key && m_CurrentControl != null)
                {
                    ProductionController.getInstance().nextStepRequest(key);
                }

            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
            }
        }


        /// <summary>
        /// Function that will replay the current step
        /// </summary>
        private void repeatStep()
        {
            // Repeating passes the same step through updateCurrentStep again. Its events are
            // unhooked and rehooked, and a fresh control replaces the old one before the restart.
            StateMachineItem stepToreplay = m_currentStep;

            updateCurrentStep(stepToreplay);

            // A null current step is ignored by updateCurrentStep, and then nothing is restarted.
            if (stepToreplay != null && m_CurrentControl != null)
            {
                // Only this one step key is restarted, not its container or the steps after it.
                List<string> startStepList = new List<string>() { stepToreplay.StrKey };
                ProductionController.getInstance().startStep(startStepList);
            }
        }

        /// <summary>
        /// Function that will go to the end of the current wait configuration in batch
        /// </summary>
        private void outOfContainer()
        {
            // Any exception ends this method with no log and no rethrow, unlike goToNextStep.
            try
            {
                // Works from the parent container's key. The next main step after the container is
                // chosen, so the steps still left inside the container are skipped.
                string stepKey = m_currentStep.StrKeyParent;

                string nextStep = ProductionController.getInstance().getNextMainStep(stepKey);

                // Tag results are updated for the current step before its container is cancelled.
                ProductionController.getInstance().updateTagResult(m_currentStep.StrKey);

                // A container that exists and has not met its condition is cancelled, so it stops
                // waiting for more tags.
                if (ProductionController.getInstance().isStepKeyContained(stepKey) && !ProductionController.getInstance().getStepFromKey(stepKey).isConditionSucceed())
                {
                    ProductionController.getInstance().getThreadSafe(stepKey).cancel();
                    ProductionController.getInstance().releaseThreadSafe();
                }

                StateMachineItem stepNext = ProductionController.getInstance().getStepFromKey(nextStep) as StateMachineItem;

                updateCurrentStep(stepNext);

                // The controller is advanced with the container's key, not the key of the step
                // inside it.
                if (string.Empty != stepKey && m_CurrentControl != null)
                {
                    ProductionController.getInstance().nextStepRequest(stepKey);
                }
            }
            catch { }
        }

        /// <summary>
        /// Function that will enable the main components of the controller
        /// </summary>
        /// <param name="bEnable"></param>
        private void disableComponents(bool bEnable)
        {
            // Passing true enables both buttons and the step grid. Passing false disables them.
            btnNextStep.IsEnabled = bEnable;
            btnRepeatStep.IsEnabled = bEnable;
            this.gridAssociatedComponent.IsEnabled = bEnable;
        }

        public void  resetMassProduction()
        {
            // Only the displayed control is removed. m_currentStep and its event hooks remain.
            gridAssociatedComponent.Children.Clear();
        }

        #region GUI EventHandler

        private void BtnNextStep_evCircleButtonClick(object sender)
        {
            // Follows the same validation and advance path as automatic mode.
            nextStepIsRequested();
        }

        private void BtnRepeatStep_evCircleButtonClick(object sender)
        {
            // The dialog's return value is not used. The repeat happens in
            // RepeatUserRequest_NotifyObjectUpdated.
            DialogSheet d = DialogFactory.getInstance().getProductionRejectTagReason(RepeatUserRequest_NotifyObjectUpdated, null);
            d.ShowDialog();
        }

        #endregion


        #region ProductionController event handler

        /// <summary>
        /// Event handler for ProductionControllerUpdateTitle Event
        /// </summary>
        /// <param name="sender">The object raising the event</param>
        /// <param name="title">The new title</param>
        private void ProductionController_evProductionControllerUpdateTitle(object sender, string title)
        {
            // Change title of the current stepMachine
            if(m_CurrentControl != null && m_CurrentControl is IStateMachineUserControl && !string.IsNullOrEmpty(title))
            {
                (m_CurrentControl as IStateMachineUserControl).setTitle(title);
            }
        }
        /// <summary>
        /// Function triggered by the event ProductionControllerFinished from the ProductionController Controller
        /// </summary>
        /// <param name="sender">The object raising the event</param>
        /// <param name="show">True to display the production finished dialog</param>
        private void ProductionController_evProductionControllerFinished(object sender, bool show)
        {
            
            // Get strings before they get cleared
        string strLogFileName = ProductionLogger.getInstance().getFileName();
            // Both log file names are passed to the finished dialog below.
            string strTagIDLogFileName = ProductionTagIDLogger.getInstance().getFileName();

            // Unsubscribe for packetreceived from wirepas state machines
            foreach (String key in ProductionController.getInstance().getStepsKey())
            {
                // Every Wirepas record step drops its connection subscription, so packets no
                // longer arrive after the run.
                if (ProductionController.getInstance().getStepFromKey(key) is SmiWirepasRecord)
                {
                    (ProductionController.getInstance().getStepFromKey(key) as SmiWirepasRecord).unsubscribeConnection();
                }
            }

            // Clearing the grid means the forwarding handlers drop any later step events.
            gridAssociatedComponent.Children.Clear();

            // Both loggers are closed after the file names were read above.
            ProductionLogger.getInstance().closeLogger();
            ProductionTagIDLogger.getInstance().closeLogger();

            // The summary is added before the statistics logger is closed.
            ProductionTimeStatistics.getInstance().addSummary();
            ProductionTimeStatistics.getInstance().closeLogger();


            // Tags are cleared only after logging and statistics have finished.
            ProductionController.getInstance().clearTags();

            // The stop path calls this handler with show set to false, so stopping shows no
            // finished dialog.
            if (show)
            {
                DialogFactory.getInstance().getProductionFinished(strLogFileName, strTagIDLogFileName, null).ShowDialog();
            }

            // Unsubscribes from both controller events, so later controller events no longer reach
            // this instance.
            ProductionController.getInstance().evProductionControllerUpdateTitle -= ProductionController_evProductionControllerUpdateTitle;
            ProductionController.getInstance().evProductionControllerFinished -= ProductionController_evProductionControllerFinished;

            // Lets the parent view react. The null-conditional call allows no subscriber.
            evMassProductionFinish?.Invoke(this);

        }
        #endregion

        #region StateMachineDisplay GUI event handler

        private void StateMachineDisplay_evDeleted(object sender)
        {
            // Deleting the tag goes through the reject-reason dialog.
            // RejectTag_NotifyObjectUpdated does the work.
            DialogSheet d = DialogFactory.getInstance().getProductionRejectTagReason(RejectTag_NotifyObjectUpdated, null);
            d.ShowDialog();
        }

        private void StateMachineDisplay_evNoMoreTag(object sender)
        {
            // The no-more-tag work happens in NoMMoreTag_NotifyObjectUpdated after the reason
            // dialog.
            DialogSheet d = DialogFactory.getInstance().getProductionRejectTagReason(NoMMoreTag_NotifyObjectUpdated, null);
            d.ShowDialog();

        }
        private void StateMachineDisplay_evStopped(object sender)
        {
            // When a database record step exists and has not been left, the user is offered a
            // database record before the stop dialog.
            if (ProductionController.getInstance().getDbRecordNeeded())
            {
                DialogSheet dMessage = DialogFactory.getInstance().getDataBaseRecordReason(ProductionRecordDatabase, null);
                dMessage.ShowDialog();
            }
            // Stop the current process
            DialogSheet d = DialogFactory.getInstance().getProductionStopProductionReason(this.StopProduction_NotifyObjectUpdated, null);
            // GetValueOrDefault treats a null dialog result as false. A stop is finished only on
            // an explicit true.
            if (d.ShowDialog().GetValueOrDefault())
            {
                ProductionController_evProductionControllerFinished(sender, false);
            }
        }

        private void StateMachineDisplay_evPaused(object sender)
        {
            // Pausing disables the buttons and the grid until the display reports a new start.
            stateMachineDisplay.pauseStateController();

            disableComponents(false);
        }

        private void StateMachineDisplay_evStarted(object sender)
        {
            // Starting enables the buttons and the step grid again.
            stateMachineDisplay.startedStateController();

            disableComponents(true);
        }
        #endregion

        /// <summary>
        /// Function that handle when current mass production has finished (user has rejected or ask to have new mass production receipe)
        /// </summary>
        /// <param name="sender">An reference to usercontrol requesting this notify action</param>
        /// <param name="target">An external object (Provided by user sender)</param>
        private void StopProduction_NotifyObjectUpdated(object sender, Object target)
        {
            // Add a log to indiquate Stop production
            ProductionLogEvent log = new ProductionLogEvent("User STOP the current Production", LogEventType.Warning);
            // Logs the stop, plus the reason if the dialog passed a string.
            ProductionLogger.getInstance().addLogEvent(log);

            // Analise target parameter
            if (target is string)
            {
                ProductionLogEvent log2 = new ProductionLogEvent(string.Format("Stop Reason provided by User : {0}", target as string), LogEventType.Warning);
                ProductionLogger.getInstance().addLogEvent(log2);
            }

            // The grid is cleared first, so step events raised during the cancellation are not
            // forwarded to any control.
            gridAssociatedComponent.Children.Clear();

            ProductionLogger.getInstance().closeLogger();
            // The summary is added before the statistics logger is closed.
            ProductionTimeStatistics.getInstance().addSummary();
            ProductionTagIDLogger.getInstance().closeLogger();
            ProductionTimeStatistics.getInstance().closeLogger();

            // Cancel all steps!
            ProductionController.getInstance().setAutomaticTester(false);
            // Automatic mode is turned off before the steps are cancelled. Any completion reported
            // afterwards therefore does not call nextStepIsRequested. Each primary step is then
            // cancelled.
            foreach (string key in ProductionController.getInstance().getPrimarySteps())
            {
                ProductionController.getInstance().getThreadSafe(key).cancel();
                ProductionController.getInstance().releaseThreadSafe();
            }

            // Tags are cleared before the parent is notified.
            ProductionController.getInstance().clearTags();

            evMassProductionFinish?.Invoke(this);

        }

        /// <summary>
        /// Function that handle when current tag (referenced by the current step) has been rejected (user will need to redo the whole tag)
        /// </summary>
        /// <param name="sender">An reference to usercontrol requesting this notify action</param>
        /// <param name="target">An external object (Provided by user sender)</param>
        private void RejectTag_NotifyObjectUpdated(object sender, Object target)
        {
            // Cancels the current step unless its condition has already succeeded.
            if (!m_currentStep.isConditionSucceed())
            {
                m_currentStep.cancel();
            }

            // Set only when the parent is an NFC configuration container. Further down it selects
            // a restart at the container's first step instead of the redo list.
            bool nfcConfiContainer = false;
            List<int> pkeyTags = new List<int>();
            // Tags are collected only when the parent is a Batch container and the step has
            // BRedoTagsAfterRejection set. Otherwise pkeyTags stays empty and only logging and the
            // tag result update follow.
            if ((ProductionController.getInstance().isStepKeyContained(m_currentStep.StrKeyParent) && ProductionController.getInstance().getStepFromKey(m_currentStep.StrKeyParent) is StateMachineContainer))
            {
                EnuContainerRepeatCondition conditionRepeat = (ProductionController.getInstance().getStepFromKey(m_currentStep.StrKeyParent) as StateMachineContainer).ERepeatCondition;

                if ((conditionRepeat.Equals(EnuContainerRepeatCondition.Batch)) && (m_currentStep.BRedoTagsAfterRejection))
                {
                    //Get all tag in batch already processed in this step
                    foreach (int pkey in (ProductionController.getInstance().getStepFromKey(m_currentStep.StrKeyParent) as StateMachineContainer).TagBatch.liTagKeys)
                    {
                        // A tag is skipped if it is at another step or is ProcessedValid. For a
                        // UserAction step, every tag in the batch is taken. Example: batch 5, 7,
                        // 9; tag 5 failed here, tag 7 is valid here, tag 9 is at another step.
                        // Only 5 is kept.
                        if ((!TagProductionController.getInstance().getTagFromKey(pkey).prodResult.CurrentSmi.Equals(m_currentStep.StrKey) || TagProductionController.getInstance().getTagFromKey(pkey).prodResult.ResultState.Equals(ProdResult.EnuProdResultState.ProcessedValid)) && !m_currentStep.EStepAction.Equals(EnuTagTransformation.UserAction))
                        {
                            continue;
                        }
                        // The collected tag's transformation is reset to 0 before it is
                        // reprocessed.
                        TagProductionController.getInstance().getTagFromKey(pkey).transformation = 0;
                        pkeyTags.Add(pkey);
                    }

                    // Put all tags identifier already processed to redo list (mandatory for quuppa but not a problem for wirepas)
                    foreach (int pkey in pkeyTags)
                    {
                        //to remove upper-case error
                        string identifier = TagProductionController.getInstance().getIdentifierFromKey(pkey).ToLower();
                        // Existing bug between quuppa file and Quuppa tag_entry, re-can tag will not retrigger dispense tag cause of this bug. code added to correct
                        if (ProductionController.getInstance().ETechno.Equals(JalnotorTagClassLibrary.JalnotorTags.JalnotorTagTechno.Quuppa) && ProductionFileProcessQuuppa.getInstance().tagEntryDic.ContainsKey(identifier))
                        {
                            // Reset only for the Quuppa technology and only when the lowercased
                            // identifier is a dictionary key.
                            ProductionFileProcessQuuppa.getInstance().tagEntryDic[identifier].isDone = false;
                            ProductionFileProcessQuuppa.getInstance().tagEntryDic[identifier].isInProduction = false;
                        }
                    }

                    // In an NFC configuration container, rejected tags leave production entirely
                    // and the flow restarts below. Any other Batch container puts them on the redo
                    // list.
                    if ((ProductionController.getInstance().getStepFromKey(m_currentStep.StrKeyParent) as StateMachineContainer).isNfcConfigurationContainer())
                    {
                        nfcConfiContainer = true;
                        foreach(int pkey in pkeyTags)
                        {
                            TagProductionController.getInstance().removeTagFromProduction(pkey);
                        }
                        

                    }
                    else
                    {
                        // Add to tag we need to redo list
                        TagProductionController.getInstance().addTagsToRedo(pkeyTags);
                    }
                }
            }

            // Remove matching tags in all steps already processed of active container (not finished) to avoid a batch to be finished but couldn't go to next step cause tag is done.
            if (pkeyTags.Count > 0)
            {
                // Each rejected tag is removed from the parent container as well.
                foreach (int pkey in pkeyTags)
                {
                    (ProductionController.getInstance().getStepFromKey(m_currentStep.StrKeyParent) as StateMachineContainer).removeTag(pkey);
                }
                // Logs the rejected keys joined by commas, for example "5,9".
                ProductionLogEvent log = new ProductionLogEvent(string.Format("User Reject the current tags to be redone : {0}", string.Join(",", pkeyTags)), LogEventType.Warning);
                ProductionLogger.getInstance().addLogEvent(log);
            }


            // A reason string from the dialog is logged only when one was given.
            if (target != null && target is string)
            {
                ProductionLogEvent log = new ProductionLogEvent(string.Format("Rejection reason provided by user is : {0}", target as string), LogEventType.Warning);
                ProductionLogger.getInstance().addLogEvent(log);
            }

            // Update processed tag result in current step
            ProductionController.getInstance().updateTagResult(m_currentStep.StrKey);

            // Only an NFC configuration container restarts the flow. Any other rejection leaves
            // the current step displayed.
            if (nfcConfiContainer)
            {
                // Go to first step to redo the current tag.
                string firstStepKey = (ProductionController.getInstance().getStepFromKey(m_currentStep.StrKeyParent) as StateMachineContainer).getFirstStep();
                // The walk starts at the container's first step and checks whether the group rules
                // allow it.
                bool match = GroupInfoController.getInstance().isStateMachinItemAllowedToPlay(ProductionController.getInstance().getStepFromKey(firstStepKey));
                // The walk moves to the next step with the same parent until one allowed by the
                // groups is found, and stops at a step with no next keys in the same parent; the
                // result may then still be a step that is not allowed.
                while (!match )
                {
                    
                    if (ProductionController.getInstance().getStepFromKey(firstStepKey).LKeyNext.Count <= 0)
                    {
                        break;
                    }
                    // If no next key shares the parent, firstStepKey stays unchanged. The
                    // comparison below then ends the loop instead of repeating forever.
                    string previousKey = firstStepKey;
                    foreach(string key in ProductionController.getInstance().getStepFromKey(firstStepKey).LKeyNext)
                    {
                        if (ProductionController.getInstance().getStepFromKey(key).StrKeyParent.Equals(ProductionController.getInstance().getStepFromKey(firstStepKey).StrKeyParent))
                        {
                            firstStepKey = ProductionController.getInstance().getStepFromKey(key).StrKey;
                            break;
                        }
                    }
                    if (previousKey.Equals(firstStepKey))
                    {
                        break;
                    }
                    match = GroupInfoController.getInstance().isStateMachinItemAllowedToPlay(ProductionController.getInstance().getStepFromKey(firstStepKey));
                }

                
                // A restart happens only for a known key that is a StateMachineItem, and only when
                // a control was built for it.
                if (ProductionController.getInstance().isStepKeyContained(firstStepKey) && ProductionController.getInstance().getStepFromKey(firstStepKey) is StateMachineItem)
                {
                    updateCurrentStep(ProductionController.getInstance().getStepFromKey(firstStepKey) as StateMachineItem);

                    // Request the current step to start
                    if (m_CurrentControl != null)
                    {
                        List<string> startStepList = new List<string>() { firstStepKey };
                        ProductionController.getInstance().startStep(startStepList);
                    }
                }
            }
        }

        /// <summary>
        /// Function that handle when the user has no more tag available
        /// </summary>
        /// <param name="sender">An reference to usercontrol requesting this notify action</param>
        /// <param name="target">An external object (Provided by user sender)</param>
        private void NoMMoreTag_NotifyObjectUpdated(object sender, Object target)
        {
            // Analise target parameter
            ProductionLogEvent log = new ProductionLogEvent(string.Format("User has no more tag available"), LogEventType.Warning);
            // Logs that no tags remain, plus the user's message if the dialog passed a string.
            ProductionLogger.getInstance().addLogEvent(log);

            if (target is string)
            {
                ProductionLogEvent log2 = new ProductionLogEvent(string.Format("User message : {0}", target as string), LogEventType.Warning);
                ProductionLogger.getInstance().addLogEvent(log2);
            }

            // With this flag set, nextStepIsRequested no longer blocks on an errored NFC
            // configuration step.
            TagProductionController.getInstance().BNoMoreTag = true;
            // Leaves the current batch container, skipping its remaining inner steps.
            outOfContainer();
        }

        /// <summary>
        /// Function that handle when the user requests to repeat the current step
        /// </summary>
        /// <param name="sender">An reference to usercontrol requesting this notify action</param>
        /// <param name="target">An external object (Provided by user sender)</param>
        private void RepeatUserRequest_NotifyObjectUpdated(object sender, Object target)
        {

            // Cancels the current step unless its condition has already succeeded.
            if (!m_currentStep.isConditionSucceed())
            {
                m_currentStep.cancel();
            }

            // The counter is written only to the log message below.
            m_iRepeatStepCounter++;
            ProductionLogEvent log = new ProductionLogEvent(string.Format("User decide to repeat the CURRENT STEP : {0}", m_iRepeatStepCounter.ToString()), LogEventType.Warning);
            ProductionLogger.getInstance().addLogEvent(log);
            // Same action time formula as in nextStepIsRequested, recorded here with the repeat
            // action type.
            ProductionController.getInstance().StepStatistics.DActionTime = DateTime.Now.Subtract(ProductionController.getInstance().StepStatistics.TimeStart).TotalSeconds - ProductionController.getInstance().StepStatistics.DStepTime;

            ProductionController.getInstance().StepStatistics.StrActionType = SmiTimeStatistics.STR_REPEAT;
            ProductionTimeStatistics.getInstance().addSmiStatistics(ProductionController.getInstance().StepStatistics);

            if (target is string)
            {
                ProductionLogEvent log2 = new ProductionLogEvent(string.Format("User message : {0}", target as string), LogEventType.Warning);
                ProductionLogger.getInstance().addLogEvent(log2);

            }
            // Restarts the same step after the logging and statistics above.
            repeatStep();
        }

        public void ProductionRecordDatabase(object sender, Object target)
        {
            // An unfinished current step is cancelled, unless it is itself the database record
            // step.
            if (m_currentStep != null && !(m_currentStep is SmiDataBaseRecord) && !m_currentStep.isConditionSucceed())
            {
                m_currentStep.cancel();
            }

            // Start the data base record
            foreach (StateMachineStep s in ProductionController.getInstance().States)
            {
                // Only the first database record step in States is displayed and started.
                if (s is SmiDataBaseRecord)
                {
                    updateCurrentStep(s as SmiDataBaseRecord);

                    // Request the data base step to start
                    ProductionController.getInstance().getThreadSafe(s.StrKey).StartProcess();
                    ProductionController.getInstance().releaseThreadSafe();

                    break;
                }
            }
        }
    }
}
