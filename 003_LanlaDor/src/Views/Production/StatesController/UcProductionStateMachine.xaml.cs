using System.Windows.Controls;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller.StateMachineUpdate;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Production.StatesController
{
    /// <summary>
    /// Bar of the mass production: the name of the current step and the buttons that start,
    /// pause and stop the run, reject the current tag and tell that no tag is left. Each button
    /// raises its event; the run (UcMassProduction) answers and calls back
    /// startedStateController or pauseStateController.
    /// </summary>
    public partial class UcProductionStateMachine : UserControl, IUserControlBase, IUserTheme
    {
        public event NotifyChangedEventHandler evStarted;
        public event NotifyChangedEventHandler evPaused;
        public event NotifyChangedEventHandler evStopped;
        public event NotifyChangedEventHandler evDeleted;
        public event NotifyChangedEventHandler evNoMoreTag;

        public UcProductionStateMachine()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            btnStart.setPictogram(SegeoPictogram.Play);
            btnPause.setPictogram(SegeoPictogram.Stop);
            btnStop.setPictogram(SegeoPictogram.PowerButton);
            btnDelete.setPictogram(SegeoPictogram.Delete);
            btnNoMoreTag.setPictogram(SegeoPictogram.Tag);

            btnStart.evCircleButtonClick += (sender) => evStarted?.Invoke(this);
            btnPause.evCircleButtonClick += (sender) => evPaused?.Invoke(this);
            btnStop.evCircleButtonClick += (sender) => evStopped?.Invoke(this);
            btnDelete.evCircleButtonClick += (sender) => evDeleted?.Invoke(this);
            btnNoMoreTag.evCircleButtonClick += (sender) => evNoMoreTag?.Invoke(this);

            // The run starts paused: only the start button is available.
            pauseStateController();

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            btnStart.setTooltipTitle(Properties.Resources.UcProductionStateMachine_btnStart_title);
            btnStart.setTooltipExplanation(Properties.Resources.UcProductionStateMachine_btnStart_explain);
            btnPause.setTooltipTitle(Properties.Resources.UcProductionStateMachine_btnPause_title);
            btnPause.setTooltipExplanation(Properties.Resources.UcProductionStateMachine_btnPause_explain);
            btnStop.setTooltipTitle(Properties.Resources.UcProductionStateMachine_btnStop_title);
            btnStop.setTooltipExplanation(Properties.Resources.UcProductionStateMachine_btnStop_explain);
            btnDelete.setTooltipTitle(Properties.Resources.UcProductionStateMachine_btnDeleteCurrentTag_title);
            btnDelete.setTooltipExplanation(Properties.Resources.UcProductionStateMachine_btnDeleteCurrentTag_explain);
            btnNoMoreTag.setTooltipTitle(Properties.Resources.UcProductionStateMachine_btnNoMoreTag_title);
            btnNoMoreTag.setTooltipExplanation(Properties.Resources.UcProductionStateMachine_btnNoMoreTag_explain);
        }

        public void setCurrentStateName(string strStateName)
        {
            tbCurrentState.Text = strStateName;
        }

        /// <summary>
        /// The run goes on: it can be paused, stopped, a tag rejected.
        /// </summary>
        public void startedStateController()
        {
            btnStart.enable(false);
            btnPause.enable(true);
            btnStop.enable(true);
            btnDelete.enable(true);
            btnNoMoreTag.enable(true);
        }

        /// <summary>
        /// The run waits: it can be started again or stopped.
        /// </summary>
        public void pauseStateController()
        {
            btnStart.enable(true);
            btnPause.enable(false);
            btnStop.enable(true);
            btnDelete.enable(false);
            btnNoMoreTag.enable(false);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            tbCurrentState.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            btnStart.updateUserTheme(uitheme);
            btnPause.updateUserTheme(uitheme);
            btnStop.updateUserTheme(uitheme);
            btnDelete.updateUserTheme(uitheme);
            btnNoMoreTag.updateUserTheme(uitheme);
        }
    }
}
