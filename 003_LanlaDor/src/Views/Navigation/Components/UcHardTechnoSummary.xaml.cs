/*
 * Shows one round button per communication technology. When one is picked, it lists the devices or
 * channels found for that technology as flat buttons, and clicking one reports a mapping item to
 * the parent. Clicking a technology button or calling startDetection stores the choice in
 * userTechnoChoice and runs workerHardwareDetection. Its DoWork gathers channels from
 * DeviceController and MicroserviceConnector into an array plus a count, and RunWorkerCompleted
 * then rebuilds stackAvailableDevices from that pair. NFC skips the worker and lists the allowed
 * readers at once. The choice stored before detection decides, at device click, which map item
 * type is built and raised through evHardwareSelect.
 */
using JalnotorCommunicationLibrary.Microservices.Communication;
using JalnotorCommunicationLibrary.Nfc.NfcReader;
using BraviRen.Components.Basics;
using BraviRen.Tools;
using LanlaDor.Configuration;
using LanlaDor.Controller;
using LanlaDor.Controller.Communication;
using LanlaDor.Controller.Communication.http;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model;
using LanlaDor.Model.Communication;
using LanlaDor.Model.Communication.OldCoreClassLib;
using LanlaDor.Properties;
using SyvoMex.Interfaces;
using SyvoMex.Log;
using SyvoMex.Model.Themes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace LanlaDor.Views.Navigation.Components;

/// <summary>
/// Logique d'interaction pour UcHardTechnoSummary.xaml
/// </summary>
public partial class UcHardTechnoSummary : UserControl, IUserControlBase, IUserTheme
{
    #region Private properties

    /// <summary>
    /// Runs one detection at a time. Every path that starts it checks IsBusy first, because
    /// BackgroundWorker.RunWorkerAsync throws InvalidOperationException while a run is still in
    /// progress.
    /// </summary>
    private readonly BackgroundWorker workerHardwareDetection = new();
    /// <summary>
    /// Last theme applied by updateUserTheme. Device buttons created later in addDeviceButton take
    /// it, so they match the technology buttons.
    /// </summary>
    private UITheme m_currentTheme = new();
    /// <summary>
    /// Description texts written into each detected channel. They only reach the log line written
    /// on completion, not the buttons, which show the port field instead.
    /// </summary>
    private const string KEY_SERV_COMM_BLE = "Service communication bluetooth";
    private const string KEY_SERV_CONF_WLE = "Service configuration wirepas";
    private const string KEY_SERV_CONF_LORA = "Service communication lora";
    private const string KEY_SERV_CONF_MQTT = "Service communication MQTT";
    private const string KEY_SERV_COMM_HTTP = "Service communication http request";
    private const string KEY_MICROSERV_COMM_BLE = "Microservice communication bluetooth";
    private const string KEY_MICROSERV_COMM_WIREPAS = "Microservice communication wirepas";
    /// <summary>
    /// The button dedicated to radio protocol
    /// </summary>
    private CircleButton ?btnRadio;

    /// <summary>
    /// The button dedicated to nfc protocol
    /// </summary>
    private CircleButton ?btnNfc;

    /// <summary>
    /// The button dedicated to bluetooth protocol
    /// </summary>
    private CircleButton ?btnBluetooth;

    /// <summary>
    /// The button dedicated to quuppa server
    /// </summary>
    private CircleButton ?btnQuuppa;

    /// <summary>
    /// The button dedicated to wirepas protocol
    /// </summary>
    private CircleButton ?btnWirepas;

    /// <summary>
    /// The button dedicated to lora server
    /// </summary>
    private CircleButton ?btnLora;

    /// <summary>
    /// The button dedicated to mqtt server
    /// </summary>
    private CircleButton ?btnMqtt;

    /// <summary>
    /// The button dedicated to an http request
    /// </summary>
    private CircleButton ?btnUrl;

    /// <summary>
    /// User controller choice
    /// </summary>
    private EnuAvailableTechno userTechnoChoice;
    #endregion

