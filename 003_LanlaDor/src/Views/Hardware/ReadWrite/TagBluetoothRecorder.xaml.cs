using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

using DmCommonClassLibrary.Model.Bluetooth;

using Microsoft.Win32;

using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;

namespace LanlaDor.Views.Hardware.ReadWrite
{
    /// <summary>
    /// Records the advertisements the reader receives (time, name, MAC address, data) and saves
    /// them to a CSV file the user chooses.
    /// </summary>
    public partial class TagBluetoothRecorder : BleFlowUserControl, IPinnableControl
    {
        public static readonly string STR_KEY_TAG_RECORDER = "DisplayTagRecorder";

        public event PinApplicationEventHandler evUnpinApplication;

        private readonly Window m_owner;
        private readonly string m_strHardwareName;
        /// <summary>
        /// Filled by the progress handler and read or cleared by the button handlers. Every access
        /// goes through m_oLock.
        /// </summary>
        private readonly List<string> m_lRecords = new List<string>();
        private readonly object m_oLock = new object();

        public TagBluetoothRecorder(string hardwareName, Window parent = null)
        {
            InitializeComponent();
            m_owner = parent;
            m_strHardwareName = hardwareName;

            wTitle.setTitle(Properties.Resources.TagBluetoothRecorder_Title);
            wTitle.setSubtitle(hardwareName);
            wTitle.setPictogram(SegeoPictogram.Save);
            wTitle.evUnpin += WTitle_evUnpin;

            btnSaveData.setPictogram(SegeoPictogram.Save);
            btnSaveData.setTooltipTitle(Properties.Resources.TagBluetoothRecorder_SaveData);
            btnSaveData.setTooltipExplanation(Properties.Resources.TagBluetoothRecorder_SaveData_Explain);
            btnSaveData.evCircleButtonClick += BtnSaveData_evCircleButtonClick;

            btnClearData.setPictogram(SegeoPictogram.Delete);
            btnClearData.setTooltipTitle(Properties.Resources.TagBluetoothRecorder_ClearData);
            btnClearData.setTooltipExplanation(Properties.Resources.TagBluetoothRecorder_ClearData_Explain);
            btnClearData.evCircleButtonClick += BtnClearData_evCircleButtonClick;
        }

        protected override void BleFlow_evReportProgress(object sender, BleDevice device)
        {
            // One CSV line per advertisement, separated by semicolons, in the order of the header
            // written on save.
            string strRecord = string.Format("{0};{1};{2};{3}", DateTime.Now.ToString(BleDevice.FORMAT_TIMESTAMP), device.LocalName, device.MacAdress, device.jalnotor_base_object_json);
            lock (m_oLock)
            {
                m_lRecords.Add(strRecord);
            }
            // Invoke blocks the reporting thread until the list box has the line.
            Dispatcher.Invoke(() => lstRecords.Items.Add(strRecord));
        }

        private void BtnSaveData_evCircleButtonClick(object sender)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "CSV Files | *.csv";
            // A cancelled or closed dialog writes nothing.
            if (dialog.ShowDialog(m_owner) != true)
                return;

            try
            {
                List<string> lLines = new List<string> { "time;name;macaddress;data" };
                // The records are copied under the lock and written outside it, so new
                // advertisements are not held up by file I/O.
                lock (m_oLock)
                {
                    lLines.AddRange(m_lRecords);
                }
                File.WriteAllLines(dialog.FileName, lLines);
                MessageBox.Show(Properties.Resources.TagBluetoothRecorder_SaveDataSuccess);
            }
            catch (Exception e)
            {
                // A failed write is logged and reported. The recorded lines are kept.
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                MessageBox.Show(Properties.Resources.TagBluetoothRecorder_SaveDataFail);
            }
        }

        private void BtnClearData_evCircleButtonClick(object sender)
        {
            lock (m_oLock)
            {
                m_lRecords.Clear();
            }
            // The display is cleared together with the stored records, so a later save matches
            // what was shown.
            lstRecords.Items.Clear();
        }

        private void WTitle_evUnpin(object sender)
        {
            // Unsubscribing comes before the unpin event so no advertisement reaches a released
            // control.
            unsubscribeConnection();
            evUnpinApplication?.Invoke(this, m_strHardwareName, STR_KEY_TAG_RECORDER, null);
        }
    }
}
