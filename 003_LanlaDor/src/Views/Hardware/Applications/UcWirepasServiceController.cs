/*
 * Wirepas gateway tile: passes EnuServiceOptions.WIREPAS_GATEWAY to the base application service
 * controller.
 */
using LanlaDor.Controller;
using DmCommonClassLibrary.Service;

namespace LanlaDor.Views.Hardware.Applications
{
    public class UcWirepasServiceController : UcApplicationServiceController
    {
        public UcWirepasServiceController() : base(EnuServiceOptions.WIREPAS_GATEWAY)
        {

        }
    }
}
