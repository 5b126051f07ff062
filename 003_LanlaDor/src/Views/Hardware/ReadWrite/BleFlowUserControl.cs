using System.Windows.Controls;

using DmCommonClassLibrary.Model.Bluetooth;

using LanlaDor.Controller.Communication.Actionners;

namespace LanlaDor.Views.Hardware.ReadWrite
{
    /// <summary>
    /// A control fed by the advertisements the reader receives: subscribeConnection starts a
    /// BluetoothAdvertisingFlow on the hardware, which hands each device to BleFlow_evReportProgress.
    /// </summary>
    public abstract class BleFlowUserControl : UserControl, IConnectable
    {
        private BluetoothAdvertisingFlow m_bleFlow = null;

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
        }

        protected abstract void BleFlow_evReportProgress(object sender, BleDevice device);
    }
}
