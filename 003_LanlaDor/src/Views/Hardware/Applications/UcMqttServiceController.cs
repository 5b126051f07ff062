/*
 * A tile for the MQTT host service that passes MQTT_HOST to the shared service tile. When no
 * communication carries that name, the tile's fallback lookup picks the first MqttService.
 */
using System.Windows;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication;
using LanlaDor.Controller.Communication.Mqtt;
using LanlaDor.Error;
using LanlaDor.Views.Hardware.Applications;
using SyvoMex.Icons;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;

namespace LanlaDor.Views.Hardware.Applications
{
    public class UcMqttServiceController : UcApplicationServiceController
    {
        public UcMqttServiceController() : 
            base(DmCommonClassLibrary.Service.EnuServiceOptions.MQTT_HOST)
        {
        }
    }
}
