namespace LanlaDor.Properties {
    public partial class Resources {
        
        public static string UcAdminUserManagement_lblTitleUsers {
            get {
                return ResourceManager.GetString("UcAdminUserManagement_lblTitleUsers", resourceCulture);
            }
        }
        
        public static string UcAdminUserManagement_Notification_Title {
            get {
                return ResourceManager.GetString("UcAdminUserManagement_Notification_Title", resourceCulture);
            }
        }
        
        public static string UcApplicationInstaller_btnAction_Install {
            get {
                return ResourceManager.GetString("UcApplicationInstaller_btnAction_Install", resourceCulture);
            }
        }
        
        public static string UcApplicationInstaller_btnAction_Remove {
            get {
                return ResourceManager.GetString("UcApplicationInstaller_btnAction_Remove", resourceCulture);
            }
        }
        
        public static string UcApplicationsDisplay_lblTitle {
            get {
                return ResourceManager.GetString("UcApplicationsDisplay_lblTitle", resourceCulture);
            }
        }
        
        public static string UcAskUserPassword_tbQuestionPassword {
            get {
                return ResourceManager.GetString("UcAskUserPassword_tbQuestionPassword", resourceCulture);
            }
        }
        
        public static string UcBleScanDisplayOptions_cbSelectionOptions {
            get {
                return ResourceManager.GetString("UcBleScanDisplayOptions_cbSelectionOptions", resourceCulture);
            }
        }
        
        public static string UcBluetoothServiceController_Title {
            get {
                return ResourceManager.GetString("UcBluetoothServiceController_Title", resourceCulture);
            }
        }
        
        public static string UcBluetoothServiceController_UcCircleButton_Play {
            get {
                return ResourceManager.GetString("UcBluetoothServiceController_UcCircleButton_Play", resourceCulture);
            }
        }
        
        public static string UcBluetoothServiceController_UcCircleButton_Play_Explanation {
            get {
                return ResourceManager.GetString("UcBluetoothServiceController_UcCircleButton_Play_Explanation", resourceCulture);
            }
        }
        
        public static string UcBluetoothServiceController_UcCircleButton_Stop {
            get {
                return ResourceManager.GetString("UcBluetoothServiceController_UcCircleButton_Stop", resourceCulture);
            }
        }
        
        public static string UcBluetoothServiceController_UcCircleButton_Stop_Explanation {
            get {
                return ResourceManager.GetString("UcBluetoothServiceController_UcCircleButton_Stop_Explanation", resourceCulture);
            }
        }
        
        public static string UcCalibrationInputItem_Display_Item {
            get {
                return ResourceManager.GetString("UcCalibrationInputItem_Display_Item", resourceCulture);
            }
        }
        
        public static string UcCalibrationInputItem_tbMeasuredValueHeader {
            get {
                return ResourceManager.GetString("UcCalibrationInputItem_tbMeasuredValueHeader", resourceCulture);
            }
        }
        
        public static string UcCalibrationInputItem_tbTargetValueHeader {
            get {
                return ResourceManager.GetString("UcCalibrationInputItem_tbTargetValueHeader", resourceCulture);
            }
        }
        
        public static string UcColumnListSelection_addAddNew {
            get {
                return ResourceManager.GetString("UcColumnListSelection_addAddNew", resourceCulture);
            }
        }
        
        public static string UcColumnListSelection_addAddNew_explain {
            get {
                return ResourceManager.GetString("UcColumnListSelection_addAddNew_explain", resourceCulture);
            }
        }
        
        public static string UcColumnListSelection_addClear {
            get {
                return ResourceManager.GetString("UcColumnListSelection_addClear", resourceCulture);
            }
        }
        
        public static string UcColumnListSelection_addClear_explain {
            get {
                return ResourceManager.GetString("UcColumnListSelection_addClear_explain", resourceCulture);
            }
        }
        
