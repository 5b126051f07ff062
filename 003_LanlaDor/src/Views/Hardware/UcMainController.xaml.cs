/*
 * Builds label-to-value dictionaries from map items, BLE devices and service tasks, and defines
 * the abstract WPF base control that shows a title, feature buttons and information labels.
 * InformationExtractor's static methods test the runtime type of the object they get and add
 * entries keyed by localized resource strings. Types they don't recognise give an empty
 * dictionary. UcMainController's constructor builds the XAML, applies the configured theme,
 * localizes the shared labels, then calls the subclass hooks for its own components and text.
 * Theme changes go to the fixed elements, then the feature buttons, then the subclass, and user
 * role changes are forwarded to the subclass's manageUser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BraviRen.Components.Basics;
using LanlaDor.Configuration;
using LanlaDor.Controller.Mapping;
using LanlaDor.Model.Settings;
using LanlaDor.Properties;
using SyvoMex.Icons;
using SyvoMex.Interfaces;
using SyvoMex.Model.Themes;
using SyvoMex.Model.Users;
using JalnotorTagClassLibrary.JalnotorTags;
using DmCommonClassLibrary.Model.Bluetooth;
using JalnotorTagClassLibrary.JalnotorTags.Interoperability;
using BraviRen.Tools;
using DmCommonClassLibrary.Service;
using LanlaDor.Views.Hardware;

namespace LanlaDor.Views.Hardware
{
    /// <summary>
    /// Stateless helper: every method is static and builds a new dictionary on each call, so
    /// callers own the result and can change it freely.
    /// </summary>
    public class InformationExtractor
    {
        /// <summary>
        /// Null, or an object of no handled type, gives an empty dictionary. The checks are
        /// separate ifs rather than else-ifs, so an object matching several types would collect
        /// entries from each branch into the same dictionary.
        /// </summary>
        public static Dictionary<string, string> getInformationFromObject(object o)
        {  
            Dictionary<string, string> dResults = new Dictionary<string, string>();
            if (o != null)
            {
                if (o is ApplicationMapItem)
                {
                    if ((o as ApplicationMapItem).ODestSoftwareObject != null)
                    {
                        if ((o as ApplicationMapItem).ODestSoftwareObject is ApplicationSettingItem)
                        {
                            string strIpAdress = ((o as ApplicationMapItem).ODestSoftwareObject as ApplicationSettingItem).StrApplicationIpAdress;
                            string strPort = ((o as ApplicationMapItem).ODestSoftwareObject as ApplicationSettingItem).IApplicationPort.ToString();
                            dResults.Add(Resources.UcMainController_IpAdress, strIpAdress);
                            dResults.Add(Resources.UcMainController_EnrollmentPort, strPort);
                        }

                        // Reading a ServiceInformation also records its version through
                        // Versions.updateDmServiceVersion, so each call has this side effect as
                        // well as filling the dictionary.
                        if ((o as ApplicationMapItem).ODestSoftwareObject is ServiceInformation)
                        {
                            string strIpAdress = ((o as ApplicationMapItem).ODestSoftwareObject as ServiceInformation).StrCommunicationIpAdress;
                            string strPort = ((o as ApplicationMapItem).ODestSoftwareObject as ServiceInformation).IServiceAllowedCommunicationPort.ToString();
                            string strVersion = ((o as ApplicationMapItem).ODestSoftwareObject as ServiceInformation).StrServiceVersion;
                            Versions.updateDmServiceVersion(strVersion);
                            dResults.Add(Resources.UcMainController_IpAdress, strIpAdress);
                            dResults.Add(Resources.UcMainController_EnrollmentPort, strPort);
                            dResults.Add(Resources.UcMainController_Version, strVersion);
                        }
                    }
                }

                // The techno entry is added whenever the object is an ExternTagMapItem, even when
                // OTagInformation is null. strDisplayText is read but never added.
                if (o is ExternTagMapItem)
                {
                    string strTagTechno = (o as ExternTagMapItem).EAssociatedtechno.ToString();
                    string strDisplayText = (o as ExternTagMapItem).StrObjectName;
                    dResults.Add(Resources.UcMainController_TagTecho, strTagTechno);

                    if ((o as ExternTagMapItem).OTagInformation != null)
                    {
                        if ((o as ExternTagMapItem).OTagInformation is TagBase)
                        {
                            string strTagName = ((o as ExternTagMapItem).OTagInformation as TagBase).StrTagName;
                            string strTagBleSerialNumber = ((o as ExternTagMapItem).OTagInformation as TagBase).StrTagSerialNumber;
                            string strTagBleMacAdress = ((o as ExternTagMapItem).OTagInformation as TagBase).StrTagMacAdress;
                            string strReaderName = ((o as ExternTagMapItem).OTagInformation as TagBase).StrAssociatedReaderName;

                            // Empty tag fields are left out, so the caller gets only the rows that
                            // carry a value.
                            if (!strTagName.Equals(string.Empty))
                            {
                                dResults.Add(Resources.UcMainController_TagName, strTagName);
                            }
                            if (!strTagBleSerialNumber.Equals(string.Empty))
                            {
                                dResults.Add(Resources.UcMainController_TagBSerialNumber, strTagBleSerialNumber);
                            }
                            if (!strTagBleMacAdress.Equals(string.Empty))
                            {
                                dResults.Add(Resources.UcMainController_TagBleMacAdress, strTagBleMacAdress);
                            }
                            if (!strReaderName.Equals(string.Empty))
                            {
                                dResults.Add(Resources.UcMainController_TagBleReaderName, strReaderName);
                            }
                        }
                    }
                }

                if (o is BleDevice)
                {
                    BleDevice dev = o as BleDevice;
                    string strTagBleName = dev.LocalName;
                    string strTagBleMacAdress = dev.MacAdress;
                    // Nothing is added for a BleDevice unless its JSON text is present and
                    // fromJson reports success. A device without valid JSON gives an empty
                    // dictionary, not even its MAC address or name.
                    JalnotorBaseData eData = new JalnotorBaseData();
                    if (!string.IsNullOrEmpty(dev.jalnotor_base_object_json) && eData.fromJson(dev.jalnotor_base_object_json))
                    {
                        string strTagBleRssi = eData.rssi.ToString();
                        string strTagBleLastUpdate = eData.timestamp;

                        if (!strTagBleMacAdress.Equals(string.Empty))
                        {
                            dResults.Add(Resources.UcMainController_TagBleMacAdress, strTagBleMacAdress);
                        }
                        if (! strTagBleRssi.Equals(string.Empty))
                        {
                            dResults.Add(Resources.UcMainController_TagBleRssi, strTagBleRssi);
                        }
                        if (!strTagBleName.Equals(string.Empty))
                        {
                            dResults.Add(Resources.UcMainController_TagName, strTagBleName);
                        }
                        if (!strTagBleLastUpdate.Equals(string.Empty))
                        {
                            dResults.Add(Resources.UcMainController_TagBleLastTimestamp, strTagBleLastUpdate);
                        }

                        if (eData.sensor != null)
                        {
                            // A row with an empty value is added ahead of the sensor rows,
                            // apparently as a heading that groups them in the display.
                            dResults.Add(Resources.UcMainController_TagBleSensorInformation, string.Empty);
                            // "Format" is a literal key, not a resource, so it shows untranslated.
                            dResults.Add("Format", $"{eData.sensor.format}");
                            if (eData.sensor.analoginput != null)
                            {
                                dResults.Add(Resources.UcMainController_TagBleSensorAnalogInput, $"{eData.sensor.analoginput.value} {eData.sensor.analoginput.unit}");
                            }
                            if (eData.sensor.angular != null)
                            {
                                // Each axis is added only if the array is long enough. For
                                // example, an array of length 2 adds the X and Y rows and skips Z,
                                // and an empty array adds none.
                                if (eData.sensor.angular.Length >= 1) { dResults.Add(Resources.UcMainController_TagBleSensorAngularX, $"{eData.sensor.angular[0].value} {eData.sensor.angular[0].unit}"); }
                                if (eData.sensor.angular.Length >= 2) { dResults.Add(Resources.UcMainController_TagBleSensorAngularY, $"{eData.sensor.angular[1].value} {eData.sensor.angular[1].unit}"); }
                                if (eData.sensor.angular.Length >= 3) { dResults.Add(Resources.UcMainController_TagBleSensorAngularZ, $"{eData.sensor.angular[2].value} {eData.sensor.angular[2].unit}"); }
                            }
                            if (eData.sensor.digitalinput != null)
                            {
                                // Counter-style inputs are shown as one text line, e.g. counter 5
                                // and level 1 give "Count = 5 / Level = 1".
                                dResults.Add(Resources.UcMainController_TagBleSensorDigiIn, $"Count = {eData.sensor.digitalinput.counter} / Level = {eData.sensor.digitalinput.level}");
                            }
                            if (eData.sensor.digitaloutput != null)
                            {
                                dResults.Add(Resources.UcMainController_TagBleSensorDigiOut, $"Count = {eData.sensor.digitaloutput.counter} / Level = {eData.sensor.digitaloutput.level}");
                            }
                            if (eData.sensor.temperature != null)
                            {
                                dResults.Add(Resources.UcMainController_TagBleSensorTemperature, $"{eData.sensor.temperature.value} {eData.sensor.temperature.unit}");
                            }
                            if (eData.sensor.humidity != null)
                            {
                                dResults.Add(Resources.UcMainController_TagBleSensorHumidity, $"{eData.sensor.humidity.value} {eData.sensor.humidity.unit}");
                            }
                            if (eData.sensor.magnetic != null)
                            {
                                dResults.Add(Resources.UcMainController_TagBleSensorMagnetic, $"Count = {eData.sensor.magnetic.counter} / Level = {eData.sensor.magnetic.level}");
                            }
                            if (eData.sensor.movement != null)
                            {
                                dResults.Add(Resources.UcMainController_TagBleSensorMovement, $"Count = {eData.sensor.movement.counter} / Level = {eData.sensor.movement.level}");
                            }
                            if (eData.sensor.pir != null)
                            {
                                dResults.Add(Resources.UcMainController_TagBleSensorPir, $"Count = {eData.sensor.pir.counter} / Level = {eData.sensor.pir.level}");
                            }
                        }
                        if (eData.identification != null)
                        {
                            // Another heading row with an empty value, followed by one row per
                            // identifier that is not null. The keys name the beacon format each
                            // value belongs to.
                            dResults.Add(Resources.UcMainController_TagBleIdInformation, string.Empty);
                            if(eData.identification.uuid != null) { dResults.Add("UUID (iBeacon)", eData.identification.uuid); }
                            if (eData.identification.major != null) { dResults.Add("Major (iBeacon)", eData.identification.major); }
                            if (eData.identification.minor != null) { dResults.Add("Minor (iBeacon)", eData.identification.minor); }
                            if (eData.identification.nid != null) { dResults.Add("NID (Eddystone)", eData.identification.nid); }
                            if (eData.identification.bid != null) { dResults.Add("BID (Eddystone)", eData.identification.bid); }
                            if (eData.identification.manufacturerId != null) { dResults.Add("ID (Mnufacturer ID)", eData.identification.manufacturerId); }
                        }
                    }
                }
            }

            return dResults;
        }

        /// <summary>
        /// Shared by both paths of the two-argument overload. Only a ServiceTaskInformation
        /// produces entries. The hardware name row is added only when it is not empty.
        /// </summary>
        private static Dictionary<string, string> getInfos(object searchObject)
        {
            Dictionary<string, string> dResults = new Dictionary<string, string>();

            if (searchObject is ServiceTaskInformation)
            {
                ServiceTaskInformation cTask = searchObject as ServiceTaskInformation;
                string strIpAdress = cTask.StrTaskIpAdress;
                string strPort = cTask.ITaskCommunicationPort.ToString();
                string strAppState = cTask.ETaskStatus.ToString();
                string strHardwareName = cTask.StrAssociatedHardware;

                dResults.Add(Resources.UcMainController_IpAdress, strIpAdress);
                dResults.Add(Resources.UcMainController_EnrollmentPort, strPort);
                dResults.Add(Resources.UcMainController_AppState, strAppState);

                if (!strHardwareName.Equals(string.Empty))
                {
                    dResults.Add(Resources.UcMainController_HardwareName, strHardwareName);
                }
            }

            return dResults;
        }

        /// <summary>
        /// Case-insensitive lookup of a running option. targetKey is turned into text and compared
        /// with the name of each task's ETaskOption, both lower-cased, so a key "abc" matches an
        /// option named "ABC".
        /// </summary>
        public static Dictionary<string, string> getInformationFromObject(object searchObject, object targetKey)
        {
            Dictionary<string, string> dResults = new Dictionary<string, string>();

            if(searchObject is ApplicationMapItem)
            {
                if((searchObject as ApplicationMapItem).ODestSoftwareObject != null)
                { 
                    if((searchObject as ApplicationMapItem).ODestSoftwareObject is ServiceInformation)
                    {
                        // The loop does not stop at a match. dResults is replaced on every match,
                        // so if several tasks share the option, the last one wins, and if none
                        // match the result stays empty.
                        foreach(ServiceTaskInformation cTask in ((searchObject as ApplicationMapItem).ODestSoftwareObject as ServiceInformation).LRunningOptions)
                        {
                            if (cTask.ETaskOption.ToString().ToLower().Equals(targetKey.ToString().ToLower()))
                            {
                                dResults = getInfos(cTask);
                            }
                        }
                    }
                }
            }
            else if(searchObject is ServiceTaskInformation)
            {
                dResults = getInfos(searchObject);
            }

            return dResults;
        }

        /// <summary>
        /// True only for an ApplicationMapItem whose BIsOnline is true. Null and every other type
        /// give false.
        /// </summary>
        public static bool getInformationState(object o)
        {
            if (o != null)
            {
                if (o is ApplicationMapItem)
                {
                    if ((o as ApplicationMapItem).BIsOnline == true)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Logique d'interaction pour UcMainController.xaml
    /// </summary>
    public abstract partial class UcMainController : UserControl, IUserControlBase, IUserTheme, IUserManagement
    {

        #region "Variables"

        /// <summary>
        /// These events are raised only through the protected OnRise methods below, which
        /// subclasses call to report to whoever hosts the control.
        /// </summary>
        public event NotifyEventHandler evNotify;
        public event NotifyDeleteObjectEventHandler evDeleteObject;
        public event NotifyFeaturesEventHandler evNotifyFeatureAvailable;
        public event PinApplicationEventHandler evPinApplication;
        public event PinApplicationEventHandler evUnpinApplication;

        /// <summary>
        /// Holds the name returned by getControllerName. setTitle and setDisplayTitle both write
        /// it, so it reflects whichever was called last.
        /// </summary>
        protected string m_strControllerName = string.Empty;
        public Dictionary<Type, UserControl> AssociatedComponents { get { return m_associatedComponents; } }
        /// <summary>
        /// Maps a component type to the control created for it. isComponentDisplayed treats a key
        /// holding null as not displayed.
        /// </summary>
        protected Dictionary<Type, UserControl> m_associatedComponents = new Dictionary<Type, UserControl>();

        /// <summary>
        /// The debug section and the four counter labels are created in code rather than in the
        /// XAML. localizeComponents and updateUserTheme set them up, each counter starting at "0".
        /// </summary>
        protected DisplaySection sectionDebug = new DisplaySection();
        protected LabelizedLabel llNumberCommunication = new LabelizedLabel();
        protected LabelizedLabel llNumberMqttCommunication = new LabelizedLabel();
        protected LabelizedLabel llNumberWirepasCommunication = new LabelizedLabel();
        protected LabelizedLabel llNumberLoraCommunication = new LabelizedLabel();

        /// <summary>
        /// Last theme applied. Labels created later in addAdditionnalIndormations are styled with
        /// it so they match the controls themed earlier.
        /// </summary>
        private UITheme m_uiCurrentTheme = new UserTheme().component;

        #endregion

        #region "Constructors"
        
        /// <summary>
        /// InitializeComponent must run first, because the later steps use the named XAML elements
        /// it creates. Since initializeInternalComponents calls updateUserTheme, the subclass's
        /// updateSpecificUserTheme runs before its initializeSpecificComponents. All the abstract
        /// hooks run inside the base constructor, before the body of the subclass constructor.
        /// </summary>
        public UcMainController()
        {
            InitializeComponent();
            initializeInternalComponents();
            localizeComponents();
            initializeSpecificComponents();
            localizeSpecificComponent();
        }
   
        #endregion

        #region "External functions"

        /// <summary>
        /// Clearing first keeps at most one display control in the grid: each call replaces the
        /// previous one.
        /// </summary>
        public void addDisplayControl(UserControl control)
        {
            gridMainController.Children.Clear();
            gridMainController.Children.Add(control);
        }

        public void addFeature(CircleButton btnFeature)
        {
            stackFeaturesButton.Children.Add(btnFeature);
        }

        public void clearFeatures()
        {
            stackFeaturesButton.Children.Clear();
        }

        /// <summary>
        /// Removing a button that was never added does nothing, as with any
        /// UIElementCollection.Remove.
        /// </summary>
        public void clearFeature(CircleButton btnFeature)
        {
            stackFeaturesButton.Children.Remove(btnFeature);
        }

        /// <summary>
        /// Updates the value of an existing label or adds a new one. The match uses Contains on the
        /// displayed label, so the first label whose text includes the given one is updated. For
        /// example, passing "Port" updates an existing "Enrollment Port" row instead of adding a
        /// new "Port" row.
        /// </summary>
        public void addAdditionnalIndormations(string _strDisplayLabel, string _strInformationValue)
        {
            bool bFound = false;

            foreach(UserControl cLabelizedLabel in stackAdditionnalInformations.Children)
            {
                if(cLabelizedLabel is LabelizedLabel)
                {
                    if((cLabelizedLabel as LabelizedLabel).getDisplayLabel().Contains(_strDisplayLabel))
                    {
                        (cLabelizedLabel as LabelizedLabel).setValue(_strInformationValue);
                        bFound = true;
                        break;
                    }
                }
            }

            // No label matched, so a new one is created and styled with the last theme applied
            // before it is added.
            if(bFound == false)
            {
                LabelizedLabel llTmp = new LabelizedLabel();
                llTmp.updateUserTheme(m_uiCurrentTheme);
                llTmp.setDisplayLabel(_strDisplayLabel);
                llTmp.setValue(_strInformationValue);
                stackAdditionnalInformations.Children.Add(llTmp);
            }
        }

        public void clearAdditionnalInformations()
        {
            stackAdditionnalInformations.Children.Clear();
        }

        /// <summary>
        /// Here the title also serves as the controller name. setDisplayTitle below keeps the two
        /// separate and shows the controller name as a subtitle.
        /// </summary>
        public void setTitle(string _strTitle)
        {
            wTitle.setTitle(_strTitle);
            lblDeviceName.setValue(_strTitle);
            m_strControllerName = _strTitle;
        }

        public void setDisplayTitle(string _strTitle, string _controllerName)
        {
            wTitle.setTitle(_strTitle);
            wTitle.setSubtitle(_controllerName);
            lblDeviceName.setValue(_strTitle);
            m_strControllerName = _controllerName;
        }

        public void setPictogram(SegeoPictogram _picto)
        {
            wTitle.setPictogram(_picto);
        }

        public string getControllerName() { return m_strControllerName; }

        /// <summary>
        /// True only when the type is registered with a control that is not null. Any exception,
        /// such as the ArgumentNullException that ContainsKey throws for a null type, is caught and
        /// reported as false.
        /// </summary>
        protected bool isComponentDisplayed(Type targetType)
        {
            try
            {
                if(m_associatedComponents.ContainsKey(targetType))
                {
                    object oComponent = m_associatedComponents[targetType];
                    if(oComponent != null)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch(Exception ex)
            {
                return false;
            }
        }

        #endregion

        #region "Internal functions"

        /// <summary>
        /// The null-conditional invoke makes each of these raise methods do nothing when no handler
        /// is subscribed.
        /// </summary>
        protected void OnRiseNotifyEvent(object sender, string key, object associatedObject)
        {
            evNotify?.Invoke(sender, key, associatedObject);
        }

        protected void OnRiseNotifyDeleteObject(object sender, string key)
        {
            evDeleteObject?.Invoke(sender, key);
        }

        protected void OnRiseNotifyFeatureAvailable(object sender, string key, object associatedObject)
        {
            evNotifyFeatureAvailable?.Invoke(sender, key, associatedObject);
        }

        protected void OnRisePinApplication(object sender, string applicationName, string optionName, object associatedObject)
        {
            evPinApplication?.Invoke(sender, applicationName, optionName, associatedObject);
        }

        protected void OnRiseUnpinApplication(object sender, string applicationName, string optionName, object associatedObject)
        {
            evUnpinApplication?.Invoke(sender, applicationName, optionName, associatedObject);
        }

        #endregion

        #region "Iinit interface"

        /// <summary>
        /// The unpin button starts hidden. The theme comes from the current user's settings in the
        /// DmConfiguration singleton.
        /// </summary>
        public void initializeInternalComponents()
        {
            wTitle.setUnpinButtonVisible(false);
            updateUserTheme(DmConfiguration.getInstance().CfgUser.UserTheme.component);
        }

        public void localizeComponents()
        {
            sectionFeatures.setSectionName(LanlaDor.Properties.Resources.UcMainController_sectionFeatures);
            sectionMainInformations.setSectionName(LanlaDor.Properties.Resources.UcMainController_sectionMainInformations);
            lblDeviceName.setDisplayLabel(LanlaDor.Properties.Resources.UcMainController_applicationName);

            sectionDebug.setSectionName(LanlaDor.Properties.Resources.UcComponents_DebugSection);

            llNumberCommunication.setDisplayLabel(LanlaDor.Properties.Resources.UcReadWriteController_DebugNumAssociatedComm);
            llNumberCommunication.setValue("0");

            llNumberMqttCommunication.setDisplayLabel(LanlaDor.Properties.Resources.UcReadWriteController_DebugNumAssociatedCommMqtt);
            llNumberMqttCommunication.setValue("0");

            llNumberWirepasCommunication.setDisplayLabel(LanlaDor.Properties.Resources.UcReadWriteController_DebugNumAssociatedCommWirepas);
            llNumberWirepasCommunication.setValue("0");

            llNumberLoraCommunication.setDisplayLabel(LanlaDor.Properties.Resources.UcReadWriteController_DebugNumAssociatedCommLora);
            llNumberLoraCommunication.setValue("0");
        }

        #endregion

        #region "Iusertheme interface"

        /// <summary>
        /// Convenience overload that applies only the component part of a full user theme.
        /// </summary>
        public void updateUserTheme(UserTheme theme)
        {
            updateUserTheme(theme.component);
        }

        /// <summary>
        /// Fixed elements are themed first, then the theme is recorded for labels created later.
        /// Next come the feature buttons that implement IUserTheme, while other children are
        /// skipped. The subclass hook runs last. Labels already in stackAdditionnalInformations are
        /// not restyled here.
        /// </summary>
        public void updateUserTheme(UITheme uitheme)
        {
            gridBackground.Background = ColorAdapter.getBrush(uitheme.background);
            wTitle.updateUserTheme(uitheme);
            sectionFeatures.updateUserTheme(uitheme);
            sectionMainInformations.updateUserTheme(uitheme);
            lblDeviceName.updateUserTheme(uitheme);
            sectionDebug.updateUserTheme(uitheme);
            llNumberCommunication.updateUserTheme(uitheme);
            llNumberMqttCommunication.updateUserTheme(uitheme);
            llNumberWirepasCommunication.updateUserTheme(uitheme);
            llNumberLoraCommunication.updateUserTheme(uitheme);

            m_uiCurrentTheme = new UITheme(uitheme);

            foreach(UIElement element in stackFeaturesButton.Children)
            {
                if(element is IUserTheme)
                {
                    (element as IUserTheme).updateUserTheme(uitheme);
                }
            }

            updateSpecificUserTheme(uitheme);
        }

        /// <summary>
        /// Subclass hooks called from the base constructor and from updateUserTheme. They run
        /// before the subclass constructor body, so they can't rely on state that body sets.
        /// </summary>
        protected abstract void localizeSpecificComponent();

        protected abstract void updateSpecificUserTheme(UITheme theme);

        protected abstract void initializeSpecificComponents();

        #endregion

        #region "Iusermanagement interface"

        /// <summary>
        /// Both user entry points end in manageUser. updateUser passes only the user's role.
        /// </summary>
        public void updateUI(EnuUserType user)
        {
            manageUser(user);
        }

        public void updateUser(UserBase user)
        {
            updateUI(user.ERole);
        }

        /// <summary>
        /// Subclasses fill and clear their own display from the object they receive.
        /// manageDebugSection is given whether the debug section should be shown.
        /// </summary>
        public abstract void updateComponent(object o);

        public abstract void clearComponents();

        protected abstract void manageDebugSection(bool bRequestDisplay);

        protected abstract void manageUser(EnuUserType user);

        #endregion
    }
}
