/*
 * A dashboard tile that starts and stops one device manager service application for the technology
 * given to the constructor, and shows what that service reports. The Play and Stop buttons send
 * START_APPLICATION or STOP_APPLICATION requests through ConnectionController to the device
 * manager service. An error reply is logged, and a service reply updates the tile. On start, each
 * running task of the target technology is shown, and its address and port are given to the
 * matching local communication, which is then opened. On stop, a Stopped task built in place is
 * shown and that communication is closed. The local communication is looked up by technology name
 * first, then by concrete type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication;
using LanlaDor.Controller.Communication.Lora;
using LanlaDor.Controller.Communication.Mqtt;
using LanlaDor.Controller.Communication.Wirepas;
using SyvoMex.Icons;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Hardware.Applications
{
    public class UcApplicationServiceController : UcMainController
    {
        /// <summary>
        /// The technology this tile controls. It is set at construction and picks the service
        /// application, the pictogram, the running task to show and the local communication to open
        /// or close.
        /// </summary>
        private DmCommonClassLibrary.Service.EnuServiceOptions m_eTargetTechno;

        /// <summary>
        /// Created here and again in initializeSpecificComponents. Both fields are therefore
        /// non-null before that runs, so updateSpecificUserTheme can reach them.
        /// </summary>
        private CircleButton btnServiceForcePlay = new CircleButton();
        private CircleButton btnServiceForceStop = new CircleButton();

        public UcApplicationServiceController(DmCommonClassLibrary
                .Service.EnuServiceOptions techno)
        {
            // Stored before setPictogram so that the pictogram lookup uses this tile's technology.
            m_eTargetTechno = techno;
            setPictogram(ServiceTools.getPictogram(m_eTargetTechno));
        }

        protected override void initializeSpecificComponents()
        {
            btnServiceForcePlay = new CircleButton();
            btnServiceForcePlay.setPictogram(SegeoPictogram.Play);
            btnServiceForcePlay.setTooltipTitle(LanlaDor.Properties.Resources.UcBluetoothServiceController_UcCircleButton_Play);
            btnServiceForcePlay.setTooltipExplanation(LanlaDor.Properties.Resources.UcBluetoothServiceController_UcCircleButton_Play_Explanation);
            btnServiceForcePlay.setKey("Force Play");
            btnServiceForcePlay.Margin = new Thickness(2);
            btnServiceForcePlay.evCircleButtonClick += BtnServiceForcePlay_evCircleButtonClick;
            addFeature(btnServiceForcePlay);

            btnServiceForceStop = new CircleButton();
            btnServiceForceStop.setPictogram(SegeoPictogram.Stop);
            btnServiceForceStop.setTooltipTitle(LanlaDor.Properties.Resources.UcBluetoothServiceController_UcCircleButton_Stop);
            btnServiceForceStop.setTooltipExplanation(LanlaDor.Properties.Resources.UcBluetoothServiceController_UcCircleButton_Stop_Explanation);
            btnServiceForceStop.setKey("Force Stop");
            btnServiceForceStop.Margin = new Thickness(2);
            btnServiceForceStop.evCircleButtonClick += BtnServiceForceStop_evCircleButtonClick;
            addFeature(btnServiceForceStop);

            // The pictogram follows m_eTargetTechno, but the title is the same resource string for
            // every technology.
            setPictogram(ServiceTools.getPictogram(m_eTargetTechno));
            setTitle(LanlaDor.Properties.Resources.UcBluetoothServiceController_Title);
        }

        protected override void localizeSpecificComponent()
        {
        }

        /// <summary>
        /// Turns o into key/value pairs with InformationExtractor for this technology and adds each
        /// pair as additional information. A null o adds nothing. Both button handlers pass a
        /// ServiceTaskInformation here.
        /// </summary>
        public override void updateComponent(object o)
        {
            if (o != null)
            {
                foreach (KeyValuePair<string, string> item in
                    LanlaDor.Views.Hardware.InformationExtractor.getInformationFromObject(o, m_eTargetTechno))
                {
                    addAdditionnalIndormations(item.Key, item.Value);
                }
            }
        }

        public override void clearComponents()
        {
        }

        protected override void manageDebugSection(bool bRequestDisplay)
        {
        }

        protected override void manageUser(SyvoMex.Model.Users.EnuUserType user)
        {
            // Administrators and superusers request the debug section to be shown; every other
            // user type requests it hidden.
            if (user.Equals(SyvoMex.Model.Users.EnuUserType.Administrator)
                || user.Equals(SyvoMex.Model.Users.EnuUserType.Superuser))
            {
                manageDebugSection(true);
            }
            else
            {
                manageDebugSection(false);
            }
        }

        protected override void updateSpecificUserTheme(UITheme theme)
        {
            btnServiceForcePlay.updateUserTheme(theme);
            btnServiceForceStop.updateUserTheme(theme);
        }

        /// <summary>
        /// Asks the service to start this technology's application. From the reply, it shows each
        /// matching running task and opens the local communication at that task's address and port.
        /// </summary>
        private void BtnServiceForcePlay_evCircleButtonClick(object sender)
        {
            DmCommonClassLibrary.Client.DmClientRequest oRequest = new DmCommonClassLibrary.Client.DmClientRequest();
            // ServiceTools maps the technology to the service application that the device manager
            // is asked to start.
            oRequest.EServiceApplication = ServiceTools.getServiceApplication(m_eTargetTechno);
            oRequest.EServiceFunction = DmCommonClassLibrary.Service.EnuServiceFunction.START_APPLICATION;
            object objResponse = LanlaDor.Controller.ConnectionController.getInstance().
                sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, oRequest);
            // A BaseError reply is only logged. A reply of neither type, such as null, leaves the
            // tile and the communications unchanged.
            if (objResponse is LanlaDor.Error.BaseError)
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem("Cannot load configuration from Device Manager Service in user settings. Error : " + (objResponse as LanlaDor.Error.BaseError).StrDisplayErrorMessage, SyvoMex.Log.EnuLogLevel.Error, SyvoMex.Log.EnuLogOrigin.APPLICATION));
            if (objResponse is DmCommonClassLibrary.Client.DmServiceResponse)
            {
                //Display Service informations
                foreach (DmCommonClassLibrary.Service.ServiceTaskInformation task in
                    (objResponse as DmCommonClassLibrary.Client.DmServiceResponse).ServiceInformation.LRunningOptions)
                {
                    // Compared as lowercase strings, so the task option and the target match by
                    // enum name whatever their case; for example, WIREPAS_GATEWAY matches
                    // wirepas_gateway. If several tasks match, each one repeats the display,
                    // lookup and open with its own address and port.
                    if (task.ETaskOption.ToString().ToLower().Equals(m_eTargetTechno.ToString().ToLower()))
                    {
                        updateComponent(task);


                        BaseCommunication oExternalCommunication =
                                    DeviceController.getInstance().getExternalCommunication(m_eTargetTechno.ToString());
                        if (oExternalCommunication == null)
                        {
                            // The type fallback takes the first communication of the class tied to
                            // the technology: Wirepas gateway to WirepasService, LoRa gateway to
                            // LoraService, MQTT host to MqttService. Any other technology, such as
                            // BLUETOOTH_SERVER, finds nothing here.
                            foreach (BaseCommunication com in DeviceController.getInstance().getExternalCommunications())
                            {
                                if (m_eTargetTechno.Equals(DmCommonClassLibrary.Service.EnuServiceOptions.WIREPAS_GATEWAY) && com is WirepasService)
                                {
                                    oExternalCommunication = com;
                                    break;
                                }
                                else if (m_eTargetTechno.Equals(DmCommonClassLibrary.Service.EnuServiceOptions.LORA_GATEWAY) && com is LoraService)
                                {
                                    oExternalCommunication = com;
                                    break;
                                }
                                else if (m_eTargetTechno.Equals(DmCommonClassLibrary.Service.EnuServiceOptions.MQTT_HOST) && com is MqttService)
                                {
                                    oExternalCommunication = com;
                                    break;
                                }
                            }
                        }

                        if (oExternalCommunication != null)
                        {
                            // Address and port are set before asyncOpen so the connection opens at
                            // the values the service reported for this task.
                            oExternalCommunication.StrIpAdress = task.StrTaskIpAdress;
                            oExternalCommunication.ICommunicationPort = task.ITaskCommunicationPort;
                            oExternalCommunication.asyncOpen();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks the service to stop, then shows a Stopped task with empty address fields and closes
        /// the local communication if one is found by name or by type.
        /// </summary>
        private void BtnServiceForceStop_evCircleButtonClick(object sender)
        {
            DmCommonClassLibrary.Client.DmClientRequest oRequest = new DmCommonClassLibrary.Client.DmClientRequest();
            // Uses the same service application as Play; only the function differs.
            oRequest.EServiceApplication = ServiceTools.getServiceApplication(m_eTargetTechno);
            oRequest.EServiceFunction = DmCommonClassLibrary.Service.EnuServiceFunction.STOP_APPLICATION;
            object objResponse = LanlaDor.Controller.ConnectionController.getInstance().
                sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, oRequest);
            if (objResponse is LanlaDor.Error.BaseError)
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem("Cannot load configuration from Device Manager Service in user settings. Error : " + (objResponse as LanlaDor.Error.BaseError).StrDisplayErrorMessage, SyvoMex.Log.EnuLogLevel.Error, SyvoMex.Log.EnuLogOrigin.APPLICATION));
            if (objResponse is DmCommonClassLibrary.Client.DmServiceResponse)
            {
                // The content of the reply is not read, only its type. The tile shows a locally
                // built task marked Stopped, with empty address and name, keyed to this technology
                // so that updateComponent extracts its fields.
                DmCommonClassLibrary.Service.ServiceTaskInformation over =
                    new DmCommonClassLibrary.Service.ServiceTaskInformation();
                over.ETaskOption = m_eTargetTechno;
                over.ETaskStatus = DmCommonClassLibrary.Service.EnuServiceTaskState.STOPPED;
                over.StrTaskIpAdress = string.Empty;
                over.StrTaskIpRealAddress = string.Empty;
                over.StrTaskName = string.Empty;
                updateComponent(over);

                //Communication
                BaseCommunication oExternalCommunication =
                            DeviceController.getInstance().getExternalCommunication(m_eTargetTechno.ToString());
                // As in the start path, the list is searched by concrete type when the
                // lookup by name fails.
                if (oExternalCommunication == null)
                {
                    foreach (BaseCommunication com in DeviceController.getInstance().getExternalCommunications())
                    {
                        if (m_eTargetTechno.Equals(DmCommonClassLibrary.Service.EnuServiceOptions.WIREPAS_GATEWAY) && com is WirepasService)
                        {
                            oExternalCommunication = com;
                            break;
                        }
                        else if (m_eTargetTechno.Equals(DmCommonClassLibrary.Service.EnuServiceOptions.LORA_GATEWAY) && com is LoraService)
                        {
                            oExternalCommunication = com;
                            break;
                        }
                        else if (m_eTargetTechno.Equals(DmCommonClassLibrary.Service.EnuServiceOptions.MQTT_HOST) && com is MqttService)
                        {
                            oExternalCommunication = com;
                            break;
                        }
                    }
                }
                if (oExternalCommunication != null)
                {
                    // The communication is only closed; this handler does not change its address
                    // or port.
                    oExternalCommunication.asyncClose();
                }
            }
        }
    }
}