        public static string UcColumnListSelection_addToAvailable {
            get {
                return ResourceManager.GetString("UcColumnListSelection_addToAvailable", resourceCulture);
            }
        }
        
        public static string UcColumnListSelection_addToAvailable_explain {
            get {
                return ResourceManager.GetString("UcColumnListSelection_addToAvailable_explain", resourceCulture);
            }
        }
        
        public static string UcColumnListSelection_addToCurrent {
            get {
                return ResourceManager.GetString("UcColumnListSelection_addToCurrent", resourceCulture);
            }
        }
        
        public static string UcColumnListSelection_addToCurrent_explain {
            get {
                return ResourceManager.GetString("UcColumnListSelection_addToCurrent_explain", resourceCulture);
            }
        }
        
        public static string UcCommRS_lblDtrControl {
            get {
                return ResourceManager.GetString("UcCommRS_lblDtrControl", resourceCulture);
            }
        }
        
        public static string UcCommRS_lblParity {
            get {
                return ResourceManager.GetString("UcCommRS_lblParity", resourceCulture);
            }
        }
        
        public static string UcCommRS_lblRsCOMPort {
            get {
                return ResourceManager.GetString("UcCommRS_lblRsCOMPort", resourceCulture);
            }
        }
        
        public static string UcCommRS_lblRsSpeed {
            get {
                return ResourceManager.GetString("UcCommRS_lblRsSpeed", resourceCulture);
            }
        }
        
        public static string UcCommRS_lblRtsControl {
            get {
                return ResourceManager.GetString("UcCommRS_lblRtsControl", resourceCulture);
            }
        }
        
        public static string UcCommRS_lblStopBit {
            get {
                return ResourceManager.GetString("UcCommRS_lblStopBit", resourceCulture);
            }
        }
        
        public static string UcComponents_DebugSection {
            get {
                return ResourceManager.GetString("UcComponents_DebugSection", resourceCulture);
            }
        }
        
        public static string UcConfigurablePanel_tbParameters {
            get {
                return ResourceManager.GetString("UcConfigurablePanel_tbParameters", resourceCulture);
            }
        }
        
        public static string UcConfigurablePanel_UcConfigurablePanel {
            get {
                return ResourceManager.GetString("UcConfigurablePanel_UcConfigurablePanel", resourceCulture);
            }
        }
        
        public static string UcConfigureNfc_InvalidType {
            get {
                return ResourceManager.GetString("UcConfigureNfc_InvalidType", resourceCulture);
            }
        }
        
        public static string UcCreateStateMachine_Error_IdAlreadyExist {
            get {
                return ResourceManager.GetString("UcCreateStateMachine_Error_IdAlreadyExist", resourceCulture);
            }
        }
        
        public static string UcCreateStateMachine_Error_No_SpecialCharset {
            get {
                return ResourceManager.GetString("UcCreateStateMachine_Error_No_SpecialCharset", resourceCulture);
            }
        }
        
        public static string UcCreateStateMachine_ltbStateMachineDisplayName {
            get {
                return ResourceManager.GetString("UcCreateStateMachine_ltbStateMachineDisplayName", resourceCulture);
            }
        }
        
        public static string UcCreateStateMachine_ltbStateMachineSystemName {
            get {
                return ResourceManager.GetString("UcCreateStateMachine_ltbStateMachineSystemName", resourceCulture);
            }
        }
        
        public static string UcCreateStateMachine_ltbStateMachineUserComment {
            get {
                return ResourceManager.GetString("UcCreateStateMachine_ltbStateMachineUserComment", resourceCulture);
            }
        }
        
        public static string UcDashboard_btnQuicksettings_explanation {
            get {
                return ResourceManager.GetString("UcDashboard_btnQuicksettings_explanation", resourceCulture);
            }
        }
        
        public static string UcDashboard_btnQuicksettings_title {
            get {
                return ResourceManager.GetString("UcDashboard_btnQuicksettings_title", resourceCulture);
            }
        }
        
