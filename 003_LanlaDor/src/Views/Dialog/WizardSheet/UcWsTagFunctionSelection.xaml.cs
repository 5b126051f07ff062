using System.Collections.Generic;
using System.Windows.Controls;

using DmCommonClassLibrary.Model.Bluetooth;

using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using JalnotorCommunicationLibrary.Microservices.Communication;

using SyvoMex.Model.Themes;
using LanlaDor.Configuration;
using BraviRen.Tools;
using LanlaDor.Controller.Communication.Actionners;
using LanlaDor.Views.Navigation.Components;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller;
using LanlaDor.Model;

namespace LanlaDor.Views.Dialog.WizardSheet
{
    /// <summary>
    /// Logique d'interaction pour UcWsTagFunctionSelection.xaml
    /// </summary>
    public partial class UcWsTagFunctionSelection : UserControl, SyvoMex.Interfaces.IUserControlBase, SyvoMex.Interfaces.IUserTheme, IWizardBase
    {
        #region private attributes

        // Bluetooth communication
        private BluetoothMicroservice bleMs;
        /// <summary>
        /// Keyed by the tag's MAC address as reported in its advertising data, so a tag seen again
        /// adds no second button.
        /// </summary>
        private Dictionary<string, BleDevice> m_dictionnaryTagsDetected = new Dictionary<string, BleDevice>();

        // Bluetooth communication
        private BluetoothAdvertisingFlow bleFlow = new BluetoothAdvertisingFlow();

        #endregion

        #region constructors

        /// <summary>
        ///  Constructor
        /// </summary>
        public UcWsTagFunctionSelection()
        {
            // InitializeComponent must run first: the theme and localization steps below write to
            // the named controls it creates.
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
        }

        #endregion

        #region IUserControlBase

        public event CancellationEventHandler evCancellation;
        public event NextStepAskedEventHandler evNextStep;
        public event PreviousStepAskedEventHandler evPreviousStep;
        public event FinishWizardAskedEventhandler evFinish;

        public void initializeInternalComponents()
        {
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme);
        }

