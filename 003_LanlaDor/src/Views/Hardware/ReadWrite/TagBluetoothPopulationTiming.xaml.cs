/*
 * Records, for each registered Bluetooth tag, the seconds between successive advertisement
 * timestamps and plots them as one population per tag. Tags enter through the add-tag button.
 * subscribeConnection then takes reports either from a Bluetooth microservice or from a fallback
 * advertising flow, and both routes end in Ble_evReportProgress, which appends intervals for known
 * tags and redraws. One mutex guards the tag dictionary and the plot during updates, clearing and
 * drawing. Saving writes one CSV of intervals per visible tag, and unpinning detaches the data
 * source before raising the unpin event.
 */
using DmCommonClassLibrary.Model.Bluetooth;
using JalnotorCommunicationLibrary.Microservices.Communication;
using BraviRen.Components.Basics;
using BraviRen.Dialog;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller.Communication.Actionners;
using LanlaDor.Model.ReadWrite;
using LanlaDor.Tools;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using ScottPlot.Statistics;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Hardware.ReadWrite
{
    /// <summary>
    /// Interaction logic for TagBluetoothPopulationTiming.xaml
    /// </summary>
    public partial class TagBluetoothPopulationTiming : UserControl, IUserControlBase, IUserTheme, IPinnableControl, INotifyPropertyChanged, IConnectable
    {
        /// <summary>
        /// Set only when the hardware name resolves to a BluetoothMicroservice;
        /// unsubscribeConnection checks whether it is null to decide which source to detach.
        /// </summary>
        private BluetoothMicroservice bleMs = null;
        /// <summary>
        /// Key sent with the unpin event to identify this control.
        /// </summary>
        public static string STR_KEY_TAG_POPULATE_TIMING = "DisplayTagPopulateTiming";

        BluetoothAddTag btnAddTag = null;
        /// <summary>
        /// Created here so the reload button can bind during construction; subscribeConnection
        /// replaces it when no microservice is found, and unsubscribeConnection sets it to null.
        /// </summary>
        BluetoothAdvertisingFlow bleFlow = new BluetoothAdvertisingFlow();
        BluetoothReloadCircleButton btnReloeadBluetooth = new BluetoothReloadCircleButton();
        ObservableCollection<TagDataPopulateTiming> _myBleDatas = null;
        /// <summary>
        /// Keyed by the tag's local name, or by its MAC address when the name is empty; holds the
        /// same objects as BleData, so the list and the plot share every update.
        /// </summary>
        Dictionary<string, TagDataPopulateTiming> tagsAvailable = new Dictionary<string, TagDataPopulateTiming>();
        /// <summary>
        /// Guards tagsAvailable and the plot across report handling, clearing and drawing; a Mutex
        /// must be released on the thread that acquired it.
        /// </summary>
        Mutex mutextlockdata = new Mutex();
        /// <summary>
        /// A tag is plotted only with more than 5 intervals, so it needs six reports after
        /// registration.
        /// </summary>
        private const int MIN_DATA_PLOT = 5;
        /// <summary>
        /// Decides only whether updateGraphic adds axis labels, a legend and a grid.
        /// </summary>
        private bool m_bDisplayVignette = true;

        CircleButton btnSaveData = new CircleButton();
        CircleButton btnClearData = new CircleButton();

        public ObservableCollection<TagDataPopulateTiming> BleData
        {
            get { return _myBleDatas; }
            // Raising the notification lets bindings pick up a newly assigned collection.
            set { _myBleDatas = value; NotifyPropertyChanged("BleData"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private string m_strhardwareName = string.Empty;
        private Window m_owner;
        /// <summary>
        /// The hardware name and owner are stored before initializeInternalComponents because the
        /// add-tag button is built from them.
        /// </summary>
        public TagBluetoothPopulationTiming(string hardwareName, Window parent = null)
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
            wTitle.setPictogram(SegeoPictogram.SignalBars5);

            // The collection exists before the DataContext is set, so bindings never see a null
            // list.
            BleData = new ObservableCollection<TagDataPopulateTiming>();
            this.DataContext = this;

            btnSaveData.setPictogram(SegeoPictogram.Save);
            btnSaveData.evCircleButtonClick += BtnSaveData_evCircleButtonClick;
            sectionRecorder.addFeatures(btnSaveData);

            btnClearData.setPictogram(SegeoPictogram.ClearAllInk);
            btnClearData.evCircleButtonClick += BtnClearData_evCircleButtonClick;
            sectionRecorder.addFeatures(btnClearData);

            btnAddTag = new BluetoothAddTag(m_strhardwareName, m_owner);
            btnAddTag.evNotifyAddTag += BtnAddTag_evNotifyAddTag;
            sectionRecorder.addFeatures(btnAddTag.BtnAddTag);

            // Binds the reload button to the initial flow; subscribeConnection rebinds it if it
            // creates a new flow.
            btnReloeadBluetooth.bind(bleFlow);
            btnReloeadBluetooth.evPrepareReload += BtnReloeadBluetooth_evPrepareReload;
            sectionRecorder.addFeatures(btnReloeadBluetooth.ButtonReload);

            // Theming runs last because it reaches btnAddTag, which is created just above.
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);
        }

        private void BtnReloeadBluetooth_evPrepareReload(object sender)
        {
            // The popup only informs the user and is disposed after notifying.
            using (NotificationPopup popup = new NotificationPopup(EnuPopupNotificationLevel.Information))
            {
                popup.setMessage(Properties.Resources.BtnBleReload_NotifyUser);
                popup.notifyUser();
            }
        }

        public void localizeComponents()
        {
            wTitle.setTitle(Properties.Resources.TagBluetoothPopulationTiming_Title);
            sectionRecorder.SectionTitle = Properties.Resources.TagBluetoothPopulationTiming_AdvertisementMonitoring;
            tbTagListLabel.Text = Properties.Resources.TagBluetoothRecorder_TagListLabel;
            tbDataVisulaizationLabel.Text = Properties.Resources.TagBluetoothRecorder_LabelDataDisplay;

            btnSaveData.setTooltipTitle(Properties.Resources.TagBluetoothRecorder_SaveData);
            btnSaveData.setTooltipExplanation(Properties.Resources.TagBluetoothRecorder_SaveData_Explain);
            btnClearData.setTooltipTitle(Properties.Resources.TagBluetoothRecorder_ClearData);
            btnClearData.setTooltipExplanation(Properties.Resources.TagBluetoothRecorder_ClearData_Explain);
        }

        /// <summary>
        /// Registers a device once. Registration happens only when its JSON parses, and the parsed
        /// timestamp becomes both start and last timestamp, so the first interval counts from this
        /// advertisement. ParseExact throws if the timestamp does not match
        /// BleDevice.FORMAT_TIMESTAMP.
        /// </summary>
        private void BtnAddTag_evNotifyAddTag(object sender, BleDevice device)
        {
            if (!tagsAvailable.ContainsKey(device.LocalName.Equals(string.Empty) ? device.MacAdress : device.LocalName))
            {
                var jalnotorTagObject = new JalnotorBaseData();
                if (jalnotorTagObject.fromJson(device.jalnotor_base_object_json))
                {
                    var provider = CultureInfo.InvariantCulture;
                    var front = new TagDataPopulateTiming();
                    front.bVisible = true;
                    front.name = device.LocalName;
                    front.start= DateTime.ParseExact(jalnotorTagObject.timestamp, BleDevice.FORMAT_TIMESTAMP, provider);
                    front.lasttimespamp = DateTime.ParseExact(jalnotorTagObject.timestamp, BleDevice.FORMAT_TIMESTAMP, provider);
                    // The same empty-name fallback as the key check, so the name is also the
                    // dictionary key and Add cannot meet a duplicate.
                    if (front.name.Equals(string.Empty))
                    {
                        front.name = device.MacAdress;
                    }
                    front.yEllapsed = new List<double>();
                    tagsAvailable.Add(front.name, front);
                    BleData.Add(front);
                }
            }
        }

        private void BtnDiplayVignette_evCircleButtonClick(object sender)
        {
            // Flips the flag and redraws straight away so the change shows.
            m_bDisplayVignette = !m_bDisplayVignette;
            updateGraphic();
        }

        /// <summary>
        /// After clearing, reports for former tags are ignored until they are added again; the
        /// empty plot is rendered at once.
        /// </summary>
        private void BtnClearData_evCircleButtonClick(object sender)
        {
            mutextlockdata.WaitOne();
            tagsAvailable.Clear();
            this.BleData.Clear();
            this.scottPlotBarGraph.plt.Clear();
            this.scottPlotBarGraph.Render(false, false);
            mutextlockdata.ReleaseMutex();
        }

        private void BtnSaveData_evCircleButtonClick(object sender)
        {
            // Uses the WinForms folder dialog; cancelling saves nothing and shows no popup.
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            System.Windows.Forms.DialogResult result = dialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                if (saveData(dialog.SelectedPath))
                {
                    using (NotificationPopup popup = new NotificationPopup(EnuPopupNotificationLevel.Information))
                    {
                        popup.setMessage(Properties.Resources.TagBluetoothRecorder_SaveDataSuccess);
                        popup.notifyUser();
                    }
                }
                else
                {
                    using (NotificationPopup popup = new NotificationPopup(EnuPopupNotificationLevel.Error))
                    {
                        popup.setMessage(Properties.Resources.TagBluetoothRecorder_SaveDataFail);
                        popup.notifyUser();
                    }
                }
            }
        }

        /// <summary>
        /// Writes one file per visible tag to folder/datePrefix+name.csv, with ':' replaced by '_'
        /// (a key such as AA:BB becomes AA_BB). Each interval is on its own line followed by ';',
        /// so 1.5 and 2 give "1.5;\r\n2;\r\n", formatted with the current culture. A tag with no
        /// intervals gets an empty file.
        /// </summary>
        private bool saveData(string folderPath)
        {
            try
            {
                foreach (var kv in tagsAvailable)
                {
                    if (kv.Value.bVisible)
                    {
                        string strTagName = kv.Key;
                        if (strTagName.Contains(":"))
                        {
                            strTagName = strTagName.Replace(":", "_");
                        }
                        String strfileName = $"{folderPath}/{DateTools.getFormattedDatePrefix()}{strTagName}.csv";
                        string strContent = string.Empty;
                        foreach (var value in kv.Value.yEllapsed)
                        {
                            strContent += $"{value.ToString()};\r\n";
                        }
                        File.WriteAllText(strfileName, strContent);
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

        #region IPinnableController
        /// <summary>
        /// Event to unpin/close the application.
        /// </summary>
        public event PinApplicationEventHandler evUnpinApplication = null;

        /// <summary>
        /// The pin state is only stored here; nothing in this control acts on it.
        /// </summary>
        private bool m_bIsPinned = false;
        public bool isComponentPinned()
        {
            return m_bIsPinned;
        }

        public void setComponentPinState(bool bPinState)
        {
            m_bIsPinned = bPinState;
        }

        public void updateUserTheme(UserTheme theme)
        {
            // Forwards the component part of the user theme to the UITheme overload.
            updateUserTheme(theme.component);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            this.wTitle.updateUserTheme(uitheme);
            this.sectionRecorder.updateUserTheme(uitheme);
            this.btnReloeadBluetooth.updateUserTheme(uitheme);
            this.tbTagListLabel.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.tbDataVisulaizationLabel.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.btnAddTag.updateUserTheme(uitheme);
            this.btnClearData.updateUserTheme(uitheme);
            this.btnSaveData.updateUserTheme(uitheme);
        }

        #endregion

        /// <summary>
        /// Subscribe display hardware listener change.
        /// </summary>
        /// <param name="hardwareName"></param>
        public void subscribeConnection(string hardwareName)
        {
            // Records only whether a microservice was found, not whether listening started.
            bool bMicroserviceWorking = false;
            MsCommunication ms = MsCommunicationController.getinstance().get(hardwareName);
            if (ms is BluetoothMicroservice)
            {
                bleMs = (BluetoothMicroservice)ms;
                bMicroserviceWorking = true;

                // The handler is attached only if listening starts; if it fails, no updates arrive
                // and the fallback flow is not used either.
                if (bleMs.startListeningAsync())
                {
                    bleMs.evReportProgress += Ble_evReportProgress;
                }
            }

            // Fallback path: a fresh flow is created and the reload button is rebound to it before
            // subscribing.
            if (!bMicroserviceWorking)
            {
                bleFlow = new BluetoothAdvertisingFlow();
                btnReloeadBluetooth.bind(bleFlow);
                bleFlow.evReportProgress += BleFlow_evReportProgress;
                bleFlow.subscribeConnection(hardwareName);
            }
        }

        public void unsubscribeConnection()
        {
            // The microservice takes priority; bleMs is not reset, while the flow is unsubscribed
            // and set to null.
            if (bleMs != null)
            {
                bleMs.evReportProgress -= Ble_evReportProgress;
            }
            else if (bleFlow != null)
            {
                bleFlow.unsubscribeConnection();
                bleFlow.evReportProgress -= BleFlow_evReportProgress;
                bleFlow = null;
            }
        }

        /// <summary>
        /// Runs under the mutex for each reported device. A device is skipped if its JSON fails to
        /// parse or lacks a MAC address. Only registered tags gain data, and each gains the gap
        /// since its last timestamp. Example: last 10:00:00.000 and new 10:00:02.500 append 2.5,
        /// and the last timestamp becomes 10:00:02.500.
        /// </summary>
        private void Ble_evReportProgress(object sender, List<BleDevice> ldevices)
        {
            mutextlockdata.WaitOne();

            foreach (var device in ldevices)
            {
                JalnotorBaseData jalnotorTagObject = new JalnotorBaseData();
                if (jalnotorTagObject.fromJson(device.jalnotor_base_object_json) && jalnotorTagObject != null)
                {
                    if (jalnotorTagObject.identification?.macaddress != null)
                    {
                        string strTagName = device.LocalName;
                        // The same name-or-MAC choice as registration, so reports find the
                        // registered key.
                        if (strTagName.Equals(string.Empty))
                        {
                            strTagName = jalnotorTagObject.identification.macaddress;
                        }

                        if (tagsAvailable.ContainsKey(strTagName))
                        {
                            var provider = CultureInfo.InvariantCulture;
                            DateTime dttimestamp = DateTime.ParseExact(jalnotorTagObject.timestamp, BleDevice.FORMAT_TIMESTAMP, provider);
                            TimeSpan timespanEllapsed = dttimestamp - tagsAvailable[strTagName].lasttimespamp;
                            tagsAvailable[strTagName].yEllapsed.Add(timespanEllapsed.TotalSeconds);
                            tagsAvailable[strTagName].lasttimespamp = dttimestamp;
                        }
                    }
                }
            }

            // Released before updateGraphic, which takes the mutex again itself.
            mutextlockdata.ReleaseMutex();

            updateGraphic();
        }

        /// <summary>
        /// Wraps the single device in a list so both sources share one handler.
        /// </summary>
        private void BleFlow_evReportProgress(object sender, BleDevice device)
        {
            List<BleDevice> devices = new List<BleDevice>() { device };
            Ble_evReportProgress(sender, devices);
        }

        /// <summary>
        /// Rebuilds the plot from scratch on each call. Every qualifying tag becomes a series
        /// holding one population of its intervals, labelled with the tag name.
        /// </summary>
        private void updateGraphic()
        {
            mutextlockdata.WaitOne();

            PopulationMultiSeries dataSeries = null;
            List<PopulationSeries> lseries = new List<PopulationSeries>();
            this.scottPlotBarGraph.plt.Clear();
            foreach (var kv in tagsAvailable)
            {
                if (kv.Value.bVisible && kv.Value.yEllapsed.Count > MIN_DATA_PLOT)
                {
                    lseries.Add(new PopulationSeries(new Population[] { new Population(kv.Value.yEllapsed.ToArray()) }, kv.Value.name));
                }                  
            }
            dataSeries = new PopulationMultiSeries(lseries.ToArray());
            // When no tag qualifies, the plot is cleared but not rendered again.
            if (dataSeries.seriesCount > 0)
            {
                this.scottPlotBarGraph.plt.PlotPopulations(dataSeries);

                if (m_bDisplayVignette)
                {
                    this.scottPlotBarGraph.plt.YLabel("Population (ellapsed s)");
                    this.scottPlotBarGraph.plt.XLabel("Tags");
                    this.scottPlotBarGraph.plt.Legend(true, location: ScottPlot.legendLocation.lowerRight);
                    this.scottPlotBarGraph.plt.Grid(lineStyle: ScottPlot.LineStyle.Dot, enableVertical: false);
                }
                this.scottPlotBarGraph.Render(false, false);
            }
           

            mutextlockdata.ReleaseMutex();
        }

        #region Interface Evenement Controller
        /// <summary>
        /// Detaches the data source first so no reports reach the control after it is unpinned,
        /// then raises the unpin event with this control's key.
        /// </summary>
        private void WTitle_evUnpin(object sender)
        {
            this.unsubscribeConnection();
            evUnpinApplication?.Invoke(this, string.Empty, TagBluetoothPopulationTiming.STR_KEY_TAG_POPULATE_TIMING, null);
        }
        #endregion
    }
}