        public static string UcDashboard_btnQuickstart_explanation {
            get {
                return ResourceManager.GetString("UcDashboard_btnQuickstart_explanation", resourceCulture);
            }
        }
        
        public static string UcDashboard_btnQuickstart_title {
            get {
                return ResourceManager.GetString("UcDashboard_btnQuickstart_title", resourceCulture);
            }
        }
        
        public static string UcDashboard_lblWelcomeTitle {
            get {
                return ResourceManager.GetString("UcDashboard_lblWelcomeTitle", resourceCulture);
            }
        }
        
        public static string UcEmptyController_lblInformationFav {
            get {
                return ResourceManager.GetString("UcEmptyController_lblInformationFav", resourceCulture);
            }
        }
        
        public static string UcEmptyController_lblInformationMain {
            get {
                return ResourceManager.GetString("UcEmptyController_lblInformationMain", resourceCulture);
            }
        }
        
        public static string UcEmptyController_lblInformationPlay {
            get {
                return ResourceManager.GetString("UcEmptyController_lblInformationPlay", resourceCulture);
            }
        }
        
        public static string UcExpanderStateMachineItem_btnDelete_explanation {
            get {
                return ResourceManager.GetString("UcExpanderStateMachineItem_btnDelete_explanation", resourceCulture);
            }
        }
        
        public static string UcExpanderStateMachineItem_BtnDelete_Question {
            get {
                return ResourceManager.GetString("UcExpanderStateMachineItem_BtnDelete_Question", resourceCulture);
            }
        }
        
        public static string UcExpanderStateMachineItem_BtnDelete_Text {
            get {
                return ResourceManager.GetString("UcExpanderStateMachineItem_BtnDelete_Text", resourceCulture);
            }
        }
        
        public static string UcExpanderStateMachineItem_btnDelete_title {
            get {
                return ResourceManager.GetString("UcExpanderStateMachineItem_btnDelete_title", resourceCulture);
            }
        }
        
        public static string UcExpanderStateMachineItem_btnDownState_explanation {
            get {
                return ResourceManager.GetString("UcExpanderStateMachineItem_btnDownState_explanation", resourceCulture);
            }
        }
        
        public static string UcExpanderStateMachineItem_btnDownState_title {
            get {
                return ResourceManager.GetString("UcExpanderStateMachineItem_btnDownState_title", resourceCulture);
            }
        }
        
        public static string UcExpanderStateMachineItem_btnExpand_explanation {
            get {
                return ResourceManager.GetString("UcExpanderStateMachineItem_btnExpand_explanation", resourceCulture);
            }
        }
        
        public static string UcExpanderStateMachineItem_btnExpand_title {
            get {
                return ResourceManager.GetString("UcExpanderStateMachineItem_btnExpand_title", resourceCulture);
            }
        }
        
        public static string UcExpanderStateMachineItem_btnUpState_explanation {
            get {
                return ResourceManager.GetString("UcExpanderStateMachineItem_btnUpState_explanation", resourceCulture);
            }
        }
        
        public static string UcExpanderStateMachineItem_btnUpState_title {
            get {
                return ResourceManager.GetString("UcExpanderStateMachineItem_btnUpState_title", resourceCulture);
            }
        }
        
        public static string UcExponentInputItem_Display_Item {
            get {
                return ResourceManager.GetString("UcExponentInputItem_Display_Item", resourceCulture);
            }
        }
        
        public static string UcGroupAssociationDisplay_btnAdd_explain {
            get {
                return ResourceManager.GetString("UcGroupAssociationDisplay_btnAdd_explain", resourceCulture);
            }
        }
        
        public static string UcGroupAssociationDisplay_btnAdd_title {
            get {
                return ResourceManager.GetString("UcGroupAssociationDisplay_btnAdd_title", resourceCulture);
            }
        }
        
