using System.Collections.Generic;

using BraviRen.Components.Basics;

using LanlaDor.Model;
using LanlaDor.Views.Hardware.ReadWrite;

using SyvoMex.Icons;
using SyvoMex.Model.Users;

namespace LanlaDor.Controller.Factory
{
    /// <summary>
    /// The feature buttons of a reader, by technology: Bluetooth readers show the console, the
    /// connected devices, the tag recorder, the RSSI monitor and the population timing; MQTT
    /// readers add and publish topics; Wirepas readers monitor and publish on the network and
    /// show the server information; LoRa readers monitor the network. Each button's key is the
    /// feature key ReadWriteFactory creates the tool for.
    /// </summary>
    public class ReadWriteActionnersFactory
    {
        private static ReadWriteActionnersFactory m_oInstance = null;

        public static ReadWriteActionnersFactory getInstance()
        {
            if (m_oInstance == null)
                m_oInstance = new ReadWriteActionnersFactory();
            return m_oInstance;
        }

        private ReadWriteActionnersFactory()
        { }

        public List<CircleButton> getActionners(EnuAvailableTechno eTechno, EnuUserType eUser)
        {
            List<CircleButton> lButtons = new List<CircleButton>();
            switch (eTechno)
            {
                case EnuAvailableTechno.Bluetooth:
                    lButtons.Add(getButton(ReadWriteFactory.STR_KEY_CONSOLE, SegeoPictogram.List, Properties.Resources.UcReadWriteController_btnDisplayConsole, Properties.Resources.UcReadWriteController_btnDisplayConsole_Explanation));
                    lButtons.Add(getButton(ReadWriteFactory.STR_KEY_CONNECTED_DEVICES, SegeoPictogram.TreeFolderFolderOpen, Properties.Resources.UcReadWriteController_btnDisplayConnectedDevices, Properties.Resources.UcReadWriteController_btnDisplayConnectedDevices_Explanation));
                    lButtons.Add(getButton(TagBluetoothRecorder.STR_KEY_TAG_RECORDER, SegeoPictogram.Save, Properties.Resources.UcReadWriteController_btnTagsRecorder, Properties.Resources.UcReadWriteController_btnTagsRecorder_Explanation));
                    lButtons.Add(getButton(TagBluetoothRssi.STR_KEY_TAG_RSSI, SegeoPictogram.SignalBars5, Properties.Resources.UcReadWriteController_btnTagsRssiMonitor, Properties.Resources.UcReadWriteController_btnTagsRssiMonitor_Explanation));
                    lButtons.Add(getButton(TagBluetoothPopulationTiming.STR_KEY_TAG_POPULATE_TIMING, SegeoPictogram.History, Properties.Resources.UcReadWriteController_btnTagsPopulateTiming, Properties.Resources.UcReadWriteController_btnTagsPopulateTiming_Explanation));
                    break;
                case EnuAvailableTechno.Mqtt:
                    lButtons.Add(getButton(ReadWriteFactory.STR_KEY_ADDITIONNAL_TOPIC, SegeoPictogram.Add, Properties.Resources.UcReadWriteController_btnAddTopic, Properties.Resources.UcReadWriteController_btnAddTopic_Explanation));
                    lButtons.Add(getButton(ReadWriteFactory.STR_KEY_PUBLISH_TOPIC, SegeoPictogram.Send, Properties.Resources.UcPublishTopicMqtt_btnPublish_title, Properties.Resources.UcPublishTopicMqtt_btnPublish_title_explain));
                    break;
                case EnuAvailableTechno.Wirepas:
                    lButtons.Add(getButton(ReadWriteFactory.STR_KEY_MONITOR_WIREPAS_NETWORK, SegeoPictogram.NetworkTower, Properties.Resources.UcPublishTopicMqtt_btnMonitorNetwork_title, Properties.Resources.UcPublishTopicMqtt_btnMonitorNetwork_title_explain));
                    lButtons.Add(getButton(ReadWriteFactory.STR_KEY_PUBLISH_WIREPAS_NETWORK, SegeoPictogram.Send, Properties.Resources.UcPublishTopicMqtt_btnPublishWirepas_title, Properties.Resources.UcPublishTopicMqtt_btnPublishWirepas_title_explain));
                    lButtons.Add(getButton(ReadWriteFactory.STR_KEY_WIREPAS_SERVER_INFO, SegeoPictogram.Info, Properties.Resources.UcWirepasDashboard_TbHostname, Properties.Resources.UcWirepasDashboard_TbPort));
                    break;
                case EnuAvailableTechno.Lora:
                    lButtons.Add(getButton(ReadWriteFactory.STR_KEY_MONITOR_LORA_NETWORK, SegeoPictogram.SignalBars5, Properties.Resources.UcLoraDashboard_wTitle, Properties.Resources.UcLoraDashboard_sectionDashboadLora));
                    break;
            }
            return lButtons;
        }

        private CircleButton getButton(string strKey, SegeoPictogram picto, string strTitle, string strExplanation)
        {
            CircleButton button = new CircleButton();
            button.setKey(strKey);
            button.setPictogram(picto);
            button.setTooltipTitle(strTitle);
            button.setTooltipExplanation(strExplanation);
            return button;
        }
    }
}
