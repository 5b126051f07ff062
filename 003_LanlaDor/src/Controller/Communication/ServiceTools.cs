using System;
using System.Linq;
using System.ServiceProcess;

using DmCommonClassLibrary.Service;

using LanlaDor.Model;

using SyvoMex.Icons;

namespace LanlaDor.Controller.Communication
{
    /// <summary>
    /// Links between the service's tasks and applications and the program's technologies: the
    /// technology of a task (from its name), the service application that serves a technology,
    /// the pictogram shown for it, and whether a Windows service is installed.
    /// </summary>
    public static class ServiceTools
    {
        /// <summary>
        /// Technology of a task or communication from its name (e.g. BLUETOOTH_SERVER, MQTT_HOST,
        /// WIREPAS_GATEWAY, LORA_SERVER, HTTP_COMM:...); Wirepas and LoRa are checked before MQTT,
        /// whose brokers carry them.
        /// </summary>
        public static EnuAvailableTechno getTechno(string strTaskName)
        {
            string name = (strTaskName ?? string.Empty).ToUpperInvariant();
            if (name.Contains("WIREPAS"))
                return EnuAvailableTechno.Wirepas;
            if (name.Contains("LORA"))
                return EnuAvailableTechno.Lora;
            if (name.Contains("BLUETOOTH") || name.Contains("BLE"))
                return EnuAvailableTechno.Bluetooth;
            if (name.Contains("MQTT"))
                return EnuAvailableTechno.Mqtt;
            if (name.Contains("HTTP"))
                return EnuAvailableTechno.Url;
            if (name.Contains("MICROSERVICE") || name.Contains("DEVICE_MANAGER"))
                return EnuAvailableTechno.TcpService;
            return EnuAvailableTechno.Unknown;
        }

        public static EnuServiceApplications getServiceApplication(EnuAvailableTechno eTechno)
        {
            switch (eTechno)
            {
                case EnuAvailableTechno.Bluetooth:
                    return EnuServiceApplications.BLUETOOTH_DEVICE_MANAGER;
                case EnuAvailableTechno.Mqtt:
                    return EnuServiceApplications.MQTT_PROXY;
                case EnuAvailableTechno.Wirepas:
                    return EnuServiceApplications.WIREPAS_PROXY;
                case EnuAvailableTechno.Lora:
                    return EnuServiceApplications.LORA_PROXY;
                default:
                    return EnuServiceApplications.NONE;
            }
        }

        /// <summary>
        /// The service application that serves an option's technology (e.g. BLUETOOTH_SERVER ->
        /// BLUETOOTH_DEVICE_MANAGER, WIREPAS_GATEWAY -> WIREPAS_PROXY).
        /// </summary>
        public static EnuServiceApplications getServiceApplication(EnuServiceOptions eOption)
        {
            return getServiceApplication(getTechno(eOption.ToString()));
        }

        public static SegeoPictogram getPictogram(EnuServiceOptions eOption)
        {
            return getPictogram(getTechno(eOption.ToString()));
        }

        public static SegeoPictogram getPictogram(EnuAvailableTechno eTechno)
        {
            switch (eTechno)
            {
                case EnuAvailableTechno.Bluetooth:
                    return SegeoPictogram.Bluetooth;
                case EnuAvailableTechno.Wirepas:
                    return SegeoPictogram.NetworkTower;
                case EnuAvailableTechno.Lora:
                    return SegeoPictogram.SignalBars5;
                case EnuAvailableTechno.Mqtt:
                    return SegeoPictogram.IOT;
                case EnuAvailableTechno.Nfc:
                    return SegeoPictogram.SmartcardVirtual;
                case EnuAvailableTechno.Url:
                    return SegeoPictogram.Website;
                case EnuAvailableTechno.TcpService:
                    return SegeoPictogram.ConnectApp;
                default:
                    return SegeoPictogram.StatusCircleQuestionMark;
            }
        }

        /// <summary>
        /// True when a Windows service of that name is installed on the machine; false where
        /// services cannot be listed.
        /// </summary>
        public static bool DoesServiceExist(string strServiceName, string strMachineName)
        {
            try
            {
                return ServiceController.GetServices(strMachineName).Any(s => s.ServiceName.Equals(strServiceName, StringComparison.OrdinalIgnoreCase));
            }
            catch
            {
                return false;
            }
        }
    }
}
