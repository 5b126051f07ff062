/*
 * Lists the kinds of step a state machine can run and defines the contract for a step's user
 * control. The control is given a title, a GUI adapter file and state updates. It is then told
 * when its process starts, how far it has progressed and whether it completed. Two delegates
 * signal each loop and the end of a run.
 */
using System.Windows.Controls;

namespace LanlaDor.Controller.StateMachine
{
    /// <summary>
    /// Step kinds are grouped by name prefix into common steps and steps for each tag family, plus
    /// Container.
    /// </summary>
    public enum EnuStateMachineStepsAvailable
    {
        /// <summary>
        /// The explicit 0 makes Unknown the default value of an uninitialised field of this type.
        /// </summary>
        Unknown = 0,
        CommonDisplayUserMessage,
        CommonUserAction,
        CommonSynchronisation,
        CommonDataBaseRecord,
        CommonLockTag,
        CommonReadNfcRaw,
        BluePuckConfigurationNfc,
        BluePuckTagEnable,
        BluePuckRecordBluetooth,
        BluePuckTagDisable,
        BluePuckSendCommand,
        WirepasConfigureNfc,
        WirepasTagWriteConfiguration,
        WirepasTagEnable,
        WirepasTagDisable,
        WirepasRecord,
        QuuppaConfigurationNfc,
        QuuppaTagEnable,
        QuuppaTagDisableHttp,
        QuuppaTagDisableNfc,
        QuuppaTagReadHttp,
        QuuppaWriteConfigurationNfc,
        ElasonConfigurationNfc,
        ElasonRecordCustomFrame,
        ElasonTagEnable,
        ElasonTagDisable,
        ElasonTagCustomize,
        ElasonTagEnableShortPeriod,
        ElasonTagResetPeriods,
        ElasonRandomMacRecord,
        Container
    }

    public interface IStateMachineUserControl
    {
        object get();
        void set(object o);
        void setTitle(string title);
        void update(StateMachineStateObject so);
        void setGuiAdapterFile(string filename);
        void startProcess(object startObject);
        void reportProcessProgression(int purcentage, object progressionObject);
        void completedProcess(bool bResult, object completedObject);
        void templateComponent();
    }

    /// <summary>
    /// uiIndexloop is unsigned, so a handler never receives a negative loop index.
    /// </summary>
    public delegate void StateMachineLoopEventHandler(object sender, uint uiIndexloop);

    public delegate void StateMachineFinishedEventHandler(object sender);

}