    #region EventHandler
    /// <summary>
    /// Hardware descriptor selection
    /// </summary>
    public event HardwareSelectedEventHandler ?evHardwareSelect;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public UcHardTechnoSummary()
    {
        // Must run first, because the later steps use stackButtonsTechnos and HoverMask, which
        // InitializeComponent sets up from the markup.
        this.InitializeComponent();

        // Buttons are built before localizing so the tooltip calls have targets. The
        // null-conditional calls in localizeComponents would otherwise skip them without error.
        initializeInternalComponents();
        localizeComponents();
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Initialize internal variables
    /// </summary>
    public void initializeInternalComponents()
    {
        // Starts empty, so no technology button shows until addTechno or manageTechno adds it.
        stackButtonsTechnos.Children.Clear();

        // Each technology gets its own button with a pictogram and a margin of 3 on every side.
        // Quuppa and Url share the same Website pictogram.
        this.btnRadio = new CircleButton();
        this.btnRadio.setPictogram(SyvoMex.Icons.SegeoPictogram.InternetSharing);
        this.btnRadio.Margin = new Thickness(3);

        this.btnNfc = new CircleButton();
        this.btnNfc.setPictogram(SyvoMex.Icons.SegeoPictogram.VolumeBars);
        this.btnNfc.Margin = new Thickness(3);

        this.btnBluetooth = new CircleButton();
        this.btnBluetooth.setPictogram(SyvoMex.Icons.SegeoPictogram.Bluetooth);
        this.btnBluetooth.Margin = new Thickness(3);

        this.btnQuuppa = new CircleButton();
        this.btnQuuppa.setPictogram(SyvoMex.Icons.SegeoPictogram.Website);
        this.btnQuuppa.Margin = new Thickness(3);

        this.btnWirepas = new CircleButton();
        this.btnWirepas.setPictogram(SyvoMex.Icons.SegeoPictogram.IOT);
        this.btnWirepas.Margin = new Thickness(3);

        this.btnLora = new CircleButton();
        this.btnLora.setPictogram(SyvoMex.Icons.SegeoPictogram.NetworkTower);
        this.btnLora.Margin = new Thickness(3);

        this.btnMqtt = new CircleButton();
        this.btnMqtt.setPictogram(SyvoMex.Icons.SegeoPictogram.Flow);
        this.btnMqtt.Margin = new Thickness(3);

        this.btnUrl = new CircleButton();
        this.btnUrl.setPictogram(SyvoMex.Icons.SegeoPictogram.Website);
        this.btnUrl.Margin = new Thickness(3);

        // Each button starts detection for its own technology. The handlers below show which
        // EnumCommAvailable value each one passes to the worker.
        this.btnRadio.evCircleButtonClick += BtnRadio_evCircleButtonClick;
        this.btnBluetooth.evCircleButtonClick += BtnBluetooth_evCircleButtonClick;
        this.btnNfc.evCircleButtonClick += BtnNfc_evCircleButtonClick;
        this.btnQuuppa.evCircleButtonClick += BtnQuuppa_evCircleButtonClick;
        this.btnWirepas.evCircleButtonClick += BtnWirepas_evCircleButtonClick;
        this.btnLora.evCircleButtonClick += BtnLora_evCircleButtonClick;
        this.btnMqtt.evCircleButtonClick += BtnMqtt_evCircleButtonClick;
        this.btnUrl.evCircleButtonClick += BtnUrl_evCircleButtonClick;

        // DoWork gathers channels off the UI thread and RunWorkerCompleted builds the device
        // buttons. The result tuple is the only data passed between them.
        this.workerHardwareDetection.DoWork += WorkerHardwareDetection_DoWork;
        this.workerHardwareDetection.RunWorkerCompleted += WorkerHardwareDetection_RunWorkerCompleted;

        // Applies the configured theme last, after all buttons exist. This also seeds
        // m_currentTheme for device buttons created later.
        updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);

    }

