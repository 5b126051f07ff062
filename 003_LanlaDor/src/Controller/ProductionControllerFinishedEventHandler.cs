/*
 * Event signature passing a sender and a boolean show flag to handlers.
 */
namespace LanlaDor.Controller
{
    public delegate void ProductionControllerFinishedEventHandler(object sender, bool show);
}
