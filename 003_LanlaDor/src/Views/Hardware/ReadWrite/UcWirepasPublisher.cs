/*
 * A pinnable panel for publishing Wirepas tag commands, with one button per command from
 * WirepasCommandFactory and fields for the gateway, sink and tag ids. send_publish_request wraps a
 * command in a Wirepas output message and puts it as the payload of an MQTT publisher topic
 * gw-request/send_data/{gateway}/{sink}. It then sends this as a TARGET request to the
 * WIREPAS_PROXY application through the device manager service. Unpinning from the title bar
 * raises evUnpinApplication with the ReadWriteFactory publish key.
 */
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Commands;
using LanlaDor.Configuration;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;

namespace LanlaDor.Views.Hardware.ReadWrite
{
    /// <summary>
    /// Logique d'interaction pour UcWirepasPublisher.xaml
    /// </summary>
    public partial class UcWirepasPublisher : UserControl, IUserControlBase, IUserTheme, IPinnableControl
    {
        /// <summary>
        /// A pin flag read and written only through the IPinnableControl methods; it starts
        /// unpinned.
        /// </summary>
        private bool m_bPinState = false;
        private Window m_owner;

        public event PinApplicationEventHandler evUnpinApplication;

        /// <summary>
        /// Chains with an empty hardware name and no owner, then sets the owner, so parent is
        /// stored only after the panel is built.
        /// </summary>
        public UcWirepasPublisher(Window parent = null) : this(string.Empty, null)
        {
            m_owner = parent;
        }

        private string m_strHardwareName = string.Empty;

        /// <summary>
        /// The theme given to command buttons built by updateWirepasCommand. It is a default theme
        /// until updateUserTheme stores one.
        /// </summary>
        private UITheme m_currentTheme = new UITheme();

        public UcWirepasPublisher(string hardwarename, Window parent = null)
        {
            // Order matters here. InitializeComponent creates the named controls,
            // initializeInternalComponents applies the user theme and sets m_currentTheme, and
            // localizeComponents then builds the command buttons with that theme.
            this.InitializeComponent();

            initializeInternalComponents();
            localizeComponents();

            m_owner = parent;

            // Assigned after localization, so it is empty while the constructor builds the panel.
            // It is read only when a request is sent.
            m_strHardwareName = hardwarename;
        }

        public void initializeInternalComponents()
        {
            this.wTitle.setPictogram(SegeoPictogram.GoToMessage);
            this.wTitle.evUnpin += WTitle_evUnpin;

            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.wTitle.setTitle(LanlaDor.Properties.Resources.UcWirepasPublisher_title);
            this.sectionWirepasPublish.setSectionName(LanlaDor.Properties.Resources.UcWirepasPublisher_section_title);

            this.tbGatewayId.Text = LanlaDor.Properties.Resources.UcWirepasPublisher_GatewayId;
            this.tbSinkId.Text = LanlaDor.Properties.Resources.UcWirepasPublisher_SinkId;
            this.tbTagId.Text = LanlaDor.Properties.Resources.UcWirepasPublisher_TagId;

            updateWirepasCommand();
        }

        /**
         * updateUserTheme(UserTheme theme)
         * This method aimed to update the control color.
         * @param theme The user theme to apply.
         */
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        /**
         * updateUserTheme(UITheme uitheme)
         * This method aimed to update the control color.
         * @param uitheme The theme to apply.
         */
        public void updateUserTheme(UITheme uitheme)
        {
            // The grid takes the background colour of the theme and the three labels its
            // text_main colour.
            this.gridBackground.Background = ColorAdapter.getBrush(uitheme.background);

            this.wTitle.updateUserTheme(uitheme);
            this.sectionWirepasPublish.updateUserTheme(uitheme);

            this.tbGatewayId.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.tbSinkId.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.tbTagId.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            // Kept for buttons built later. Buttons already in stackedCommands keep the theme they
            // were created with.
            m_currentTheme = new UITheme(uitheme);
        }

        private void updateWirepasCommand()
        {
            // Cleared first so that each call replaces the buttons instead of adding a second set.
            this.stackedCommands.Children.Clear();

            foreach (WirepasTagCommand command in WirepasCommandFactory.getInstance().getWirepasCommand())
            {
                FlatButton button = new FlatButton();
                button.setButtonText(command.getFormattedCommand());
                button.Margin = new Thickness(10);
                button.evClick += Btn_evClick;
                // The command travels with its button in Tag, for the click handler to read.
                button.Tag = command;
                button.updateUserTheme(m_currentTheme);
                this.stackedCommands.Children.Add(button);
            }
        }