    /// <summary>
    /// Activate the internal components (languages...)
    /// </summary>
    public void localizeComponents()
    {
        // Tooltip titles and explanations are read from the resource strings, so they follow the
        // culture those resources resolve to.
        btnRadio?.setTooltipTitle(LanlaDor.Properties.Resources.UcHardTechnoSummary_btnRadio);

        btnNfc?.setTooltipTitle(LanlaDor.Properties.Resources.UcHardTechnoSummary_btnNfc);

        btnBluetooth?.setTooltipTitle(LanlaDor.Properties.Resources.UcHardTechnoSummary_btnBluetooth);

        btnQuuppa?.setTooltipTitle(LanlaDor.Properties.Resources.UcHardTechnoSummary_btnQuuppa);

        btnWirepas?.setTooltipTitle(LanlaDor.Properties.Resources.UcHardTechnoSummary_btnWirepas);

        btnLora?.setTooltipTitle(LanlaDor.Properties.Resources.UcHardTechnoSummary_btnLora);

        btnMqtt?.setTooltipTitle(LanlaDor.Properties.Resources.UcHardTechnoSummary_btnMqtt);

        btnRadio?.setTooltipExplanation(LanlaDor.Properties.Resources.UcHardTechnoSummary_btnRadio_explanation);

        btnNfc?.setTooltipExplanation(LanlaDor.Properties.Resources.UcHardTechnoSummary_btnNfc_explanation);

        btnBluetooth?.setTooltipExplanation(LanlaDor.Properties.Resources.UcHardTechnoSummary_btnBluetooth_explanation);

        btnQuuppa?.setTooltipExplanation(LanlaDor.Properties.Resources.UcHardTechnoSummary_btnQuuppa_explanation);

        btnWirepas?.setTooltipExplanation(LanlaDor.Properties.Resources.UcHardTechnoSummary_btnWirepas_explanation);

        btnLora?.setTooltipExplanation(LanlaDor.Properties.Resources.UcHardTechnoSummary_btnLora_explanation);

        btnMqtt?.setTooltipExplanation(LanlaDor.Properties.Resources.UcHardTechnoSummary_btnMqtt_explanation);
    }

    /// <summary>
    /// Update user theme
    /// </summary>
    /// <param name="theme">User theme</param>
    public void updateUserTheme(UserTheme theme)
    {
        // Only the main part of the user theme is used by this control.
        updateUserTheme(theme.main);
    }

    /// <summary>
    /// Update user theme
    /// </summary>
    /// <param name="uitheme">UI theme</param>
    public void updateUserTheme(UITheme uitheme)
    {
        btnRadio?.updateUserTheme(uitheme);
        btnNfc?.updateUserTheme(uitheme);
        btnBluetooth?.updateUserTheme(uitheme);
        btnQuuppa?.updateUserTheme(uitheme);
        btnWirepas?.updateUserTheme(uitheme);
        btnLora?.updateUserTheme(uitheme);
        this.btnMqtt?.updateUserTheme(uitheme);
        this.btnUrl?.updateUserTheme(uitheme);
        // The hover mask takes the theme background as its fill and the main text color as its
        // border.
        this.HoverMask.Background = ColorAdapter.getBrush(uitheme.background);
        this.HoverMask.BorderBrush = ColorAdapter.getBrush(uitheme.text_main);

        // Kept so that addDeviceButton can theme buttons created after this call. Device buttons
        // already in stackAvailableDevices are not rethemed here.
        m_currentTheme = new UITheme(uitheme);
    }

    /// <summary>
    /// Add new technology available
    /// </summary>
    /// <param name="e">Technology available</param>
    public void addTechno(EnuAvailableTechno e)
    {       
        // Adds the matching button at the end of the stack. Values with no branch add nothing, and
        // there is no check whether the button is already shown.
        if (e.Equals(EnuAvailableTechno.Radio))
            this.stackButtonsTechnos.Children.Add(this.btnRadio);
        else if (e.Equals(EnuAvailableTechno.Bluetooth))
            this.stackButtonsTechnos.Children.Add(this.btnBluetooth);
        else if (e.Equals(EnuAvailableTechno.Nfc))
            this.stackButtonsTechnos.Children.Add(this.btnNfc);
        else if (e.Equals(EnuAvailableTechno.Quuppa))
            this.stackButtonsTechnos.Children.Add(this.btnQuuppa);
        else if (e.Equals(EnuAvailableTechno.Wirepas))
            this.stackButtonsTechnos.Children.Add(this.btnWirepas);
        else if (e.Equals(EnuAvailableTechno.Lora))
            this.stackButtonsTechnos.Children.Add(this.btnLora);
        else if (e.Equals(EnuAvailableTechno.Mqtt))
            this.stackButtonsTechnos.Children.Add(this.btnMqtt);
        else if (e.Equals(EnuAvailableTechno.Url))
            this.stackButtonsTechnos.Children.Add(this.btnUrl);
    }

