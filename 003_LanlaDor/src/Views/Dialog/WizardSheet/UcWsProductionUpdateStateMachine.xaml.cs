/*
 * Runs a wizard step that reloads production configuration off the UI thread while a spinner is
 * shown. start puts the CircularProgress into gridDisplay and launches the BackgroundWorker.
 * DoWork reloads the state machine through StateMachineController, then reopens groups from the
 * configured state-machine folder through GroupInfoController. RunWorkerCompleted removes the
 * spinner, then either shows the error in a message box or raises evNextStep toward
 * UcWsProductionAskFunction. The step holds no result of its own, so getResult returns null.
 */
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Model.Production.Groups;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using System;
using System.Windows.Controls;
using SyvoMex.Model.Themes;
using BraviRen.Tools;
using SyvoMex.Tools;
using System.ComponentModel;
using LanlaDor.Model;
using System.Windows;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Logique d'interaction pour UcWsProductionUpdateStateMachine.xaml
    /// </summary>
    public partial class UcWsProductionUpdateStateMachine : UserControl, IUserControlBase, IUserTheme, IWizardBase
    {
        public event CancellationEventHandler evCancellation;
        public event NextStepAskedEventHandler evNextStep;
        public event PreviousStepAskedEventHandler evPreviousStep;
        public event FinishWizardAskedEventhandler evFinish;

        private Window m_owner;
        /// <summary>
        /// One spinner instance is reused across runs; theme updates recolor it even while it is
        /// not in the visual tree.
        /// </summary>
        private CircularProgress circularProgress = new CircularProgress();
        /// <summary>
        /// The three handlers are attached once, in initializeInternalComponents; calling start
        /// again while the worker is still busy makes RunWorkerAsync throw
        /// InvalidOperationException.
        /// </summary>
        private BackgroundWorker backgroundConfiguration = new BackgroundWorker();

        /// <summary>
        /// Shows a spinner while production workflows and groups reload on a worker thread, then
        /// moves on to UcWsProductionAskFunction once the reload succeeds.
        /// </summary>
        public UcWsProductionUpdateStateMachine(Window parent = null)
        {
            InitializeComponent();
            this.initializeInternalComponents();
            this.localizeComponents();
            m_owner = parent;
        }

        public void initializeInternalComponents()
        {
            evNextStep += UcWsProductionUpdateStateMachine_evNextStep;

            evCancellation = null;
            evNextStep = null;
            evFinish = null;
            // The handlers are wired during construction, so they exist before start can call
            // RunWorkerAsync.
            this.backgroundConfiguration.DoWork += BackgroundConfiguration_DoWork;
            this.backgroundConfiguration.ProgressChanged += BackgroundConfiguration_ProgressChanged;
            this.backgroundConfiguration.RunWorkerCompleted += BackgroundConfiguration_RunWorkerCompleted;

            // Applies the configured user theme at construction; later theme changes arrive
            // through the updateUserTheme overloads.
            this.updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            lblHelloUser.Text = LanlaDor.Properties.Resources.UcWsProductionUpdateStateMachine_WaitingUpdateProductionMessage;
        }

        public void updateUserTheme(UserTheme theme)
        {
            this.updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            lblHelloUser.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            // The spinner uses the same text_main brush as the label, so both change color
            // together.
            circularProgress.setColor(ColorAdapter.getBrush(uitheme.text_main));
        }

        public object getResult()
        {         
            return null;
        }

        public void start(object o)
        {
            // The spinner is shown before the worker starts, so it stays visible for the whole
            // reload; stopProgress in RunWorkerCompleted removes it.
            this.startProgress();
            // The wizard argument reaches DoWork as e.Argument, which DoWork does not read.
            this.backgroundConfiguration.RunWorkerAsync(o);
        }

        public void release() { }

        #region PRIVATE_METHODS
        private void startProgress()
        {
            // Clearing first leaves the spinner as the only child, which is the layout that
            // stopProgress checks for.
            gridDisplay.Children.Clear();
            gridDisplay.Children.Add(circularProgress);
            circularProgress.Start();
        }

        private void stopProgress()
        {
            // The grid is cleared only when its first child is the spinner, so other content
            // placed there is left in place; an empty grid is not touched.
            if ((gridDisplay.Children.Count > 0) && (gridDisplay.Children[0].GetType().Equals(typeof(CircularProgress))))
            {
                gridDisplay.Children.Clear();
            }

            // Stop is called only when the spinner reports that it started, so a second
            // stopProgress does not stop it again.
            if (circularProgress.BStartedState)
            {
                circularProgress.Stop();
            }
        }

        #endregion PRIVATE_METHODS

        #region EVENTS
        private void UcWsProductionUpdateStateMachine_evNextStep(object sender, Type strKeyNextStepComponentType)
        {
        }
        #endregion EVENTS

        #region BACKGROUND_WORKER
        /// <summary>
        /// Runs on a thread-pool thread. It reloads the state machine first, then reopens groups
        /// from CfgProduction.StrConfigurationStateMachineFolder. An exception from either call
        /// ends the work and reaches RunWorkerCompleted as e.Error.
        /// </summary>
        private void BackgroundConfiguration_DoWork(object sender, DoWorkEventArgs e)
        {
            // Progress reporting must be enabled before ReportProgress, which throws
            // InvalidOperationException when WorkerReportsProgress is false.
            backgroundConfiguration.WorkerReportsProgress = true;
            // The 0 percent report is marshalled to ProgressChanged, which does nothing with it.
            backgroundConfiguration.ReportProgress(0);

            //Update state machine
            StateMachineController.getInstance().reloadStateMachine();

            //Update groups
            GroupInfoController.getInstance().open(DmConfiguration.getInstance().CfgProduction.StrConfigurationStateMachineFolder);
        }

        private void BackgroundConfiguration_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// This runs on the UI thread even when DoWork threw. When e.Error is set, the error is
        /// shown and the wizard does not advance.
        /// </summary>
        private void BackgroundConfiguration_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The spinner is removed before the error check, so it disappears after both success
            // and failure.
            this.stopProgress();
            if (e.Error != null)
            {
                // Only the exception message is shown; the step stays on screen without a spinner,
                // and no new reload is started here.
                MessageBox.Show(e.Error.Message);
                return;
            }
            // On success the wizard host is asked to move to UcWsProductionAskFunction; with no
            // subscriber, nothing happens.
            this.evNextStep?.Invoke(this, typeof(UcWsProductionAskFunction));
        }
        #endregion BACKGROUND_WORKER


    }
}
