/*
 * Event signature that passes only the sender, with no event data.
 */
namespace LanlaDor.Controller.Communication.Actionners
{
    public delegate void PrepareReloadEventHandler(object sender);
}
