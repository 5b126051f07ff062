/*
 * Declares the run states of a state machine update, the kinds of tag transformation, the
 * container repeat conditions and the choice of main or parallel machine. It also declares
 * delegates for start, progress, completion and change notices.
 */
using System.ComponentModel;

namespace LanlaDor.Controller.StateMachineUpdate
{
    /// <summary>
    /// UnKnown is the first member, so it has value 0 and is the default.
    /// </summary>
    public enum EnuStateRunning 
    { 
        UnKnown,
        state_notStarted,
        state_running,
        state_runningWithError,
        state_active,
        state_activeWithError,
        state_finish,
        state_finishWithError 
    };

    public enum EnuTagTransformation { 
        Unknown,
        Synchro, 
        DataBaseRecord, 
        TagTransformation, 
        UserAction,
        Container,
        ContainerTagTransformation}; 

    public enum EnuContainerRepeatCondition { 
        Unknown, 
        None, 
        Timeout, 
        Batch };

    public delegate void ReportProcessProgressionEventHandler(int purenctage, object objectProgression);
    public delegate void ProcessCompletedEventHandler(string key, bool bResult, object objectResult);
    public delegate void NotifyChangedEventHandler(object sender);
    public delegate void StartedProcessEventHandler(object startedObject);

    /// <summary>
    /// Both is its own member with value 3, not a combination of Main and Parallel, since the enum
    /// has no Flags attribute.
    /// </summary>
    public enum EnuParallelStateMachine { 
        Unknown, 
        Main, 
        Parallel, 
        Both };
}
