/*
 * Declares wizard navigation delegates and the contract for a wizard page. A page is started with
 * an input object and raises cancel, next, previous or finish events. It then hands back its
 * result through getResult and is released.
 */
namespace LanlaDor.Views.Dialog.WizardSheet
{
    public delegate void CancellationEventHandler(object sender);
    public delegate void FinishWizardAskedEventhandler(object sender, object item);
    /// <summary>
    /// The next step is given as a component Type, not a string, whatever the parameter name
    /// suggests.
    /// </summary>
    public delegate void NextStepAskedEventHandler(object sender, System.Type strKeyNextStepComponentType);
    public delegate void PreviousStepAskedEventHandler(object sender);

    public interface IWizardBase
    {
        event CancellationEventHandler evCancellation;
        event NextStepAskedEventHandler evNextStep;
        event PreviousStepAskedEventHandler evPreviousStep;
        event FinishWizardAskedEventhandler evFinish;

        void start(object o);
        object getResult();
        void release();
    }
}