        public static string UcGroupAssociationDisplay_btnDelete_explain {
            get {
                return ResourceManager.GetString("UcGroupAssociationDisplay_btnDelete_explain", resourceCulture);
            }
        }
        
        public static string UcGroupAssociationDisplay_btnDelete_title {
            get {
                return ResourceManager.GetString("UcGroupAssociationDisplay_btnDelete_title", resourceCulture);
            }
        }
        
        public static string UcGroupDefinition_btnCollapse_explain {
            get {
                return ResourceManager.GetString("UcGroupDefinition_btnCollapse_explain", resourceCulture);
            }
        }
        
        public static string UcGroupDefinition_btnCollapse_title {
            get {
                return ResourceManager.GetString("UcGroupDefinition_btnCollapse_title", resourceCulture);
            }
        }
        
        public static string UcGroupDefinition_btnDelete_explain {
            get {
                return ResourceManager.GetString("UcGroupDefinition_btnDelete_explain", resourceCulture);
            }
        }
        
        public static string UcGroupDefinition_btnDelete_title {
            get {
                return ResourceManager.GetString("UcGroupDefinition_btnDelete_title", resourceCulture);
            }
        }
        
        public static string UcGroupDefinition_btnEdit_explain {
            get {
                return ResourceManager.GetString("UcGroupDefinition_btnEdit_explain", resourceCulture);
            }
        }
        
        public static string UcGroupDefinition_btnEdit_title {
            get {
                return ResourceManager.GetString("UcGroupDefinition_btnEdit_title", resourceCulture);
            }
        }
        
        public static string UcGroupDefinition_UcGroupDefinition {
            get {
                return ResourceManager.GetString("UcGroupDefinition_UcGroupDefinition", resourceCulture);
            }
        }
        
        public static string UcGroupGetItem_cbbTargetState {
            get {
                return ResourceManager.GetString("UcGroupGetItem_cbbTargetState", resourceCulture);
            }
        }
        
        public static string UcGroupGetItem_cbbTargetStateMachine {
            get {
                return ResourceManager.GetString("UcGroupGetItem_cbbTargetStateMachine", resourceCulture);
            }
        }
        
        public static string UcGroupGetItem_cbbTargetStateVersion {
            get {
                return ResourceManager.GetString("UcGroupGetItem_cbbTargetStateVersion", resourceCulture);
            }
        }
        
        public static string UcGroupGetItem_ltbGroupName {
            get {
                return ResourceManager.GetString("UcGroupGetItem_ltbGroupName", resourceCulture);
            }
        }
        
        public static string UcGroupNameUpdate_ltbGroupName {
            get {
                return ResourceManager.GetString("UcGroupNameUpdate_ltbGroupName", resourceCulture);
            }
        }
        
