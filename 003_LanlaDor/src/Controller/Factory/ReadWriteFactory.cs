using System.Windows;
using System.Windows.Controls;

using LanlaDor.Controller.Mapping;
using LanlaDor.Views.Hardware;
using LanlaDor.Views.Hardware.ReadWrite;

using SyvoMex.Interfaces;

namespace LanlaDor.Controller.Factory
{
    /// <summary>
    /// Creates the readers page's widgets: the main controller of a reader and, for each feature
    /// key of its buttons, the tool that shows the reader's data.
    /// </summary>
    public class ReadWriteFactory
    {
        public static readonly string STR_KEY_CONSOLE = "DisplayConsole";
        public static readonly string STR_KEY_CONNECTED_DEVICES = "DisplayConnectedDevices";
        public static readonly string STR_KEY_FRAME_CUSTOM_DEVICES = "DisplayFrameCustomDevices";
        public static readonly string STR_KEY_ADDITIONNAL_TOPIC = "AddTopic";
        public static readonly string STR_KEY_PUBLISH_TOPIC = "PublishTopic";
        public static readonly string STR_KEY_MONITOR_WIREPAS_NETWORK = "MonitorWirepasNetwork";
        public static readonly string STR_KEY_PUBLISH_WIREPAS_NETWORK = "PublishWirepasNetwork";
        public static readonly string STR_KEY_MONITOR_LORA_NETWORK = "MonitorLoraNetwork";
        public static readonly string STR_KEY_WIREPAS_SERVER_INFO = "WirepasServerInfo";

        public static readonly int I_CONSOLE_MAX_WIDTH = 600;

        private static ReadWriteFactory m_oInstance = null;

        public static ReadWriteFactory getInstance()
        {
            if (m_oInstance == null)
                m_oInstance = new ReadWriteFactory();
            return m_oInstance;
        }

        private ReadWriteFactory()
        { }

        /// <summary>
        /// The main controller of a reader: its feature buttons follow the reader's technology.
        /// </summary>
        public UcMainController getReaderMainController(string strHardwareName, ObjectMapItem item, Window owner)
        {
            UcReadWriteController controller = new UcReadWriteController(item.EAssociatedtechno, owner);
            controller.setDisplayTitle(strHardwareName, strHardwareName);
            controller.updateComponent(item);
            return controller;
        }

        /// <summary>
        /// The tool of a feature key for the reader, its unpin event handed to the handler; null
        /// for a key without a tool.
        /// </summary>
        public UserControl getWidget(string strKey, string strHardwareName, PinApplicationEventHandler unpinHandler, string strOption, int iOption, Window owner)
        {
            UserControl widget = null;

            if (strKey.Equals(STR_KEY_CONSOLE))
                widget = new UcReadConsoleBle(owner);
            else if (strKey.Equals(STR_KEY_CONNECTED_DEVICES))
                widget = new UcTreeBleDisplay(owner);
            else if (strKey.Equals(STR_KEY_FRAME_CUSTOM_DEVICES))
                widget = new UcTreeBleFrameCustomDisplay(owner);
            else if (strKey.Equals(TagBluetoothRecorder.STR_KEY_TAG_RECORDER))
                widget = new TagBluetoothRecorder(strHardwareName, owner);
            else if (strKey.Equals(TagBluetoothRssi.STR_KEY_TAG_RSSI))
                widget = new TagBluetoothRssi(strHardwareName, owner);
            else if (strKey.Equals(TagBluetoothPopulationTiming.STR_KEY_TAG_POPULATE_TIMING))
                widget = new TagBluetoothPopulationTiming(strHardwareName, owner);
            else if (strKey.Equals(STR_KEY_ADDITIONNAL_TOPIC))
                widget = new UcReadConsoleTopicMqtt(true, strHardwareName, owner);
            else if (strKey.Equals(STR_KEY_PUBLISH_TOPIC))
                widget = new UcPublishTopicMqtt(strHardwareName, owner);
            else if (strKey.Equals(STR_KEY_MONITOR_WIREPAS_NETWORK))
                widget = new UcWirepasDashboard(strHardwareName, owner);
            else if (strKey.Equals(STR_KEY_PUBLISH_WIREPAS_NETWORK))
                widget = new UcWirepasPublisher(strHardwareName, owner);
            else if (strKey.Equals(STR_KEY_MONITOR_LORA_NETWORK))
                widget = new UcLoraDashboard(strHardwareName, owner);

            if (widget is IPinnableControl && unpinHandler != null)
                (widget as IPinnableControl).evUnpinApplication += unpinHandler;

            return widget;
        }
    }
}
