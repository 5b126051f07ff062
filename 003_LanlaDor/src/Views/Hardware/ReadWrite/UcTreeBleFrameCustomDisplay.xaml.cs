using System.Windows;
using System.Windows.Controls;

using DmCommonClassLibrary.Model.Bluetooth;

using LanlaDor.Controller.Communication.Actionners;

using SyvoMex.Icons;
using SyvoMex.Interfaces;

namespace LanlaDor.Views.Hardware.ReadWrite
{
    /// <summary>
    /// Shows the advertisements of the one device associated with a custom frame file: each
    /// frame the reader receives from that MAC address, newest first.
    /// </summary>
    public partial class UcTreeBleFrameCustomDisplay : UserControl, IPinnableControl, IConnectable
    {
        private const int MAX_FRAMES = 200;

        public event PinApplicationEventHandler evUnpinApplication;

        private readonly Window m_owner;
        private BluetoothAdvertisingFlow m_bleFlow = null;
        private string m_strMacAddress = string.Empty;
        private string m_strCustomFrameFile = string.Empty;
        private bool m_bIsPinned;

        public UcTreeBleFrameCustomDisplay(Window parent = null)
        {
            InitializeComponent();
            m_owner = parent;
            wTitle.setPictogram(SegeoPictogram.Streaming);
            wTitle.evUnpin += WTitle_evUnpin;
        }

        /// <summary>
        /// The device whose frames are shown and its custom frame file.
        /// </summary>
        public void updateDeviceToMonitor(string macaddress, string customframefile)
        {
            m_strMacAddress = macaddress ?? string.Empty;
            m_strCustomFrameFile = customframefile ?? string.Empty;
            wTitle.setTitle(m_strMacAddress);
            wTitle.setSubtitle(m_strCustomFrameFile);
            tbMonitoredDevice.Text = string.Format("{0} - {1}", m_strMacAddress, m_strCustomFrameFile);
            lstFrames.Items.Clear();
        }

        public void subscribeConnection(string hardwareName)
        {
            unsubscribeConnection();
            m_bleFlow = new BluetoothAdvertisingFlow();
            m_bleFlow.evReportProgress += BleFlow_evReportProgress;
            m_bleFlow.subscribeConnection(hardwareName);
        }

        public void unsubscribeConnection()
        {
            if (m_bleFlow != null)
            {
                m_bleFlow.unsubscribeConnection();
                m_bleFlow.evReportProgress -= BleFlow_evReportProgress;
                m_bleFlow = null;
            }
        }

        public void setComponentPinState(bool bPinState)
        {
            m_bIsPinned = bPinState;
        }

        private void BleFlow_evReportProgress(object sender, BleDevice device)
        {
            if (!device.MacAdress.Equals(m_strMacAddress, System.StringComparison.OrdinalIgnoreCase))
                return;

            Dispatcher.Invoke(() =>
            {
                lstFrames.Items.Insert(0, device.jalnotor_base_object_json);
                if (lstFrames.Items.Count > MAX_FRAMES)
                    lstFrames.Items.RemoveAt(lstFrames.Items.Count - 1);
            });
        }

        private void WTitle_evUnpin(object sender)
        {
            unsubscribeConnection();
            evUnpinApplication?.Invoke(this, string.Empty, Controller.Factory.ReadWriteFactory.STR_KEY_FRAME_CUSTOM_DEVICES, null);
        }
    }
}