        public void localizeComponents()
        {
            this.lblTitle.Content = LanlaDor.Properties.Resources.UcWsTagFunctionSelection_lblTitle;
            this.lblDescription.Content = LanlaDor.Properties.Resources.UcWsTagFunctionSelection_lblDescription;
            this.btnPreviousStep.setButtonText(LanlaDor.Properties.Resources.UcWsProgrammerSelection_btnPreviousStep);
        }

        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.main);
        }

        public void updateUserTheme(UITheme uitheme)
        {
            this.lblTitle.Foreground = ColorAdapter.getBrush(uitheme.text_main);
            this.lblDescription.Foreground = ColorAdapter.getBrush(uitheme.text_main);

            this.btnPreviousStep.updateUserTheme(uitheme);
        }

        /// <summary>
        /// Start bluetooth communication
        /// </summary>
        private void startBluetoothCommunication(string hardwarename)
        {
            bool started = false;
            // Only a BluetoothMicroservice registered under this hardware name is listened to
            // directly; any other result, null included, falls back to the generic advertising
            // flow below.
            MsCommunication communicationMs = MsCommunicationController.getinstance().get(hardwarename);
            if (communicationMs is BluetoothMicroservice)
            {
                this.bleMs = communicationMs as BluetoothMicroservice;
                started = true;

                // listen tag advertising
                if (this.bleMs.startListeningAsync())
                {
                    // The handler is attached only when listening started, so a failed start
                    // leaves this step with no tag source and no fallback.
                    this.bleMs.evReportProgress += Ble_evReportProgress;
                }
            }

            // if there is no choosen hardware device, create generic one
            if (!started)
            {
                // Replaces the flow created at field initialisation, so the handler is attached to
                // exactly one flow instance.
                this.bleFlow = new BluetoothAdvertisingFlow();
                this.bleFlow.evReportProgress += BleFlow_evReportProgress;
                this.bleFlow.subscribeConnection(hardwarename);
            }
        }

        private void stopBluetoothCommunication()
        {
            // bleMs set means the microservice path was taken; otherwise the generic flow is the
            // one to unsubscribe.
            if (this.bleMs != null)
            {
                this.bleMs.evReportProgress -= Ble_evReportProgress;
            }
            else if (this.bleFlow != null)
            {
                this.bleFlow.unsubscribeConnection();
                this.bleFlow.evReportProgress -= BleFlow_evReportProgress;
                // Cleared so a second stop, from release after a tag click, does nothing more.
                this.bleFlow = null;
            }
        }

        /// <summary>
        /// A mapping whose object is an ObjectMapItem gives a hardware name; null means listen to
        /// every advertising tag. Any other argument starts no communication at all.
        /// </summary>
        public void start(object o)
        {
            // set the context
            if (o is WizardStepByStepMapping // Mandatory to use external hardware device for device context management
                && (o as WizardStepByStepMapping).MappingObject != null
                && (o as WizardStepByStepMapping).MappingObject is ObjectMapItem)
            {
                // start bluetooth communication with the hardware device of the context
                startBluetoothCommunication((((o as WizardStepByStepMapping).MappingObject) as ObjectMapItem).StrObjectName);
            }
            else if (o == null) // no hardware device context is provided, so we use all tags advertising detected
            {
                // start bluetooth communication with a generic BluetoothAdvertising
                startBluetoothCommunication(string.Empty);
            }
        }

        /// <summary>
        /// This step reports its outcome through the external tag registration, not through a
        /// result object.
        /// </summary>
        public object getResult()
        {
            return null;
        }

        /// <summary>
        /// Must be called when the wizard leaves this step, or the Bluetooth handlers keep adding
        /// buttons to a hidden panel.
        /// </summary>
        public void release()
        {
            stopBluetoothCommunication();
        }

        #endregion

        #region Tag callback

        private void Ble_evReportProgress(object sender, List<BleDevice> ldevices)
        {
            // insert button in stacked tags
            foreach (BleDevice device in ldevices)
            {
                // get extra data transmitted by advertising
                JalnotorBaseData jalnotorBaseData = new JalnotorBaseData();
                // Devices whose advertising JSON does not parse are skipped without a button.
                if (jalnotorBaseData.fromJson(device.jalnotor_base_object_json))
                {
                    // add new button only
                    if (jalnotorBaseData != null && jalnotorBaseData.identification?.macaddress != null && !m_dictionnaryTagsDetected.ContainsKey(jalnotorBaseData.identification.macaddress))
                    {
                        // add tag button to Gui
                        UcButtonTagSelection bAs = new UcButtonTagSelection();
                        // The button is added even when the local name is empty; the tag is
                        // recorded below by its address alone, so later reports add no button.
                        bAs.Margin = new System.Windows.Thickness(10, 2, 10, 2);
                        // set macaddress
                        bAs.setMacAdress(jalnotorBaseData.identification.macaddress);
                        // set name
                        bAs.setTagName(device.LocalName);
                        // set hardware name source
                        if (sender is BluetoothAdvertisingFlow)
                        {
                            // The generic flow has no microservice name, so the fixed label
                            // "bluetooth" marks the source.
                            bAs.setSource("bluetooth");
                        }
                        else if (sender is BluetoothMicroservice)
                        {
                            bAs.setSource((sender as BluetoothMicroservice).getMicroserviceName());
                        }
                        // set picto
                        bAs.setPictogram(Model.JalnotorTag.AdvertisingToolsGui.getAssociatedPictorgam(device));
                        // event
                        bAs.evClick += Select_evClick;

                        // add tag button to stacked panel
                        this.stackedTags.Children.Add(bAs);

                        // add managed tag to allow event filtering
                        if (!string.IsNullOrEmpty(jalnotorBaseData.identification.macaddress))
                        {
                            // Add would throw on a duplicate key; the ContainsKey check above is
                            // what prevents it.
                            m_dictionnaryTagsDetected.Add(jalnotorBaseData.identification.macaddress, device);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The generic flow reports one device at a time; wrapping it in a list reuses the same
        /// button logic.
        /// </summary>
        private void BleFlow_evReportProgress(object sender, BleDevice device)
        {
            List<BleDevice> ldevices = new List<BleDevice>() { device};
            Ble_evReportProgress(sender, ldevices);
        }

        #endregion

        #region 

        /// <summary>
        /// Builds the tag record from the clicked address; name and serial number are filled only
        /// when the lookup below succeeds.
        /// </summary>
        private TagBase getTagInformations(string bluetoothAdress)
        {
            TagBase toReturn = new TagBase();

            // macaddress
            toReturn.StrTagMacAdress = bluetoothAdress;
            toReturn.ETechnoEmission = JalnotorTagTechno.Ble;

            // associated reader
            if (this.bleMs != null)
            {
                toReturn.StrAssociatedReaderName = this.bleMs.getMicroserviceName();
            }
            else
            {
                // With no microservice, the techno name itself stands as the reader name, matching
                // the generic source.
                toReturn.StrAssociatedReaderName = JalnotorTagTechno.Ble.ToString();
            }

            // set name
            try
            {
                // serial number from mac address
                ulong ulMacAdress = BleDeviceTools.macAdressHexaToLong(bluetoothAdress);
                // tag associated to the device
                if (this.m_dictionnaryTagsDetected.ContainsKey(bluetoothAdress))
                {
                    // The dictionary is looked up by the address string from the advertising
                    // data, the same key the entries are stored under.
                    BleDevice device = this.m_dictionnaryTagsDetected[bluetoothAdress];

                    toReturn.StrTagMacAdress = bluetoothAdress;
                    toReturn.StrTagName = device.LocalName;
                    toReturn.StrTagSerialNumber = ulMacAdress.ToString();
                }
            }
            catch { }

            // Any failure converting the address is swallowed and the record keeps only address,
            // techno and reader.
            return toReturn;
        }

        /// <summary>
        /// Tag has been selected. Manage data and register the tag as an external tag.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="key"></param>
        private void Select_evClick(object sender, string key)
        {
            // stop bluetooth
            stopBluetoothCommunication();

            // Bluetooth is stopped before the sender check, so even an unexpected sender ends
            // listening and finishes the wizard.
            if (sender is UcButtonTagSelection)
            {
                string strMacAdress = (sender as UcButtonTagSelection).StrKey;
                TagBase tagExtra = getTagInformations(strMacAdress);

                // create an external tag and manage it
                ExternTagMapItem externMap = new ExternTagMapItem();
                externMap.EAssociatedtechno = EnuAvailableTechno.Bluetooth;
                // The MAC address is both the object name and the registration key of the external
                // tag.
                externMap.StrObjectName = strMacAdress;
                externMap.OTagInformation = tagExtra;

                DeviceController.getInstance().addExternalTag(strMacAdress, externMap);
            }

            // The wizard finishes whether or not a tag was registered.
            evFinish?.Invoke(this, null);
        }

        #endregion
    }
}