        private void send_publish_request(WirepasTagCommand command)
        {
            int iTagId = 0;
            // Text that does not parse leaves iTagId at 0. A negative number wraps in the uint
            // cast; for example, -1 becomes 4294967295.
            int.TryParse(this.tbTagIdValue.Text, out iTagId);
            IxsaZa.Model.Wirepas.WirepasOutputMessage oMessage = new IxsaZa.Model.Wirepas.WirepasOutputMessage();
                // The payload is the ASCII bytes of the command value; characters outside ASCII
                // are encoded as '?'.
                oMessage.updateRequest(this.tbSinkIdValue.Text, 
                    (uint)iTagId, 
                    (uint)command.IDestinationEndpoint,
                    (uint)command.ISourceEndpoint, 
                    Encoding.ASCII.GetBytes(command.StrCommandValue));

            // The broker of the Wirepas hardware of this name; the wirepasBrokerHost setting when
            // no such hardware is known (e.g. an empty hardware name).
            string strBrokerHost = (Controller.DeviceController.getInstance().getExternalCommunication(m_strHardwareName) as Controller.Communication.Wirepas.WirepasService)?.StrHostName ?? DmConfiguration.getInstance().CfgUser.StrWirepasBrokerHost;
            DmCommonClassLibrary.Model.Mqtt.MqttTopic oTopic =
                   new DmCommonClassLibrary.Model.Mqtt.MqttTopic();
            oTopic.StrBrokerAdress = strBrokerHost;
            // For example, gateway gw1 and sink sink0 give gw-request/send_data/gw1/sink0. The
            // sink field also goes into the message itself.
            oTopic.StrTopic = string.Format("gw-request/send_data/{0}/{1}", this.tbGatewayIdValue.Text, this.tbSinkIdValue.Text);
            oTopic.Role = DmCommonClassLibrary.Model.Mqtt.EnuMqttTopicRole.Publisher;
            oTopic.StrPayload = oMessage.toJson();

            DmCommonClassLibrary.Model.Mqtt.MqttConfigurationObject oConfiguration =
                new DmCommonClassLibrary.Model.Mqtt.MqttConfigurationObject();
            oConfiguration.HostConfiguration = new DmCommonClassLibrary.Model.Mqtt.MqttHostConfiguration();
            oConfiguration.EMqttFunction = DmCommonClassLibrary.Model.Mqtt.EnuMqttFunction.PublishTopic;
            oConfiguration.HostConfiguration.StrBrokerHost = strBrokerHost;
            // The hardware name serves as the MQTT user name, and the same broker host is set on
            // both the topic and the host configuration.
            oConfiguration.HostConfiguration.StrUserName = m_strHardwareName;
            oConfiguration.HostConfiguration.MqttTopics.Add(oTopic);

            DmCommonClassLibrary.Client.DmClientRequest oRequest =
                new DmCommonClassLibrary.Client.DmClientRequest();
            oRequest.EServiceFunction = DmCommonClassLibrary.Service.EnuServiceFunction.TARGET;
            oRequest.EServiceApplication = DmCommonClassLibrary.Service.EnuServiceApplications.WIREPAS_PROXY;
            oRequest.StrConfigurationObject = oConfiguration.serialize();

            object oResponse = Controller.ConnectionController.getInstance().sendApplicationRequest(ConfigurationApplications.STR_APP_NAME_DEVICE_MANAGER_SERVICE, oRequest);
            // Only a BaseError reply is acted on, by logging it; any other reply is ignored.
            if (oResponse is LanlaDor.Error.BaseError)
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem("Cannot remove topoc from broker. Error : " + (oResponse as LanlaDor.Error.BaseError).StrDisplayErrorMessage, SyvoMex.Log.EnuLogLevel.Error, SyvoMex.Log.EnuLogOrigin.APPLICATION));
        }


        private void Btn_evClick(object sender)
        {
            if (sender is FlatButton)
            {
                object oData = (sender as FlatButton).Tag;
            }
        }

        private void WTitle_evUnpin(object sender)
        {
            // Raised only when there is a subscriber, with an empty string, the publish key and
            // null.
            evUnpinApplication?.Invoke(this, "", Controller.Factory.ReadWriteFactory.STR_KEY_PUBLISH_WIREPAS_NETWORK, null);
        }

        #region IPinnableControl interface implementation
        /**
        * Method getter to know if the top bar is displayed (hidden) or not (shown).
        */
        public bool isComponentPinned()
        {
            return m_bPinState;
        }

        /**
         * Method setter to hide or show top bar.
         */
        public void setComponentPinState(bool bPinState)
        {
            m_bPinState = bPinState;
        }
        #endregion

       
    }
}