    /// <summary>
    /// Manage technology available
    /// </summary>
    /// <param name="eFunction">Function to use</param>
    public void manageTechno(EnuGuiAllowedFunction eFunction)
    {
        // Unknwon, and any value other than Readers or Programmers, leave the current buttons
        // untouched.
        if (!eFunction.Equals(EnuGuiAllowedFunction.Unknwon))
        {
            if (eFunction.Equals(EnuGuiAllowedFunction.Readers))
            {
                // Readers replace the whole stack with five buttons in this order: Bluetooth,
                // MQTT, Wirepas, LoRa, URL.
                this.stackButtonsTechnos.Children.Clear();
                this.stackButtonsTechnos.Children.Add(this.btnBluetooth);
                this.stackButtonsTechnos.Children.Add(this.btnMqtt);
                this.stackButtonsTechnos.Children.Add(this.btnWirepas);
                this.stackButtonsTechnos.Children.Add(this.btnLora);
                this.stackButtonsTechnos.Children.Add(this.btnUrl);
            }

            if (eFunction.Equals(EnuGuiAllowedFunction.Programmers))
            {
                // Programmers see only the NFC button.
                this.stackButtonsTechnos.Children.Clear();
                this.stackButtonsTechnos.Children.Add(this.btnNfc);
            }
        }
    }

    /// <summary>
    /// Clear technology available
    /// </summary>
    public void clearTechno()
    {
        // Removes the technology buttons only; the device list in stackAvailableDevices is left as
        // it is.
        this.stackButtonsTechnos.Children.Clear();
    }

    /// <summary>
    /// Start detection of technology
    /// </summary>
    /// <param name="e">Technology to detect</param>
    public void startDetection(EnuAvailableTechno e)
    {
        // While a detection runs the whole call is ignored, NFC included, even though NFC does not
        // use the worker. Url has no branch here, so passing it changes nothing; its button
        // handler is the path that starts detection for it.
        if (!workerHardwareDetection.IsBusy)
        {
            if (e.Equals(EnuAvailableTechno.Radio))
            {
                userTechnoChoice = EnuAvailableTechno.Radio;

                // Radio is probed as Rs232. DoWork has no Rs232 branch, so the result stays the
                // empty default and the completion handler shows the no-device label.
                workerHardwareDetection.RunWorkerAsync(EnumCommAvailable.Rs232);
            }
            else if (e.Equals(EnuAvailableTechno.Bluetooth))
            {
                userTechnoChoice = EnuAvailableTechno.Bluetooth;

                workerHardwareDetection.RunWorkerAsync(EnumCommAvailable.Bluetooth);
            }
            else if (e.Equals(EnuAvailableTechno.Nfc))
            {
                userTechnoChoice = EnuAvailableTechno.Nfc;

                // NFC readers are listed synchronously without the worker. Here they are appended
                // after whatever stackAvailableDevices already holds, whereas the NFC button
                // handler clears the list first.
                foreach (string str in NFCReaderController.getInstance().getNfcReaderAllowed())
                {
                    addDeviceButton(str);
                }
            }
            else if (e.Equals(EnuAvailableTechno.Quuppa))
            {
                userTechnoChoice = EnuAvailableTechno.Quuppa;

                workerHardwareDetection.RunWorkerAsync(EnumCommAvailable.Quuppa);
            }
            else if (e.Equals(EnuAvailableTechno.Wirepas))
            {
                userTechnoChoice = EnuAvailableTechno.Wirepas;

                workerHardwareDetection.RunWorkerAsync(EnumCommAvailable.Wirepas);
            }
            else if (e.Equals(EnuAvailableTechno.Lora))
            {
                userTechnoChoice = EnuAvailableTechno.Lora;

                workerHardwareDetection.RunWorkerAsync(EnumCommAvailable.LoRa);
            }
            else if (e.Equals(EnuAvailableTechno.Mqtt))
            {
                userTechnoChoice = EnuAvailableTechno.Mqtt;

                workerHardwareDetection.RunWorkerAsync(EnumCommAvailable.Mqtt);
            }
        }
    }

