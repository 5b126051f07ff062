using System.Windows;

using DmCommonClassLibrary.Model.Bluetooth;

using SyvoMex.Icons;
using SyvoMex.Interfaces;

namespace LanlaDor.Views.Hardware.ReadWrite
{
    /// <summary>
    /// Shows the advertisements of the one device associated with a custom frame file: each
    /// frame the reader receives from that MAC address, newest first.
    /// </summary>
    public partial class UcTreeBleFrameCustomDisplay : BleFlowUserControl, IPinnableControl
    {
        /// <summary>
        /// Cap on the shown frames. Past it, the oldest one is dropped.
        /// </summary>
        private const int MAX_FRAMES = 200;

        public event PinApplicationEventHandler evUnpinApplication;

        private readonly Window m_owner;
        private string m_strMacAddress = string.Empty;
        private string m_strCustomFrameFile = string.Empty;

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
            // Nulls become empty so the MAC comparison never receives null.
            m_strMacAddress = macaddress ?? string.Empty;
            m_strCustomFrameFile = customframefile ?? string.Empty;
            wTitle.setTitle(m_strMacAddress);
            wTitle.setSubtitle(m_strCustomFrameFile);
            tbMonitoredDevice.Text = string.Format("{0} - {1}", m_strMacAddress, m_strCustomFrameFile);
            // The frames of the previously monitored device are dropped.
            lstFrames.Items.Clear();
        }

        protected override void BleFlow_evReportProgress(object sender, BleDevice device)
        {
            // The comparison ignores case, so "aa" and "AA" in a MAC match.
            if (!device.MacAdress.Equals(m_strMacAddress, System.StringComparison.OrdinalIgnoreCase))
                return;

            Dispatcher.Invoke(() =>
            {
                // Newest at index 0. With 200 frames shown, each insert removes the last, so the
                // list stays at 200.
                lstFrames.Items.Insert(0, device.jalnotor_base_object_json);
                if (lstFrames.Items.Count > MAX_FRAMES)
                    lstFrames.Items.RemoveAt(lstFrames.Items.Count - 1);
            });
        }

        private void WTitle_evUnpin(object sender)
        {
            unsubscribeConnection();
            // An empty hardware name is passed, since this control is tied to a MAC address rather
            // than a reader.
            evUnpinApplication?.Invoke(this, string.Empty, Controller.Factory.ReadWriteFactory.STR_KEY_FRAME_CUSTOM_DEVICES, null);
        }
    }
}
