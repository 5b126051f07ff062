/*
 * Event signature passing a sender and a service option value to handlers.
 */
using DmCommonClassLibrary.Service;

namespace LanlaDor.Controller.Communication
{
    public delegate void NotifyReloadCompletedEventHandler(object sender, EnuServiceOptions option);
}