    #endregion

    #region Private Method
    
    /// <summary>
    /// Add device button
    /// </summary>
    /// <param name="strDeviceName">Device element</param>
    private void addDeviceButton(string strDeviceName)
    {
        // Builds one device entry. Its click goes to Btn_evClick, which reads the button key as
        // the object name.
        FlatButton fBtn = new();
        fBtn.Margin = new Thickness(2);
        fBtn.setButtonText(strDeviceName);
        fBtn.evClick += Btn_evClick;
        // Uses the stored theme, because these buttons are created after the last updateUserTheme
        // call.
        fBtn.updateUserTheme(m_currentTheme);

        stackAvailableDevices.Children.Add(fBtn);
    }


    #endregion

    #region Event method
    
    /// <summary>
    /// Worker hardware detection - Run a worker
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void WorkerHardwareDetection_DoWork(object? sender, DoWorkEventArgs e)
    {
        // Runs on the worker thread; the argument is the EnumCommAvailable value passed to
        // RunWorkerAsync.
        StCommAvailableChannels[] arrayChannels;
        EnumCommAvailable eCommInterface = (EnumCommAvailable)e.Argument;
        // Default result is an empty array with count 0. The Rs232 value, which has no branch
        // below, and a null Quuppa list both end with this value.
        Tuple<StCommAvailableChannels[], int> res = new(Array.Empty<StCommAvailableChannels>(), 0);

        if (eCommInterface.Equals(EnumCommAvailable.Bluetooth))
        {
            // Bluetooth device detected as service
            var netCommBleServ = DeviceController.getInstance().getExternalCommunication(DmCommonClassLibrary.Service.EnuServiceOptions.BLUETOOTH_SERVER);
            
            // Bluetooth device detected as microservice
            List<MicroserviceBase> listMicroServ = MicroserviceConnector.getInstance().get();
            // Sized for one service slot plus every microservice, which is an upper bound. nCount
            // counts only the slots filled, and the completion handler reads just the first nCount
            // entries. Example: service present and 3 microservices, of which 2 are Bluetooth,
            // gives length 4 and count 3.
            arrayChannels = new StCommAvailableChannels[1 + listMicroServ.Count];

            int nCount = 0;
            // With no service found, slot 0 goes to the first Bluetooth microservice instead.
            if (netCommBleServ != null)
            {
                arrayChannels[nCount].description = KEY_SERV_COMM_BLE;
                // For the service, the hardware id is its absolute id and the port is the enum
                // name, which becomes the device button text.
                arrayChannels[nCount].hardware_id = netCommBleServ.UiAbsoluteId.ToString();
                arrayChannels[nCount].port = DmCommonClassLibrary.Service.EnuServiceOptions.BLUETOOTH_SERVER.ToString();
                nCount++;
            }

            foreach (var netMicroServ in listMicroServ)
            {
                // Only Bluetooth microservices are kept. The hostname becomes the hardware id and
                // the user name becomes the port shown on the button.
                if (netMicroServ is MsBluetoothBase)
                {
                    arrayChannels[nCount].description = KEY_MICROSERV_COMM_BLE;
                    arrayChannels[nCount].hardware_id = netMicroServ.Hostname;
                    arrayChannels[nCount].port = netMicroServ.Username;
                    nCount++;
                }
            }

            res = new(arrayChannels, nCount);
        }
        else if (eCommInterface.Equals(EnumCommAvailable.Wirepas))
        {
            // All external communications are fetched and filtered by name below, so, as for
            // Bluetooth, the array length is an upper bound on the count.
            List<BaseCommunication> listWirepas = DeviceController.getInstance().getExternalCommunications();
            List<MicroserviceBase> listMicroServ = MicroserviceConnector.getInstance().get();

            arrayChannels = new StCommAvailableChannels[listWirepas.Count + listMicroServ.Count];

            int nCount = 0;
            foreach (var elt in listWirepas)
            {
                string dataUsbCom = elt.StrCommunicationName.ToLower();

                // The match is a case-insensitive substring test on the communication name against
                // the enum name. For example, a name containing "WIREPAS_GATEWAY" in any case is kept.
                if (dataUsbCom.Contains(DmCommonClassLibrary.Service.EnuServiceOptions.WIREPAS_GATEWAY.ToString().ToLower()))
                {
                    // Every Wirepas gateway service gets the same port text, the enum name, so
                    // their device buttons read the same. They differ only by hardware id in the
                    // log line.
                    arrayChannels[nCount].description = KEY_SERV_CONF_WLE;
                    arrayChannels[nCount].hardware_id = elt.UiAbsoluteId.ToString();
                    arrayChannels[nCount].port = DmCommonClassLibrary.Service.EnuServiceOptions.WIREPAS_GATEWAY.ToString();
                    nCount++;
                }
            }

            foreach (var netMicroServ in listMicroServ)
            {
                // Same scheme as the Bluetooth microservices, applied to the Wirepas ones:
                // hostname as hardware id, user name as port.
                if (netMicroServ is MsWirepasBase)
                {
                    arrayChannels[nCount].description = KEY_MICROSERV_COMM_WIREPAS;
                    arrayChannels[nCount].hardware_id = netMicroServ.Hostname;
                    arrayChannels[nCount].port = netMicroServ.Username;
                    nCount++;
                }
            }

            res = new(arrayChannels, nCount);
        }
        else if (eCommInterface.Equals(EnumCommAvailable.LoRa))
        {
            // LoRa gateways are found the same way as Wirepas services, without a microservice
            // part, so the array holds at most one slot per communication.
            List<BaseCommunication> listLora = DeviceController.getInstance().getExternalCommunications();

            arrayChannels = new StCommAvailableChannels[listLora.Count];

            int nCount = 0;
            foreach (var elt in listLora)
            {
                string dataUsbCom = elt.StrCommunicationName.ToLower();

                // Kept when the lowercased name contains the lowercased LORA_GATEWAY enum name.
                if (dataUsbCom.Contains(DmCommonClassLibrary.Service.EnuServiceOptions.LORA_GATEWAY.ToString().ToLower()))
                {
                    arrayChannels[nCount].description = KEY_SERV_CONF_LORA;
                    arrayChannels[nCount].hardware_id = elt.UiAbsoluteId.ToString();
                    arrayChannels[nCount].port = DmCommonClassLibrary.Service.EnuServiceOptions.LORA_GATEWAY.ToString();
                    nCount++;
                }
            }
            res = new(arrayChannels, nCount);
        }
        else if (eCommInterface.Equals(EnumCommAvailable.Mqtt))
        {
            // MQTT hosts use the same lowercase substring filter, against the MQTT_HOST enum name.
            List<BaseCommunication> listMqtt = DeviceController.getInstance().getExternalCommunications();

            arrayChannels = new StCommAvailableChannels[listMqtt.Count];

            int nCount = 0;
            foreach (var elt in listMqtt)
            {
                string dataUsbCom = elt.StrCommunicationName.ToLower();

                if (dataUsbCom.Contains(DmCommonClassLibrary.Service.EnuServiceOptions.MQTT_HOST.ToString().ToLower()))
                {
                    arrayChannels[nCount].description = KEY_SERV_CONF_MQTT;
                    arrayChannels[nCount].hardware_id = elt.UiAbsoluteId.ToString();
                    // Unlike the gateway branches, the port is the communication name itself, so
                    // each MQTT button shows its own name.
                    arrayChannels[nCount].port = elt.StrCommunicationName;
                    nCount++;
                }
            }
            res = new(arrayChannels, nCount);
        }
        else if (eCommInterface.Equals(EnumCommAvailable.Quuppa))
        {
            // Asks only for communications under the HTTP key. This branch serves both the Quuppa
            // and the Url buttons, since both start the worker with EnumCommAvailable.Quuppa.
            List<BaseCommunication>? listHttpRequest = DeviceController.getInstance().getExternalCommunications(HttpCommunication.KEY_COMMUNICATION);

            if (listHttpRequest != null)
            {
                int nCount = 0;
                arrayChannels = new StCommAvailableChannels[listHttpRequest.Count];

                foreach (var item in listHttpRequest)
                {
                    // Items that are not HttpCommunication are skipped and leave their slot
                    // unused. The port shown on the button is the base URL string.
                    if (item is HttpCommunication httpRq)
                    {
                        arrayChannels[nCount].description = KEY_SERV_COMM_HTTP;
                        arrayChannels[nCount].hardware_id = item.UiAbsoluteId.ToString();
                        arrayChannels[nCount].port = httpRq.UrlBase.StrUrl;
                        nCount++;
                    }
                }

                res = new(arrayChannels, nCount);
            }
        }

        // The tuple reaches RunWorkerCompleted through e.Result.
        e.Result = res;
    }

