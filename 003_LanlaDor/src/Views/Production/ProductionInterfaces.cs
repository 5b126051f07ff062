/*
 * Delegate raised when mass production finishes, carrying only the sender.
 */
using LanlaDor.Controller.Mapping;
using LanlaDor.Model.Configurable;
using LanlaDor.Model.Production;

namespace LanlaDor.Views.Production
{
    public delegate void MassProductionFinishedEventHandler(object sender);
}
