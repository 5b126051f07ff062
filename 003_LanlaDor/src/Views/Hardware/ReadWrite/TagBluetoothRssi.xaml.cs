/*
 * Records Bluetooth RSSI readings for tags the user adds, and draws each visible tag's latest
 * reading as a bar, with its max-minus-min spread as the error bar. Readings come from a
 * BluetoothMicroservice found by hardware name, or from a BluetoothAdvertisingFlow when none is
 * found. Both sources end in Ble_evReportProgress, which appends only to tags already added
 * through the add-tag button. The tagsAvailable dictionary is keyed by local name, or by MAC
 * address when the name is empty. clear, the progress handler and the chart redraw each take a
 * shared mutex around it. Saving writes one semicolon-separated CSV per visible tag, and unpinning
 * detaches the data source before raising the unpin event.
 */
using JalnotorCommunicationLibrary.Microservices.Communication;
using BraviRen.Components.Basics;
using BraviRen.Dialog;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller.Communication.Actionners;
using LanlaDor.Model.ReadWrite;
using LanlaDor.Tools;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using ScottPlot;
using SyvoMex.Icons;
using System.IO;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using DmCommonClassLibrary.Model.Bluetooth;

namespace LanlaDor.Views.Hardware.ReadWrite
{
    /// <summary>
    /// Logique d'interaction pour TagBluetoothRssi.xaml
    /// </summary>
    public partial class TagBluetoothRssi : UserControl, IUserControlBase, IUserTheme, IPinnableControl, IConnectable, INotifyPropertyChanged
    {
        /// <summary>
        /// Built in initializeInternalComponents from the hardware name and owner window; its add
        /// event is the only way a tag enters tagsAvailable.
        /// </summary>
        private LanlaDor.Controller.Communication.Actionners.BluetoothAddTag btnAddTag;
        /// <summary>
        /// The reload button is bound to this instance first; subscribeConnection may replace it,
        /// and unsubscribeConnection sets it to null.
        /// </summary>
        private LanlaDor.Controller.Communication.Actionners.BluetoothAdvertisingFlow bleFlow = new();
        private LanlaDor.Controller.Communication.Actionners.BluetoothReloadCircleButton btnReloeadBluetooth = new();

        /// <summary>
        /// Readings for a device whose key is not in here are dropped, so a tag must be added
        /// before it records anything.
        /// </summary>
        private Dictionary<string, TagDataRssi> tagsAvailable = new();

        private CircleButton btnSaveData = new();
        private CircleButton btnClearData = new();

        /// <summary>
        /// Taken by clear, Ble_evReportProgress and updateGraphic; the progress handler releases it
        /// before calling updateGraphic, which acquires it again.
        /// </summary>
        private Mutex mutextlockdata = new();

        private string m_strhardwareName = string.Empty;

        /// <summary>
        /// Set only when the communication controller returns a BluetoothMicroservice; while it is
        /// set, unsubscribeConnection leaves the flow alone.
        /// </summary>
        private BluetoothMicroservice bleMs;