    /// <summary>
    /// Worker hardware detection - Worker completed
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    private void WorkerHardwareDetection_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
    {
        // BackgroundWorker raises this through the synchronization context captured at start,
        // which is the UI thread when started from it, so the panels can be changed here.
        var res = (Tuple<StCommAvailableChannels[], int>)e.Result;
        StCommAvailableChannels arrayChannels;

        // Old device buttons are removed before each result is shown, so the list reflects only
        // the latest detection.
        stackAvailableDevices.Children.Clear();

        if (res.Item2 > 0)
        {
            // Only the first Item2 entries were filled; the rest of the array is the spare
            // capacity sized in DoWork.
            for (int i = 0; i < res.Item2; i++)
            {
                arrayChannels = res.Item1[i];

                // Each found channel is logged at information level with its description, hardware
                // id and port.
                LoggerHandler.getInstance().Logger.add(new LogItem(string.Format("Device detected in wizard : {0}:{1}:{2}", arrayChannels.description, arrayChannels.hardware_id, arrayChannels.port), EnuLogLevel.LEVEL_INFORMATION, EnuLogOrigin.APPLICATION));

                addDeviceButton(arrayChannels.port);
            }
        }
        else
        {
            // A count of zero shows a localized no-device label instead of buttons.
            Label lbl = new();
            lbl.Content = LanlaDor.Properties.Resources.UcHardTechnoSummary_lblNoDeviceDetected;

            stackAvailableDevices.Children.Add(lbl);
        }

    }

