namespace LanlaDor.Properties {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder.
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    public partial class Resources {

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Populate timing.
        /// </summary>
        public static string UcReadWriteController_btnTagsPopulateTiming {
            get {
                return ResourceManager.GetString("UcReadWriteController_btnTagsPopulateTiming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Get OFF and ON timing..
        /// </summary>
        public static string UcReadWriteController_btnTagsPopulateTiming_Explanation {
            get {
                return ResourceManager.GetString("UcReadWriteController_btnTagsPopulateTiming_Explanation", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tag recorder.
        /// </summary>
        public static string UcReadWriteController_btnTagsRecorder {
            get {
                return ResourceManager.GetString("UcReadWriteController_btnTagsRecorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Switchs to the Tag Record application, which allows more advanced management of tag configurations..
        /// </summary>
        public static string UcReadWriteController_btnTagsRecorder_Explanation {
            get {
                return ResourceManager.GetString("UcReadWriteController_btnTagsRecorder_Explanation", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Start RSSI monitor.
        /// </summary>
        public static string UcReadWriteController_btnTagsRssiMonitor {
            get {
                return ResourceManager.GetString("UcReadWriteController_btnTagsRssiMonitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 
        ///Starts an RSSI monitor on all available communications. The curves are in the next tab.\n\n
        ///An OFF tag remains visible for 5 min..
        /// </summary>
        public static string UcReadWriteController_btnTagsRssiMonitor_Explanation {
            get {
                return ResourceManager.GetString("UcReadWriteController_btnTagsRssiMonitor_Explanation", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Available communications: {0}.
        /// </summary>
        public static string UcReadWriteController_DebugNumAssociatedComm {
            get {
                return ResourceManager.GetString("UcReadWriteController_DebugNumAssociatedComm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Available LORA communications: {0}.
        /// </summary>
        public static string UcReadWriteController_DebugNumAssociatedCommLora {
            get {
                return ResourceManager.GetString("UcReadWriteController_DebugNumAssociatedCommLora", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Available MQTT communications: {0}.
        /// </summary>
        public static string UcReadWriteController_DebugNumAssociatedCommMqtt {
            get {
                return ResourceManager.GetString("UcReadWriteController_DebugNumAssociatedCommMqtt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Available WIREPAS communications: {0}.
        /// </summary>
        public static string UcReadWriteController_DebugNumAssociatedCommWirepas {
            get {
                return ResourceManager.GetString("UcReadWriteController_DebugNumAssociatedCommWirepas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MQTT server not defined. Configure it in App. settings of Settings..
        /// </summary>
        public static string UcReadWriteController_NoBrokerConfiguration {
            get {
                return ResourceManager.GetString("UcReadWriteController_NoBrokerConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configure a broker (in &quot;App. settings&quot; Settings).
        /// </summary>
        public static string UcReadWriteController_NoBrokerConfiguration_Report {
            get {
                return ResourceManager.GetString("UcReadWriteController_NoBrokerConfiguration_Report", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please select an available GUI Adapter..
        /// </summary>
        public static string UcReadWriteController_UnavailableReader {
            get {
                return ResourceManager.GetString("UcReadWriteController_UnavailableReader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chip informations.
        /// </summary>
        public static string UcReadWriteMain_btnFeatureChipInfos {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnFeatureChipInfos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Access informations about the actor&apos;s chip..
        /// </summary>
        public static string UcReadWriteMain_btnFeatureChipInfos_explanation {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnFeatureChipInfos_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration.
        /// </summary>
        public static string UcReadWriteMain_btnFeatureConfiguration {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnFeatureConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configure or Update actor, including it&apos;s Ble password.
        ///By application will search the communication associate (LoRa for instance) and
        ///the LORA key associate. If was not available we will ask action to the user..
        /// </summary>
        public static string UcReadWriteMain_btnFeatureConfiguration_explanation {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnFeatureConfiguration_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Custom frame.
        /// </summary>
        public static string UcReadWriteMain_btnFeatureCustomFrame {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnFeatureCustomFrame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Send custom frame to actor.
        /// </summary>
        public static string UcReadWriteMain_btnFeatureCustomFrame_explanation {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnFeatureCustomFrame_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Intelligent mode.
        /// </summary>
        public static string UcReadWriteMain_btnFeatureIntelligentMode {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnFeatureIntelligentMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Access intelligent mode information..
        /// </summary>
        public static string UcReadWriteMain_btnFeatureIntelligentMode_explanation {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnFeatureIntelligentMode_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Raw data.
        /// </summary>
        public static string UcReadWriteMain_btnFeatureRawData {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnFeatureRawData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Access raw data from ble communication..
        /// </summary>
        public static string UcReadWriteMain_btnFeatureRawData_explanation {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnFeatureRawData_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Raw mapping data.
        /// </summary>
        public static string UcReadWriteMain_btnFeatureRawMappingData {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnFeatureRawMappingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Interface zigbee module for mapping ON/OFF tags..
        /// </summary>
        public static string UcReadWriteMain_btnFeatureRawMappingData_explanation {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnFeatureRawMappingData_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Power ON/Off.
        /// </summary>
        public static string UcReadWriteMain_btnPowerONOffTag {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnPowerONOffTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Allow to start actors and stop them. The actors must be compatible..
        /// </summary>
        public static string UcReadWriteMain_btnPowerONOffTag_explanation {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnPowerONOffTag_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Locker data.
        /// </summary>
        public static string UcReadWriteMain_btnTagLockerConfiguration {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnTagLockerConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Access data specifics to locker..
        /// </summary>
        public static string UcReadWriteMain_btnTagLockerConfiguration_explanation {
            get {
                return ResourceManager.GetString("UcReadWriteMain_btnTagLockerConfiguration_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Device name.
        /// </summary>
        public static string UcReadWriteMain_lblDeviceName {
            get {
                return ResourceManager.GetString("UcReadWriteMain_lblDeviceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Accessible features.
        /// </summary>
        public static string UcReadWriteMain_sectionFeatures {
            get {
                return ResourceManager.GetString("UcReadWriteMain_sectionFeatures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Actor informations.
        /// </summary>
        public static string UcReadWriteMain_sectionMainInformations {
            get {
                return ResourceManager.GetString("UcReadWriteMain_sectionMainInformations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Device data filename for state &apos;1&apos;..
        /// </summary>
        public static string UcSaveTagConfig_ltbRecordOneFile {
            get {
                return ResourceManager.GetString("UcSaveTagConfig_ltbRecordOneFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Device data filename for state &apos;0&apos;..
        /// </summary>
        public static string UcSaveTagConfig_ltbRecordZeroFile {
            get {
                return ResourceManager.GetString("UcSaveTagConfig_ltbRecordZeroFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add.
        /// </summary>
        public static string UcSearchForDisplayGrid_btnAdd_explain {
            get {
                return ResourceManager.GetString("UcSearchForDisplayGrid_btnAdd_explain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à adcma.
        /// </summary>
        public static string UcSearchForDisplayGrid_btnAdd_title {
            get {
                return ResourceManager.GetString("UcSearchForDisplayGrid_btnAdd_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select authentication mode of CSCIMPR begin module. If you select password mode, you will be asked to id password each time bigin module will be called..
        /// </summary>
        public static string UcSelectAuthenticationMs_cbbAuthentMs {
            get {
                return ResourceManager.GetString("UcSelectAuthenticationMs_cbbAuthentMs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select authentication mode.
        /// </summary>
        public static string UcSelectAuthenticationMs_tbExplain {
            get {
                return ResourceManager.GetString("UcSelectAuthenticationMs_tbExplain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Clear actions. You can perform several actions by repeating this action..
        /// </summary>
        public static string UcSmcProdActionUser_btnClear_Explanation {
            get {
                return ResourceManager.GetString("UcSmcProdActionUser_btnClear_Explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Clear actions.
        /// </summary>
        public static string UcSmcProdActionUser_btnClear_Title {
            get {
                return ResourceManager.GetString("UcSmcProdActionUser_btnClear_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You can configure several actions on actors to configure..
        /// </summary>
        public static string UcSmcProdActionUser_Explanation {
            get {
                return ResourceManager.GetString("UcSmcProdActionUser_Explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à User Actions.
        /// </summary>
        public static string UcSmcProdActionUser_Title {
            get {
                return ResourceManager.GetString("UcSmcProdActionUser_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ACTIONS TO DO.
        /// </summary>
        public static string UcSmcProdActionUser_UserActionControllers {
            get {
                return ResourceManager.GetString("UcSmcProdActionUser_UserActionControllers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Groups are groups of users who have the right to validate actions after step 0 that other teams cannot do..
        /// </summary>
        public static string UcSmcProdGroupInfo_AvailableGroups {
            get {
                return ResourceManager.GetString("UcSmcProdGroupInfo_AvailableGroups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add.
        /// </summary>
        public static string UcSmcProdGroupInfo_btnAddGroup {
            get {
                return ResourceManager.GetString("UcSmcProdGroupInfo_btnAddGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create a new group for users..
        /// </summary>
        public static string UcSmcProdGroupInfo_btnAddGroup_explain {
            get {
                return ResourceManager.GetString("UcSmcProdGroupInfo_btnAddGroup_explain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete.
        /// </summary>
        public static string UcSmcProdGroupInfo_btnDeleteGroup {
            get {
                return ResourceManager.GetString("UcSmcProdGroupInfo_btnDeleteGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete the current group..
        /// </summary>
        public static string UcSmcProdGroupInfo_btnDeleteGroup_explain {
            get {
                return ResourceManager.GetString("UcSmcProdGroupInfo_btnDeleteGroup_explain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Group.
        /// </summary>
        public static string UcSmcProdGroupInfo_lblGroup {
            get {
                return ResourceManager.GetString("UcSmcProdGroupInfo_lblGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Group information.
        /// </summary>
        public static string UcSmcProdGroupInfo_sectionGroup {
            get {
                return ResourceManager.GetString("UcSmcProdGroupInfo_sectionGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Clear.
        /// </summary>
        public static string UcSmcProdHardwareAssociation_btnClear_explanation {
            get {
                return ResourceManager.GetString("UcSmcProdHardwareAssociation_btnClear_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Clear.
        /// </summary>
        public static string UcSmcProdHardwareAssociation_btnClear_title {
            get {
                return ResourceManager.GetString("UcSmcProdHardwareAssociation_btnClear_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This user requires a GUI adapter to connect to OnBoarding.\n\nListen for the next GUI adapter and associate it with the OnBoarding account to use..
        /// </summary>
        public static string UcSmcProdHardwareAssociation_DisplayMessage {
            get {
                return ResourceManager.GetString("UcSmcProdHardwareAssociation_DisplayMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à TRANSITIONS.
        /// </summary>
        public static string UcSmcProdHardwareAssociation_ImageTransition {
            get {
                return ResourceManager.GetString("UcSmcProdHardwareAssociation_ImageTransition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Requires option &apos;Accept transition tags&apos; in GUI ADpater software..
        /// </summary>
        public static string UcSmcProdHardwareAssociation_MessageTransition {
            get {
                return ResourceManager.GetString("UcSmcProdHardwareAssociation_MessageTransition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à G. A. file.
        /// </summary>
        public static string UcSmcProdHardwareAssociation_picGuiAdapterFile {
            get {
                return ResourceManager.GetString("UcSmcProdHardwareAssociation_picGuiAdapterFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Redo all parameters in each actor.
        /// </summary>
        public static string UcSmcProdHardwareAssociation_RedoTags {
            get {
                return ResourceManager.GetString("UcSmcProdHardwareAssociation_RedoTags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Link access.
        /// </summary>
        public static string UcSmcProdHardwareAssociation_Section_GuiAdapter {
            get {
                return ResourceManager.GetString("UcSmcProdHardwareAssociation_Section_GuiAdapter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Transitions.
        /// </summary>
        public static string UcSmcProdHardwareAssociation_Section_Transition {
            get {
                return ResourceManager.GetString("UcSmcProdHardwareAssociation_Section_Transition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Actors.
        /// </summary>
        public static string UcSmcProdHardwareAssociation_sectionHardware {
            get {
                return ResourceManager.GetString("UcSmcProdHardwareAssociation_sectionHardware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Next steps.
        /// </summary>
        public static string UcSmcProdNextStepsAssociation_lblNextSteps {
            get {
                return ResourceManager.GetString("UcSmcProdNextStepsAssociation_lblNextSteps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Step key.
        /// </summary>
        public static string UcSmcProdNextStepsAssociation_lblStepKey {
            get {
                return ResourceManager.GetString("UcSmcProdNextStepsAssociation_lblStepKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Next step channel.
        /// </summary>
        public static string UcSmcProdNextStepsAssociation_sectionNextSteps {
            get {
                return ResourceManager.GetString("UcSmcProdNextStepsAssociation_sectionNextSteps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Actions.
        /// </summary>
        public static string UcSmcProdNextStepsAssociation_sectionStepKey {
            get {
                return ResourceManager.GetString("UcSmcProdNextStepsAssociation_sectionStepKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Restart Start_Step if unknown actor..
        /// </summary>
        public static string UcSmcProdRepeatCondition_cbbRepeatCondition {
            get {
                return ResourceManager.GetString("UcSmcProdRepeatCondition_cbbRepeatCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Re-do action options.
        /// </summary>
        public static string UcSmcProdRepeatCondition_sectionRepeatCondition {
            get {
                return ResourceManager.GetString("UcSmcProdRepeatCondition_sectionRepeatCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Task numbers to do after 1 or -1 step.
        ///Put 0 or negative values, if repeat task not needed..
        /// </summary>
        public static string UcSmcProdRepeatCondition_tbNumTagsTransformation {
            get {
                return ResourceManager.GetString("UcSmcProdRepeatCondition_tbNumTagsTransformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Re-do max.
        /// </summary>
        public static string UcSmcProdRepeatCondition_tbRepeatValue {
            get {
                return ResourceManager.GetString("UcSmcProdRepeatCondition_tbRepeatValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Command line no 2 (value between 0-255).
        ///Use ToHex transform to convert CHAR or value into Hex values..
        /// </summary>
        public static string UcSmcProdStateBleSendCommand_ltbArg {
            get {
                return ResourceManager.GetString("UcSmcProdStateBleSendCommand_ltbArg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Command line no 1 (value between 0-255).
        ///Use ToHex transform to convert CHAR or value into Hex values.
        /// </summary>
        public static string UcSmcProdStateBleSendCommand_ltbCmd {
            get {
                return ResourceManager.GetString("UcSmcProdStateBleSendCommand_ltbCmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ble password &lt;= 4 value between 0-255).
        ///Use ToHex transform to convert CHAR or value into Hex values..
        /// </summary>
        public static string UcSmcProdStateBleSendCommand_ltbPwd {
            get {
                return ResourceManager.GetString("UcSmcProdStateBleSendCommand_ltbPwd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Command BLE parameters.
        /// </summary>
        public static string UcSmcProdStateBleSendCommand_sectionCommand {
            get {
                return ResourceManager.GetString("UcSmcProdStateBleSendCommand_sectionCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete actual tag configuration.
        ///WARNING default parameters for tag will be set, and actual configuration will be lost..
        /// </summary>
        public static string UcSmcProdStateNfcConfiguration_btnDelete_explain {
            get {
                return ResourceManager.GetString("UcSmcProdStateNfcConfiguration_btnDelete_explain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Restore default parameters.
        /// </summary>
        public static string UcSmcProdStateNfcConfiguration_btnDelete_title {
            get {
                return ResourceManager.GetString("UcSmcProdStateNfcConfiguration_btnDelete_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do you want to restore default configuration?
        ///Default configuration can manage BLE Forecasting/Tab Modes..
        /// </summary>
        public static string UcSmcProdStateNfcConfiguration_Delete_Configuration_Text {
            get {
                return ResourceManager.GetString("UcSmcProdStateNfcConfiguration_Delete_Configuration_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Actor band firmware.
        /// </summary>
        public static string UcSmcProdStateNfcConfiguration_ltbFirmwareTechno {
            get {
                return ResourceManager.GetString("UcSmcProdStateNfcConfiguration_ltbFirmwareTechno", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Actor firmware version.
        /// </summary>
        public static string UcSmcProdStateNfcConfiguration_ltbFirmwareVersion {
            get {
                return ResourceManager.GetString("UcSmcProdStateNfcConfiguration_ltbFirmwareVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à File name for NFC trame ON.
        /// </summary>
        public static string UcSmcProdStateNfcConfiguration_ltbRecordOneFile {
            get {
                return ResourceManager.GetString("UcSmcProdStateNfcConfiguration_ltbRecordOneFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à File name for NFC trame OFF.
        /// </summary>
        public static string UcSmcProdStateNfcConfiguration_ltbRecordZeroFile {
            get {
                return ResourceManager.GetString("UcSmcProdStateNfcConfiguration_ltbRecordZeroFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à File configuration.
        /// </summary>
        public static string UcSmcProdStateNfcConfiguration_sectionFileConfiguration {
            get {
                return ResourceManager.GetString("UcSmcProdStateNfcConfiguration_sectionFileConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à AI Max (Analog input Max threshold).
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbAIMax {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbAIMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à AI Min (Analog input Min threshold).
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbAIMin {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbAIMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MagMov Max Count.
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbMagMovMaxCount {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbMagMovMaxCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Humidity Max (-40°C to +120°C).
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbMaxHumidity {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbMaxHumidity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temperature Max (-100%RH to +100%RH).
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbMaxtemp {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbMaxtemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Humidity Min (-40°C to +120°C).
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbMinHumidity {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbMinHumidity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temperature Min (-100%RH to +100%RH).
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbMintemp {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbMintemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Proxir Max.
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbProxirMax {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbProxirMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Proxir Min.
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbProxirMin {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbProxirMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à X axis Max (-180 to +180 degree).
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbXMax {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbXMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à X axis Min (-180 to +180 degree).
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbXMin {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbXMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Y axis Max (-180 to +180 degree).
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbYMax {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbYMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Y axis Min (-180 to +180 degree).
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbYMin {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbYMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Z axis Max (-180 to +180 degree).
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbZMax {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbZMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Z axis Min (-180 to +180 degree).
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_ltbZMin {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_ltbZMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Analog.
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_sectionAnalog {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_sectionAnalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Angular.
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_sectionAngular {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_sectionAngular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MagMov.
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_sectionMagAndMov {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_sectionMagAndMov", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Proxir.
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_sectionProxir {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_sectionProxir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à RHT.
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_sectionRHT {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_sectionRHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temperature.
        /// </summary>
        public static string UcSmcProdStateRecordBleSensorConfiguration_sectionTemperature {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordBleSensorConfiguration_sectionTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max Alt.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMaxAlt {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMaxAlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max Lat.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMaxLat {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMaxLat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max Long.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMaxLong {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMaxLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max Lux. Maximum of -40qC to +120qC.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMaxLux {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMaxLux", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max RH. Maximum of -40qC to +120qC.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMaxRh {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMaxRh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max T. Maximum of -40qC to +120qC.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMaxT {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMaxT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max Vel.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMaxVel {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMaxVel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min Alt.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMinAlt {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMinAlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min Lat.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMinLat {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMinLat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min Long.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMinLong {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMinLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min Lux. Minimum of -40qC to +120qC.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMinLux {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMinLux", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min Mag.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMinMag {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMinMag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min Mov.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMinMov {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMinMov", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min RH. Minimum of -40qC to +120qC.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMinRh {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMinRh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min T. Minimum of -40qC to +120qC.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMinT {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMinT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min Vel.
        /// </summary>
        public static string UcSmcProdStateRecordLora_ltbMinVel {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_ltbMinVel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à GPS.
        /// </summary>
        public static string UcSmcProdStateRecordLora_sectionGPS {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_sectionGPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Humidity.
        /// </summary>
        public static string UcSmcProdStateRecordLora_sectionHumidity {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_sectionHumidity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lux.
        /// </summary>
        public static string UcSmcProdStateRecordLora_sectionLux {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_sectionLux", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Magnetic.
        /// </summary>
        public static string UcSmcProdStateRecordLora_sectionMag {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_sectionMag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Movement.
        /// </summary>
        public static string UcSmcProdStateRecordLora_sectionMov {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_sectionMov", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temperature.
        /// </summary>
        public static string UcSmcProdStateRecordLora_sectionTemperature {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordLora_sectionTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max analog IN threshold.
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMaxAnalogIn {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMaxAnalogIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max angle X (-180° to +180°).
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMaxAngX {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMaxAngX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max angle Y (-180° to +180°).
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMaxAngY {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMaxAngY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max angle Z (-180° to +180°).
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMaxAngZ {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMaxAngZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max humidity value (-40°C to +120°C).
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMaxRhumidity {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMaxRhumidity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max temperature value (-100% to +100%).
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMaxTemp {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMaxTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min analog IN threshold.
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMinAnalogIn {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMinAnalogIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min angle X (-180° to +180°).
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMinAngX {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMinAngX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min angle Y (-180° to +180°).
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMinAngY {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMinAngY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min angle Z (-180° to +180°).
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMinAngZ {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMinAngZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min Air temperature (-40° to +80°C).
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMinAt {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMinAt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min digital IN threshold (Value between 0-100)..
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMinDi {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMinDi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min digital OUT threshold (Value between 0-100)..
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMinDo {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMinDo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min magnetic threshold (Value between 0-480)..
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMinMag {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMinMag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min movement threshold (Value between 0-42)..
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMinMov {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMinMov", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min PIR detection mode (0=no detect ; 1=baby ; 2=human ; 3=pet).
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMinPir {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMinPir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min humidity value (-40°C to +120°C).
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMinRhumidity {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMinRhumidity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Touch temperature (-100% to +100%).
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMinTemp {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMinTemp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min temperature value (-100% to +100%).
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_ltbMinTouch {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_ltbMinTouch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Analog IN.
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_sectionAnalogIn {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_sectionAnalogIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Angle.
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_sectionAng {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_sectionAng", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Air temperature.
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_sectionAt {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_sectionAt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Air humidity.
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_sectionHumidity {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_sectionHumidity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Magnetic sensitivity.
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_sectionMag {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_sectionMag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Movement sensitivity.
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_sectionMov {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_sectionMov", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Touch.
        /// </summary>
        public static string UcSmcProdStateRecordWleSensor_sectionTemperature {
            get {
                return ResourceManager.GetString("UcSmcProdStateRecordWleSensor_sectionTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Previous steps.
        /// </summary>
        public static string UcSmcProdSynchronisation_lblPreviousSteps {
            get {
                return ResourceManager.GetString("UcSmcProdSynchronisation_lblPreviousSteps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à number.
        /// </summary>
        public static string UcSmcProdSynchronisation_lbtNbTransfo {
            get {
                return ResourceManager.GetString("UcSmcProdSynchronisation_lbtNbTransfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No synchronisation, click to win!.
        /// </summary>
        public static string UcSmcProdSynchronisation_NotSynchronisation {
            get {
                return ResourceManager.GetString("UcSmcProdSynchronisation_NotSynchronisation", resourceCulture);
            }
        }
    }
}