        private ObservableCollection<TagDataRssi> _myBleDatas;
        /// <summary>
        /// Bound through DataContext = this; the setter raises PropertyChanged so that swapping in
        /// a new collection refreshes the view. Items are the same TagDataRssi objects stored in
        /// tagsAvailable.
        /// </summary>
        public ObservableCollection<TagDataRssi> BleData
        {
            get { return _myBleDatas; }
            set
            {
                _myBleDatas = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// m_owner and the hardware name are assigned before initializeInternalComponents because
        /// BluetoothAddTag is built from both.
        /// </summary>
        public TagBluetoothRssi(string hardwareName, Window? parent = null)
        {
            InitializeComponent();
            m_owner = parent;
            m_strhardwareName = hardwareName;
            initializeInternalComponents();
            localizeComponents();
        }

        public void initializeInternalComponents()
        {
            wTitle.evUnpin += WTitle_evUnpin;
            wTitle.setPictogram(SegeoPictogram.MobWifiHotspot);

            // Created before DataContext is set so the binding sees a collection from the start.
            BleData = new ObservableCollection<TagDataRssi>();
            DataContext = this;

            btnSaveData.setPictogram(SegeoPictogram.Save);
            btnSaveData.evCircleButtonClick += BtnSaveData_evCircleButtonClick;
            sectionRecorder.addFeatures(btnSaveData);

            btnClearData.setPictogram(SegeoPictogram.ClearAllInk);
            btnClearData.evCircleButtonClick += BtnClearData_evCircleButtonClick;
            sectionRecorder.addFeatures(btnClearData);

            btnAddTag = new BluetoothAddTag(m_strhardwareName, m_owner);
            btnAddTag.evNotifyAddTag += BtnAddTag_evNotifyAddTag;
            sectionRecorder.addFeatures(btnAddTag.BtnAddTag);

            btnReloeadBluetooth.bind(bleFlow);
            btnReloeadBluetooth.evPrepareReload += BtnReloeadBluetooth_evPrepareReload;
            sectionRecorder.addFeatures(btnReloeadBluetooth.ButtonReload);

            // Must run after btnAddTag exists, since updateUserTheme themes it too.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);
        }

        public void localizeComponents()
        {
            wTitle.setTitle(Properties.Resources.TagBluetoothRssi_Title);

            sectionRecorder.SectionTitle = Properties.Resources.TagBluetoothRssi_RssiMonitoring;

            tbTagListLabel.Text = Properties.Resources.TagBluetoothRecorder_TagListLabel;
            tbDataVisulaizationLabel.Text = Properties.Resources.TagBluetoothRecorder_LabelDataDisplay;

            btnSaveData.setTooltipTitle(Properties.Resources.TagBluetoothRecorder_SaveData);
            btnSaveData.setTooltipExplanation(Properties.Resources.TagBluetoothRecorder_SaveData_Explain);
            btnClearData.setTooltipTitle(Properties.Resources.TagBluetoothRecorder_ClearData);
            btnClearData.setTooltipExplanation(Properties.Resources.TagBluetoothRecorder_ClearData_Explain);
        }

        /// <summary>
        /// After this, no readings are kept until tags are added again, and tag numbering restarts
        /// at 1 because BleData is empty.
        /// </summary>
        private void clear()
        {
            //Empty bdds rssi chart
            mutextlockdata.WaitOne();
            tagsAvailable.Clear();
            BleData.Clear();
            scottPlotBarGraph.plt.Clear();
            scottPlotBarGraph.Render(false, false, false);
            mutextlockdata.ReleaseMutex();
        }

        /// <summary>
        /// Recorded data is dropped before a reload, and the user is then told about it.
        /// </summary>
        private void BtnReloeadBluetooth_evPrepareReload(object sender)
        {
            clear();

            using (NotificationPopup message = new NotificationPopup(EnuPopupNotificationLevel.Information))
            {
                message.setMessage(Properties.Resources.BtnBleReload_NotifyUser);
                message.notifyUser();
            }

        }

        private void BtnClearData_evCircleButtonClick(object sender)
        {
            clear();
        }

        /// <summary>
        /// Nothing happens when the folder dialog is cancelled; otherwise the result of saveData
        /// picks the success or error popup.
        /// </summary>
        private void BtnSaveData_evCircleButtonClick(object sender)
        {
            System.Windows.Forms.FolderBrowserDialog folderDlg = new System.Windows.Forms.FolderBrowserDialog();
            System.Windows.Forms.DialogResult result = folderDlg.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                if (saveData(folderDlg.SelectedPath))
                {
                    using (NotificationPopup message = new NotificationPopup(EnuPopupNotificationLevel.Information))
                    {
                        message.setMessage(Properties.Resources.TagBluetoothRecorder_SaveDataSuccess);
                        message.notifyUser();
                    }
                }
                else
                {
                    using (NotificationPopup message = new NotificationPopup(EnuPopupNotificationLevel.Error))
                    {
                        message.setMessage(Properties.Resources.TagBluetoothRecorder_SaveDataFail);
                        message.notifyUser();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true even when no file was written. Any exception is logged and gives false, and
        /// files written earlier in the loop stay on disk.
        /// </summary>
        private bool saveData(string folderPath)
        {
            try
            {
                foreach (var rssiTag in tagsAvailable)
                {
                    // Hidden tags and tags whose two lists differ in length are skipped, so row i
                    // always pairs rssiDatas[i] with timeDatas[i].
                    if (rssiTag.Value.bVisible && rssiTag.Value.rssiDatas.Count == rssiTag.Value.timeDatas.Count)
                    {
                        
                        string strFileName = rssiTag.Key + ".csv";

                        // A key such as AA:BB:CC gives the file name AA_BB_CC.csv.
                        if (strFileName.Contains(":"))
                        {
                            strFileName = strFileName.Replace(":","_");
                        }

                        // Every other character invalid in a file name also becomes an underscore,
                        // so the key cannot escape the chosen folder.
                        foreach (char invalidChar in Path.GetInvalidFileNameChars())
                        {
                            strFileName = strFileName.Replace(invalidChar, '_');
                        }
                        strFileName = strFileName.Replace('/', '_').Replace('\\', '_');

                        // The date prefix from DateTools makes repeated saves of the same tag
                        // produce distinct names.
                        string fullpath = $"{folderPath}/{DateTools.getFormattedDatePrefix()}{strFileName}";

                        string strValues = string.Empty;
                        for (int i = 0; i < rssiTag.Value.rssiDatas.Count; ++i)
                        {
                            // Each row is "rssi;time;" ended by CRLF; the time uses DateTime's
                            // default string form.
                            strValues += $"{rssiTag.Value.rssiDatas[i]};{rssiTag.Value.timeDatas[i]};\r\n";
                        }
                        File.WriteAllText(fullpath, strValues);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                return false;
            }
        }

        #region Interface management functions
        private string m_strHardwareName = string.Empty;

        private Window m_owner;

        /// <summary>
        /// Forwards only the component part of the user theme to the UITheme overload.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);

            wTitle.updateUserTheme(uitheme);

            sectionRecorder.updateUserTheme(uitheme);

            btnReloeadBluetooth.updateUserTheme(uitheme);
            tbTagListLabel.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            tbDataVisulaizationLabel.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            btnSaveData.updateUserTheme(uitheme);
            btnClearData.updateUserTheme(uitheme);

            btnAddTag.updateUserTheme(uitheme);

        }

        /// <summary>
        /// Raised from WTitle_evUnpin with STR_KEY_TAG_RSSI as the key.
        /// </summary>
        public event PinApplicationEventHandler? evUnpinApplication;

        private bool m_bIsPinned;
        public bool isComponentPinned()
        {
            return m_bIsPinned;
        }

        public void setComponentPinState(bool bPinState)
        {
            m_bIsPinned = bPinState;
        }
        #endregion

        /// <summary>
        /// Adapts the flow's single-device event to the list handler the microservice uses.
        /// </summary>
        private void BleFlow_evReportProgress(object sender, BleDevice device)
        {
            List<BleDevice> devices = new List<BleDevice>() { device };
            Ble_evReportProgress(sender, devices);
        }

        private void Ble_evReportProgress(object sender, List<BleDevice> ldevices)
        {
            //lock data
            mutextlockdata.WaitOne();

            foreach (var device in ldevices)
            {
                string strName = device.LocalName;

                // Uses the same name-or-MAC rule as BtnAddTag_evNotifyAddTag, so both sides
                // compute the same key.
                if(strName.Equals(string.Empty))
                {
                    strName = device.MacAdress;
                }

                if (tagsAvailable.ContainsKey(strName))
                {
                    JalnotorBaseData e = new();
                    // The timestamp is parsed exactly with BleDevice.FORMAT_TIMESTAMP in the
                    // invariant culture, so it must match that format.
                    e.fromJson(device.jalnotor_base_object_json);

                    tagsAvailable[strName].rssiDatas.Add(e.rssi);
                    tagsAvailable[strName].timeDatas.Add(DateTime.ParseExact(e.timestamp, BleDevice.FORMAT_TIMESTAMP, System.Globalization.CultureInfo.InvariantCulture));
                    // Running bounds: readings -70, -60 and -65 leave max -60 and min -70, which
                    // draws an error bar of 10.
                    tagsAvailable[strName].rssimax = Math.Max(tagsAvailable[strName].rssimax, e.rssi);
                    tagsAvailable[strName].rssimin = Math.Min(tagsAvailable[strName].rssimin, e.rssi);
                }
            }

            //unlock data
            mutextlockdata.ReleaseMutex();

            // Called after the release because updateGraphic takes the mutex itself.
            updateGraphic();
        }

        /// <summary>
        /// Tries the microservice first. If startListeningAsync returns false, the handler is not
        /// attached, and because bYep is already true, no flow fallback is created either.
        /// </summary>
        public void subscribeConnection(string hardwareName)
        {
            bool bYep = false;

            //lorsqu une connection ble est crée
            var res = MsCommunicationController.getinstance().get(hardwareName);

            if (res is BluetoothMicroservice)
            {
                bleMs = res as BluetoothMicroservice;
                bYep = true;
                if (bleMs.startListeningAsync())
                {
                    bleMs.evReportProgress += Ble_evReportProgress;
                }
                
            }

            if(!bYep)
            {
                // A fresh flow is created and the reload button is rebound to it before
                // subscribing, so reload acts on the live flow.
                bleFlow = new();
                btnReloeadBluetooth.bind(bleFlow);
                bleFlow.evReportProgress += BleFlow_evReportProgress;
                bleFlow.subscribeConnection(hardwareName);
            }

        }

        /// <summary>
        /// With a microservice, only the handler is detached and the method returns. Otherwise the
        /// flow is unsubscribed, its handler removed and the field nulled, so a second call does
        /// nothing.
        /// </summary>
        public void unsubscribeConnection()
        {
            if (bleMs != null)
            {
                bleMs.evReportProgress -= Ble_evReportProgress;
                return;
            }

            if (bleFlow != null)
            {
                bleFlow.unsubscribeConnection();
                bleFlow.evReportProgress -= BleFlow_evReportProgress;
                bleFlow = null;
            }
        }

        /// <summary>
        /// Duplicate keys are ignored. The device's current reading seeds both lists and serves as
        /// the starting min and max.
        /// </summary>
        private void BtnAddTag_evNotifyAddTag(object sender, BleDevice device)
        {
            if (!tagsAvailable.ContainsKey(device.LocalName.Equals(string.Empty) ? device.MacAdress : device.LocalName))
            {
                TagDataRssi tagInfos = new();
                tagInfos.bVisible = true;

                tagInfos.name = device.LocalName;

                if(tagInfos.name.Equals(string.Empty))
                {
                    tagInfos.name = device.MacAdress;
                }

                JalnotorBaseData decodeBase = new();
                decodeBase.fromJson(device.jalnotor_base_object_json);

                tagInfos.rssiDatas = new();
                tagInfos.rssiDatas.Add(decodeBase.rssi);

                tagInfos.timeDatas = new();
                tagInfos.timeDatas.Add(DateTime.ParseExact(decodeBase.timestamp, BleDevice.FORMAT_TIMESTAMP, System.Globalization.CultureInfo.InvariantCulture));

                tagInfos.rssimax = decodeBase.rssi;
                tagInfos.rssimin = decodeBase.rssi;
                // This number becomes the bar's x tick label; the third tag added gets 3.
                tagInfos.count = BleData.Count + 1;

                tagsAvailable.Add(tagInfos.name, tagInfos);
                BleData.Add(tagInfos);
            }
        }

        /// <summary>
        /// Rebuilds the whole chart from the visible tags, in the dictionary's enumeration order.
        /// </summary>
        private void updateGraphic()
        {
            mutextlockdata.WaitOne();

            
            List<double> values = new List<double>();
            List<double> errorBarValues = new List<double>();
            List<string> ticks = new List<string>();

            scottPlotBarGraph.plt.Clear();

            foreach (var tag in tagsAvailable)
            {

                if (tag.Value.bVisible)
                {
                    // Shows the newest reading; rssiDatas always has at least the reading stored
                    // when the tag was added.
                    values.Add(tag.Value.rssiDatas.Last());
                    errorBarValues.Add(tag.Value.rssimax - tag.Value.rssimin);

                    ticks.Add(tag.Value.count.ToString());
                }
            }

            // Bars sit at x = 0, 1, 2 and so on; the XTicks call below relabels them with each
            // tag's count.
            var ys = ScottPlot.DataGen.Consecutive(values.Count, 1, 0);
            var barValues = values.ToArray();
            var barErrors = errorBarValues.ToArray();

            // With no visible tags, the plot is cleared but not rendered again.
            if (ys.Length != 0 && barValues.Length != 0)
            {
                scottPlotBarGraph.plt.PlotBar(ys, barValues, barErrors, null, 0.8);

                scottPlotBarGraph.plt.Grid(lineStyle: ScottPlot.LineStyle.Dot);
                // The y axis is fixed at -100 to 30 dBm whatever the data.
                scottPlotBarGraph.plt.Axis(y1: -100, y2: 30);
                scottPlotBarGraph.plt.Legend();

                scottPlotBarGraph.plt.YLabel("RSSI (dBm)");
                scottPlotBarGraph.plt.XLabel("Tags");

                scottPlotBarGraph.plt.XTicks(ys, ticks.ToArray());

                scottPlotBarGraph.Render(false, false, false);
            }

            mutextlockdata.ReleaseMutex();
        }

        /// <summary>
        /// The data source is detached before the host is asked to unpin the control.
        /// </summary>
        private void WTitle_evUnpin(object sender)
        {
            unsubscribeConnection();
            evUnpinApplication?.Invoke(this, "", TagBluetoothRssi.STR_KEY_TAG_RSSI, null);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Key that identifies this control in the unpin event.
        /// </summary>
        public static string STR_KEY_TAG_RSSI = "DisplayTagRssi";
    }

}