    /// <summary>
    /// Button nfc click on event
    /// </summary>
    /// <param name="sender">Sender</param>
    private void BtnNfc_evCircleButtonClick(object sender)
    {
        // NFC needs no worker: the choice is set, the previous device list is cleared, and the
        // allowed reader names are listed at once.
        userTechnoChoice = EnuAvailableTechno.Nfc;

        stackAvailableDevices.Children.Clear();

        foreach (string str in NFCReaderController.getInstance().getNfcReaderAllowed())
        {
            addDeviceButton(str);
        }
    }

    /// <summary>
    /// Button bluetooth click on event
    /// </summary>
    /// <param name="sender">Sender</param>
    private void BtnBluetooth_evCircleButtonClick(object sender)
    {
        // A click during a running detection is dropped rather than queued, and the earlier choice
        // stays in userTechnoChoice.
        if (!workerHardwareDetection.IsBusy)
        {
            userTechnoChoice = EnuAvailableTechno.Bluetooth;
            workerHardwareDetection.RunWorkerAsync(EnumCommAvailable.Bluetooth);
        }
    }

    /// <summary>
    /// Button radio click on event
    /// </summary>
    /// <param name="sender">Sender</param>
    private void BtnRadio_evCircleButtonClick(object sender)
    {
        if (!workerHardwareDetection.IsBusy)
        {
            // Same Rs232 path as startDetection takes for Radio.
            userTechnoChoice = EnuAvailableTechno.Radio;
            workerHardwareDetection.RunWorkerAsync(EnumCommAvailable.Rs232);
        }
    }

