using System.Text;
using System.Windows;
using System.Windows.Controls;

using DmCommonClassLibrary.Client;
using DmCommonClassLibrary.Model.Mqtt;

using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication.Mqtt;
using LanlaDor.Error;

using SyvoMex.Icons;
using SyvoMex.Interfaces;

namespace LanlaDor.Views.Hardware.ReadWrite
{
    /// <summary>
    /// Publishes a payload on a topic of the reader's MQTT broker, through the service.
    /// </summary>
    public partial class UcPublishTopicMqtt : UserControl, IPinnableControl
    {
        public event PinApplicationEventHandler evUnpinApplication;

        private readonly Window m_owner;
        private readonly string m_strHardwareName;
        private bool m_bIsPinned;

        public UcPublishTopicMqtt(string hardwareName, Window parent = null)
        {
            InitializeComponent();
            m_owner = parent;
            m_strHardwareName = hardwareName;

            wTitle.setTitle(Properties.Resources.UcPublishTopicMqtt_wTitle);
            wTitle.setSubtitle(hardwareName);
            wTitle.setPictogram(SegeoPictogram.Send);
            wTitle.evUnpin += WTitle_evUnpin;

            tbTopicDescription.Text = Properties.Resources.UcPublishTopicMqtt_tbTobicDescription;
            tbPayloadDescription.Text = Properties.Resources.UcPublishTopicMqtt_tbPayloadDescription;

            btnPublish.setPictogram(SegeoPictogram.Send);
            btnPublish.setTooltipTitle(Properties.Resources.UcPublishTopicMqtt_btnPublish_title);
            btnPublish.setTooltipExplanation(Properties.Resources.UcPublishTopicMqtt_btnPublish_title_explain);
            btnPublish.evCircleButtonClick += BtnPublish_evCircleButtonClick;
        }

        public void setComponentPinState(bool bPinState)
        {
            m_bIsPinned = bPinState;
        }

        private void BtnPublish_evCircleButtonClick(object sender)
        {
            // The broker is the one the reader's MQTT listener is attached to.
            MqttService mqtt = DeviceController.getInstance().getExternalCommunication(m_strHardwareName) as MqttService;
            // A reader without an MQTT service gives an empty broker. The request is still sent.
            string strBroker = mqtt != null ? mqtt.StrHostName : string.Empty;

            MqttTopic oTopic = new MqttTopic();
            // The broker is set both on the topic and on the host configuration.
            oTopic.StrBrokerAdress = strBroker;
            oTopic.StrTopic = tbTopic.Text;
            oTopic.Role = EnuMqttTopicRole.Publisher;
            oTopic.StrPayload = tbPayload.Text;

            MqttConfigurationObject oConfiguration = new MqttConfigurationObject();
            oConfiguration.HostConfiguration = new MqttHostConfiguration();
            // A single publisher topic carries the payload, and the function tells the proxy to
            // publish it.
            oConfiguration.EMqttFunction = EnuMqttFunction.PublishTopic;
            oConfiguration.HostConfiguration.StrBrokerHost = strBroker;
            oConfiguration.HostConfiguration.MqttTopics.Add(oTopic);

            DmClientRequest oRequest = new DmClientRequest();
            // TARGET with MQTT_PROXY routes the request to the service's MQTT proxy.
            oRequest.EServiceFunction = DmCommonClassLibrary.Service.EnuServiceFunction.TARGET;
            oRequest.EServiceApplication = DmCommonClassLibrary.Service.EnuServiceApplications.MQTT_PROXY;
            oRequest.StrConfigurationObject = oConfiguration.serialize();

            object oResponse = ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, oRequest);
            // An error shows its display message, and a service response shows its last error
            // message. Any other reply, null included, leaves the previous result text.
            if (oResponse is BaseError)
                tbResult.Text = (oResponse as BaseError).StrDisplayErrorMessage;
            else if (oResponse is DmServiceResponse)
                tbResult.Text = (oResponse as DmServiceResponse).StrLastErrorMessage;
        }

        private void WTitle_evUnpin(object sender)
        {
            // No unsubscribe here: this control starts no subscription.
            evUnpinApplication?.Invoke(this, m_strHardwareName, Controller.Factory.ReadWriteFactory.STR_KEY_PUBLISH_TOPIC, null);
        }
    }
}
