/*
 * Event signature passing a sender and a title string to handlers.
 */
namespace LanlaDor.Controller
{
    public delegate void ProductionControllerUpdateTitleEventHandler(object sender, string title);
}