        public static string UcGroupNameUpdate_ltbGroupUserDisplay {
            get {
                return ResourceManager.GetString("UcGroupNameUpdate_ltbGroupUserDisplay", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_btnBluetooth {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_btnBluetooth", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_btnBluetooth_explanation {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_btnBluetooth_explanation", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_btnLora {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_btnLora", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_btnLora_explanation {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_btnLora_explanation", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_btnMqtt {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_btnMqtt", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_btnMqtt_explanation {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_btnMqtt_explanation", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_btnNfc {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_btnNfc", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_btnNfc_explanation {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_btnNfc_explanation", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_btnQuuppa {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_btnQuuppa", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_btnQuuppa_explanation {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_btnQuuppa_explanation", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_btnRadio {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_btnRadio", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_btnRadio_explanation {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_btnRadio_explanation", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_btnWirepas {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_btnWirepas", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_btnWirepas_explanation {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_btnWirepas_explanation", resourceCulture);
            }
        }
        
        public static string UcHardTechnoSummary_lblNoDeviceDetected {
            get {
                return ResourceManager.GetString("UcHardTechnoSummary_lblNoDeviceDetected", resourceCulture);
            }
        }
        
        public static string UcHardwareProdController_Hardware_Unknown {
            get {
                return ResourceManager.GetString("UcHardwareProdController_Hardware_Unknown", resourceCulture);
            }
        }
        
        public static string UcHardwareProdController_Hardware_Unknown_subtitle {
            get {
                return ResourceManager.GetString("UcHardwareProdController_Hardware_Unknown_subtitle", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_formatted_length_too_long {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_formatted_length_too_long", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_getValues_emptyString {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_getValues_emptyString", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_getValues_integerOrHexaValue {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_getValues_integerOrHexaValue", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_getValues_integerValue {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_getValues_integerValue", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_incremental_function {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_incremental_function", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_IncrementVar {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_IncrementVar", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_lblPreview {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_lblPreview", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_lcbHardwareType {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_lcbHardwareType", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_lcbTagType {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_lcbTagType", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_lswDisplayhexa {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_lswDisplayhexa", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_lswHexadecimal {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_lswHexadecimal", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_lswIncrementFixIsPrefix {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_lswIncrementFixIsPrefix", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_lswPadding {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_lswPadding", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_ltbDisplayName {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_ltbDisplayName", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_ltbIncrementalFix {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_ltbIncrementalFix", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_ltbIncrementalValue {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_ltbIncrementalValue", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_ltbIncrementValue {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_ltbIncrementValue", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_ltbMaxLength {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_ltbMaxLength", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_ltbMinLength {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_ltbMinLength", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_ltbPrefix {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_ltbPrefix", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_ltbRotateSize {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_ltbRotateSize", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_ltbStartId {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_ltbStartId", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntry_ltbStartIdValue {
            get {
                return ResourceManager.GetString("UcIncrementalEntry_ltbStartIdValue", resourceCulture);
            }
        }
        
        public static string UcIncrementalEntryTester_lcbVariable {
            get {
                return ResourceManager.GetString("UcIncrementalEntryTester_lcbVariable", resourceCulture);
            }
        }
        
        public static string UcIncrementalIdAllowed_btnAdd_explain {
            get {
                return ResourceManager.GetString("UcIncrementalIdAllowed_btnAdd_explain", resourceCulture);
            }
        }
        
        public static string UcIncrementalIdAllowed_btnAdd_title {
            get {
                return ResourceManager.GetString("UcIncrementalIdAllowed_btnAdd_title", resourceCulture);
            }
        }
        
        public static string UcItemsInput_errorMaxValues {
            get {
                return ResourceManager.GetString("UcItemsInput_errorMaxValues", resourceCulture);
            }
        }
        
        public static string UcLinkCommToReader_lblAllowedCommunication {
            get {
                return ResourceManager.GetString("UcLinkCommToReader_lblAllowedCommunication", resourceCulture);
            }
        }
        
        public static string UcLinkCommToReader_lblAvailableCommunication {
            get {
                return ResourceManager.GetString("UcLinkCommToReader_lblAvailableCommunication", resourceCulture);
            }
        }
        
        public static string UcLoraDashboard_Cannot_add_topic {
            get {
                return ResourceManager.GetString("UcLoraDashboard_Cannot_add_topic", resourceCulture);
            }
        }
        
        public static string UcLoraDashboard_Cannot_remove_topic {
            get {
                return ResourceManager.GetString("UcLoraDashboard_Cannot_remove_topic", resourceCulture);
            }
        }
        
        public static string UcLoraDashboard_sectionDashboadLora {
            get {
                return ResourceManager.GetString("UcLoraDashboard_sectionDashboadLora", resourceCulture);
            }
        }
        
        public static string UcLoraDashboard_Succes_add_topic {
            get {
                return ResourceManager.GetString("UcLoraDashboard_Succes_add_topic", resourceCulture);
            }
        }
        
        public static string UcLoraDashboard_Succes_remove_topic {
            get {
                return ResourceManager.GetString("UcLoraDashboard_Succes_remove_topic", resourceCulture);
            }
        }
        
        public static string UcLoraDashboard_wTitle {
            get {
                return ResourceManager.GetString("UcLoraDashboard_wTitle", resourceCulture);
            }
        }
        
        public static string UcMainController_applicationName {
            get {
                return ResourceManager.GetString("UcMainController_applicationName", resourceCulture);
            }
        }
        
        public static string UcMainController_AppState {
            get {
                return ResourceManager.GetString("UcMainController_AppState", resourceCulture);
            }
        }
        
        public static string UcMainController_EnrollmentPort {
            get {
                return ResourceManager.GetString("UcMainController_EnrollmentPort", resourceCulture);
            }
        }
        
        public static string UcMainController_HardwareName {
            get {
                return ResourceManager.GetString("UcMainController_HardwareName", resourceCulture);
            }
        }
        
        public static string UcMainController_IpAdress {
            get {
                return ResourceManager.GetString("UcMainController_IpAdress", resourceCulture);
            }
        }
        
        public static string UcMainController_sectionFeatures {
            get {
                return ResourceManager.GetString("UcMainController_sectionFeatures", resourceCulture);
            }
        }
        
        public static string UcMainController_sectionMainInformations {
            get {
                return ResourceManager.GetString("UcMainController_sectionMainInformations", resourceCulture);
            }
        }
        
        public static string UcMainController_Status {
            get {
                return ResourceManager.GetString("UcMainController_Status", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleAdvertisingFlag {
            get {
                return ResourceManager.GetString("UcMainController_TagBleAdvertisingFlag", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleAdvertisingType {
            get {
                return ResourceManager.GetString("UcMainController_TagBleAdvertisingType", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleIdInformation {
            get {
                return ResourceManager.GetString("UcMainController_TagBleIdInformation", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleLastTimestamp {
            get {
                return ResourceManager.GetString("UcMainController_TagBleLastTimestamp", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleMacAdress {
            get {
                return ResourceManager.GetString("UcMainController_TagBleMacAdress", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleManufacturerData {
            get {
                return ResourceManager.GetString("UcMainController_TagBleManufacturerData", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleReaderName {
            get {
                return ResourceManager.GetString("UcMainController_TagBleReaderName", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleRssi {
            get {
                return ResourceManager.GetString("UcMainController_TagBleRssi", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleSection {
            get {
                return ResourceManager.GetString("UcMainController_TagBleSection", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleSensorAnalogInput {
            get {
                return ResourceManager.GetString("UcMainController_TagBleSensorAnalogInput", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleSensorAngularX {
            get {
                return ResourceManager.GetString("UcMainController_TagBleSensorAngularX", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleSensorAngularY {
            get {
                return ResourceManager.GetString("UcMainController_TagBleSensorAngularY", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleSensorAngularZ {
            get {
                return ResourceManager.GetString("UcMainController_TagBleSensorAngularZ", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleSensorDigiIn {
            get {
                return ResourceManager.GetString("UcMainController_TagBleSensorDigiIn", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleSensorDigiOut {
            get {
                return ResourceManager.GetString("UcMainController_TagBleSensorDigiOut", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleSensorHumidity {
            get {
                return ResourceManager.GetString("UcMainController_TagBleSensorHumidity", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleSensorInformation {
            get {
                return ResourceManager.GetString("UcMainController_TagBleSensorInformation", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleSensorMagnetic {
            get {
                return ResourceManager.GetString("UcMainController_TagBleSensorMagnetic", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleSensorMovement {
            get {
                return ResourceManager.GetString("UcMainController_TagBleSensorMovement", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleSensorPir {
            get {
                return ResourceManager.GetString("UcMainController_TagBleSensorPir", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleSensorTemperature {
            get {
                return ResourceManager.GetString("UcMainController_TagBleSensorTemperature", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBleUUID {
            get {
                return ResourceManager.GetString("UcMainController_TagBleUUID", resourceCulture);
            }
        }
        
        public static string UcMainController_TagBSerialNumber {
            get {
                return ResourceManager.GetString("UcMainController_TagBSerialNumber", resourceCulture);
            }
        }
        
        public static string UcMainController_TagName {
            get {
                return ResourceManager.GetString("UcMainController_TagName", resourceCulture);
            }
        }
        
        public static string UcMainController_TagTecho {
            get {
                return ResourceManager.GetString("UcMainController_TagTecho", resourceCulture);
            }
        }
        
        public static string UcMainController_Version {
            get {
                return ResourceManager.GetString("UcMainController_Version", resourceCulture);
            }
        }
        
        public static string UcMassProduction_btnNextStep_explain {
            get {
                return ResourceManager.GetString("UcMassProduction_btnNextStep_explain", resourceCulture);
            }
        }
        
        public static string UcMassProduction_btnNextStep_title {
            get {
                return ResourceManager.GetString("UcMassProduction_btnNextStep_title", resourceCulture);
            }
        }
        
        public static string UcMassProduction_btnRepeatStep_explain {
            get {
                return ResourceManager.GetString("UcMassProduction_btnRepeatStep_explain", resourceCulture);
            }
        }
        
        public static string UcMassProduction_btnRepeatStep_title {
            get {
                return ResourceManager.GetString("UcMassProduction_btnRepeatStep_title", resourceCulture);
            }
        }
        
        public static string UcMassProduction_CurrentStepFinishedWithError {
            get {
                return ResourceManager.GetString("UcMassProduction_CurrentStepFinishedWithError", resourceCulture);
            }
        }
        
        public static string UcMassProduction_CurrentStepNonFinished {
            get {
                return ResourceManager.GetString("UcMassProduction_CurrentStepNonFinished", resourceCulture);
            }
        }
        
        public static string UcMassProduction_DevEuiAppKeyFailed {
            get {
                return ResourceManager.GetString("UcMassProduction_DevEuiAppKeyFailed", resourceCulture);
            }
        }
        
        public static string UcMassProduction_NotLastStep {
            get {
                return ResourceManager.GetString("UcMassProduction_NotLastStep", resourceCulture);
            }
        }
        
        public static string UcMassProduction_NotSavedOnDataBase {
            get {
                return ResourceManager.GetString("UcMassProduction_NotSavedOnDataBase", resourceCulture);
            }
        }
        
        public static string UcMassProduction_ProductionFinish {
            get {
                return ResourceManager.GetString("UcMassProduction_ProductionFinish", resourceCulture);
            }
        }
        
        public static string UcMassProduction_SmiDataBaseRecord {
            get {
                return ResourceManager.GetString("UcMassProduction_SmiDataBaseRecord", resourceCulture);
            }
        }
        
        public static string UcMassProduction_StateConfigurationNfcError {
            get {
                return ResourceManager.GetString("UcMassProduction_StateConfigurationNfcError", resourceCulture);
            }
        }
        
        public static string UcMassProductionConfiguration_tabProdConfHardSelect {
            get {
                return ResourceManager.GetString("UcMassProductionConfiguration_tabProdConfHardSelect", resourceCulture);
            }
        }
        
        public static string UcMassProductionConfiguration_tabProdConfMain {
            get {
                return ResourceManager.GetString("UcMassProductionConfiguration_tabProdConfMain", resourceCulture);
            }
        }
        
        public static string UcMassProductionConfiguration_tabProdConfStateMachine {
            get {
                return ResourceManager.GetString("UcMassProductionConfiguration_tabProdConfStateMachine", resourceCulture);
            }
        }
        
        public static string UcMassProductionConfiguration_tabProdConfStatesAndGroups {
            get {
                return ResourceManager.GetString("UcMassProductionConfiguration_tabProdConfStatesAndGroups", resourceCulture);
            }
        }
    }
}