    /// <summary>
    /// Button quuppa click on event
    /// </summary>
    /// <param name="sender">Sender</param>
    private void BtnQuuppa_evCircleButtonClick(object sender)
    {
        if (!workerHardwareDetection.IsBusy)
        {
            userTechnoChoice = EnuAvailableTechno.Quuppa;
            // Lists the HTTP communications through the Quuppa branch of DoWork.
            workerHardwareDetection.RunWorkerAsync(EnumCommAvailable.Quuppa);
        }
    }

    /// <summary>
    /// Button wirepas click on event
    /// </summary>
    /// <param name="sender">Sender</param>
    private void BtnWirepas_evCircleButtonClick(object sender)
    {
        if (!workerHardwareDetection.IsBusy)
        {
            userTechnoChoice = EnuAvailableTechno.Wirepas;
            workerHardwareDetection.RunWorkerAsync(EnumCommAvailable.Wirepas);
        }
    }

    /// <summary>
    /// Button lora click on event
    /// </summary>
    /// <param name="sender">Sender</param>
    private void BtnLora_evCircleButtonClick(object sender)
    {
        if (!workerHardwareDetection.IsBusy)
        {
            userTechnoChoice = EnuAvailableTechno.Lora;
            workerHardwareDetection.RunWorkerAsync(EnumCommAvailable.LoRa);
        }
    }

    /// <summary>
    /// Button mqtt click on event
    /// </summary>
    /// <param name="sender">Sender</param>
    private void BtnMqtt_evCircleButtonClick(object sender)
    {
        if (!workerHardwareDetection.IsBusy)
        {
            userTechnoChoice = EnuAvailableTechno.Mqtt;
            workerHardwareDetection.RunWorkerAsync(EnumCommAvailable.Mqtt);
        }
    }

    /// <summary>
    /// Button url click on event
    /// </summary>
    /// <param name="sender">Sender</param>
    private void BtnUrl_evCircleButtonClick(object sender)
    {
        if (!workerHardwareDetection.IsBusy)
        {
            // Url shares the Quuppa detection, which lists HTTP communications, but keeps Url as
            // the choice. Url is not in the application list of Btn_evClick, so a CoreMapItem is
            // built for it.
            userTechnoChoice = EnuAvailableTechno.Url;
            workerHardwareDetection.RunWorkerAsync(EnumCommAvailable.Quuppa);
        }
    }


    private void Btn_evClick(object sender)
    {
        // The key of the clicked device button becomes the object name of the mapping.
        string str = ((FlatButton)sender).getKey();

        // Replaced in both branches below; the Unknown item is only the starting value.
        ObjectMapItem map = new(EnuTypeMapping.Unknown);

        // Bluetooth, Wirepas, LoRa, MQTT and Quuppa map to an ApplicationMapItem. Every other
        // choice, NFC, Radio and Url among them, maps to a CoreMapItem.
        if (userTechnoChoice.Equals(EnuAvailableTechno.Bluetooth) || 
            userTechnoChoice.Equals(EnuAvailableTechno.Wirepas) ||
            userTechnoChoice.Equals(EnuAvailableTechno.Lora) ||
            userTechnoChoice.Equals(EnuAvailableTechno.Mqtt) ||
            userTechnoChoice.Equals(EnuAvailableTechno.Quuppa))
        {
            // The name is set through an ApplicationMapItem cast, so the member of that type
            // receives it.
            map = new ApplicationMapItem();
            map.EAssociatedtechno = userTechnoChoice;
            ((ApplicationMapItem)map).StrObjectName = str;
        }
        else
        {
            map = new CoreMapItem();
            map.EAssociatedtechno = userTechnoChoice;
            map.StrObjectName = str;
        }

        // Listeners get this control and the built item; with no subscriber nothing is raised.
        evHardwareSelect?.Invoke(this, map);
    }

    #endregion
}
