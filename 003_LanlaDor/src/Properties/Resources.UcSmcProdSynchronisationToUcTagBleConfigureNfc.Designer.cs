namespace LanlaDor.Properties {
    
    
    public partial class Resources {

        public static string UcSmcProdSynchronisation_sectionSynchro {
            get {
                return ResourceManager.GetString("UcSmcProdSynchronisation_sectionSynchro", resourceCulture);
            }
        }
        
        public static string UcSmcProdSynchronisation_sectionTransfo {
            get {
                return ResourceManager.GetString("UcSmcProdSynchronisation_sectionTransfo", resourceCulture);
            }
        }

        public static string UcSmcProdUserDisplayMessage_picFileUserImage {
            get {
                return ResourceManager.GetString("UcSmcProdUserDisplayMessage_picFileUserImage", resourceCulture);
            }
        }
        
        public static string UcSmcProdUserDisplayMessage_sectionuserInformations {
            get {
                return ResourceManager.GetString("UcSmcProdUserDisplayMessage_sectionuserInformations", resourceCulture);
            }
        }
        
        public static string UcSmcProdUserDisplayMessage_tbUserMessage {
            get {
                return ResourceManager.GetString("UcSmcProdUserDisplayMessage_tbUserMessage", resourceCulture);
            }
        }

        public static string UcSmcProdWirepasQuickConfig_sectionQuickConfig {
            get {
                return ResourceManager.GetString("UcSmcProdWirepasQuickConfig_sectionQuickConfig", resourceCulture);
            }
        }
        
        public static string UcSmcProdWirepasQuickConfig_swFirstConfig {
            get {
                return ResourceManager.GetString("UcSmcProdWirepasQuickConfig_swFirstConfig", resourceCulture);
            }
        }
        
        public static string UcSmcProdWirepasQuickConfig_swQuickConfig {
            get {
                return ResourceManager.GetString("UcSmcProdWirepasQuickConfig_swQuickConfig", resourceCulture);
            }
        }

        public static string UcSmcStateMachineContainer_btnClear_Explanation {
            get {
                return ResourceManager.GetString("UcSmcStateMachineContainer_btnClear_Explanation", resourceCulture);
            }
        }
        
        public static string UcSmcStateMachineContainer_btnClear_Title {
            get {
                return ResourceManager.GetString("UcSmcStateMachineContainer_btnClear_Title", resourceCulture);
            }
        }
        
        public static string UcSmcStateMachineContainer_Explanation {
            get {
                return ResourceManager.GetString("UcSmcStateMachineContainer_Explanation", resourceCulture);
            }
        }
        
        public static string UcSmcStateMachineContainer_sectionContainerSteps {
            get {
                return ResourceManager.GetString("UcSmcStateMachineContainer_sectionContainerSteps", resourceCulture);
            }
        }
        
        public static string UcSmcStateMachineContainer_Title {
            get {
                return ResourceManager.GetString("UcSmcStateMachineContainer_Title", resourceCulture);
            }
        }

        public static string UcStackedLoRaSensorItem_btnremoveSensor {
            get {
                return ResourceManager.GetString("UcStackedLoRaSensorItem_btnremoveSensor", resourceCulture);
            }
        }
        
        public static string UcStackedLoRaSensorItem_btnremoveSensor_explain {
            get {
                return ResourceManager.GetString("UcStackedLoRaSensorItem_btnremoveSensor_explain", resourceCulture);
            }
        }

        public static string UcStateMachineConfiguration_btnAddGroup_explanation {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnAddGroup_explanation", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnAddGroup_title {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnAddGroup_title", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnAddState {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnAddState", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnAddState_explain {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnAddState_explain", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnAddTagRole {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnAddTagRole", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnAddTagRole_explain {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnAddTagRole_explain", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnAddTagTypes {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnAddTagTypes", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnAddTagTypes_explain {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnAddTagTypes_explain", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnDelete_explain {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnDelete_explain", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnDelete_title {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnDelete_title", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnDeleteGroups_explanation {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnDeleteGroups_explanation", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnDeleteGroups_title {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnDeleteGroups_title", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnDeleteState {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnDeleteState", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnDeleteState_explain {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnDeleteState_explain", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnDeleteStateMachine {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnDeleteStateMachine", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnDeleteStateMachine_explain {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnDeleteStateMachine_explain", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnDeleteTagRole {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnDeleteTagRole", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnDeleteTagRole_explain {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnDeleteTagRole_explain", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnHardware_explain {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnHardware_explain", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnSave_explain {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnSave_explain", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_btnSave_title {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_btnSave_title", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_cbbAllowedTagRoles {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_cbbAllowedTagRoles", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_cbbTargetNext {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_cbbTargetNext", resourceCulture);
            }
        }

        public static string UcStateMachineConfiguration_cbbTargetStateMachine {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_cbbTargetStateMachine", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_Delete_Configuration_Text {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_Delete_Configuration_Text", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_Delete_StateMachine_Text {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_Delete_StateMachine_Text", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_DialogSave_Question {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_DialogSave_Question", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_DialogSave_Title {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_DialogSave_Title", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_lblAssociatedDescription {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_lblAssociatedDescription", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_lblAssociatedSensorsType {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_lblAssociatedSensorsType", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_lblNumberState {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_lblNumberState", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_lblTargetFirmwareVersion {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_lblTargetFirmwareVersion", resourceCulture);
            }
        }

        public static string UcStateMachineConfiguration_lblVersion {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_lblVersion", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_SectionGroups {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_SectionGroups", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_SectionHardware {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_SectionHardware", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_sectionsectionSmRepresentation {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_sectionsectionSmRepresentation", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_sectionSmAllowedIncrementalValues {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_sectionSmAllowedIncrementalValues", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_sectionSmAllowedTagRoles {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_sectionSmAllowedTagRoles", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_sectionSmMainInformations {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_sectionSmMainInformations", resourceCulture);
            }
        }
        
        public static string UcStateMachineConfiguration_setDisplayLabel {
            get {
                return ResourceManager.GetString("UcStateMachineConfiguration_setDisplayLabel", resourceCulture);
            }
        }

        public static string UcStateOnline_Label_Offline {
            get {
                return ResourceManager.GetString("UcStateOnline_Label_Offline", resourceCulture);
            }
        }
        
        public static string UcStateOnline_Label_Online {
            get {
                return ResourceManager.GetString("UcStateOnline_Label_Online", resourceCulture);
            }
        }

        public static string UcTagBleConfigureNfc_AlreadyDoneTag {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_AlreadyDoneTag", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_AskUserNfcPassword {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_AskUserNfcPassword", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtDataloggerOptions {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtDataloggerOptions", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtDataloggerOptions_explanation {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtDataloggerOptions_explanation", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtEraseTagButton {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtEraseTagButton", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtEraseTagButton_explanation {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtEraseTagButton_explanation", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtInitButton {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtInitButton", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtInitButton_explanation {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtInitButton_explanation", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtnFactory {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtnFactory", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtnFactory_explanation {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtnFactory_explanation", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtnProduction {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtnProduction", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtnProduction_explanation {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtnProduction_explanation", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtnRefresh {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtnRefresh", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtnRefresh_explanation {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtnRefresh_explanation", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtnSaveTagConfiguration {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtnSaveTagConfiguration", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtnSaveTagConfiguration_explanation {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtnSaveTagConfiguration_explanation", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtnTestGui {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtnTestGui", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtnTestGui_explanation {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtnTestGui_explanation", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtnWrite {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtnWrite", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtnWrite_explanation {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtnWrite_explanation", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtnWriteAuthent {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtnWriteAuthent", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtnWriteAuthent_explanation {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtnWriteAuthent_explanation", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtSecurityOptions {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtSecurityOptions", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_cbtSecurityOptions_explanation {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_cbtSecurityOptions_explanation", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_dialog_calibration_items {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_dialog_calibration_items", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_dialog_polynomial_items {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_dialog_polynomial_items", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_dialog_select_items {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_dialog_select_items", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_EmptyTag {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_EmptyTag", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltb100WleBleAdv {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltb100WleBleAdv", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltb100WleBleName {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltb100WleBleName", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltb100WlePower {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltb100WlePower", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltb101EnableRtls {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltb101EnableRtls", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltb101Format {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltb101Format", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbAccelerationThreshold {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbAccelerationThreshold", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbAccEN {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbAccEN", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbAccLatency {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbAccLatency", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbAccSensorPeriodic {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbAccSensorPeriodic", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbAdInterval {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbAdInterval", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbAxisConfiguration {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbAxisConfiguration", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbBattVolageSr {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbBattVolageSr", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbBid {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbBid", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbBleAdv {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbBleAdv", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbBleEn {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbBleEn", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbBleFormat {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbBleFormat", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbBleName {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbBleName", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbDataLogDate {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbDataLogDate", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbDataLogEnable {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbDataLogEnable", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbDataLogEtalEnable {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbDataLogEtalEnable", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbDataLogEtalResult {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbDataLogEtalResult", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbDataLogHour {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbDataLogHour", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbDataLogMeasurementValues {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbDataLogMeasurementValues", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbDataLogPeriod {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbDataLogPeriod", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbDataLogPolynomialCoeff {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbDataLogPolynomialCoeff", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbDataLogPolynomialExpo {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbDataLogPolynomialExpo", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbDataLogreportDate {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbDataLogreportDate", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbDataLogTargetValues {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbDataLogTargetValues", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbDataLogTimeZone {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbDataLogTimeZone", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbDataTransmitMode {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbDataTransmitMode", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbDtSensorInfoDetect {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbDtSensorInfoDetect", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbEmitPeriod1 {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbEmitPeriod1", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbEmitPeriod2 {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbEmitPeriod2", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbEmulatedBleEnable {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbEmulatedBleEnable", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbEmulatedBlePeriod {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbEmulatedBlePeriod", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbEnable {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbEnable", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbEventTxMs {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbEventTxMs", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbEvtRec {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbEvtRec", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbFirmwareProdBuzzConfig {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbFirmwareProdBuzzConfig", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbFirmwareProdCommandNumber {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbFirmwareProdCommandNumber", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbFirmwareProdDate {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbFirmwareProdDate", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbFirmwareProdEn12830 {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbFirmwareProdEn12830", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbFirmwareProdHardware {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbFirmwareProdHardware", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbFirmwareProdLedConfig {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbFirmwareProdLedConfig", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbFirmwareProdPassword {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbFirmwareProdPassword", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbFirmwareProdProductRange {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbFirmwareProdProductRange", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbFirmwareProdSerialNumber {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbFirmwareProdSerialNumber", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbFirmwareSecurityBlePassword {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbFirmwareSecurityBlePassword", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbFirmwareVersion {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbFirmwareVersion", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbFormat {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbFormat", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbFrameType {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbFrameType", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbLevel {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbLevel", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbLoggerEnable {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbLoggerEnable", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbLogInterval {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbLogInterval", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbLongSleepEN {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbLongSleepEN", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbLongSleepPeriod {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbLongSleepPeriod", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbLoraAck {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbLoraAck", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbLoRaAppEUI {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbLoRaAppEUI", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbLoRaAppKey {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbLoRaAppKey", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbLoRaBtnManageSensors {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbLoRaBtnManageSensors", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbLoRaDEVEUI {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbLoRaDEVEUI", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbLoraDrMode {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbLoraDrMode", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbLoRaMotionPeriod {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbLoRaMotionPeriod", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbLoRaNumSensor {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbLoRaNumSensor", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbLoRaStandardPeriod {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbLoRaStandardPeriod", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbMacAddr {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbMacAddr", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbMagLat {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbMagLat", resourceCulture);
            }
        }
        
        public static string UcTagBleConfigureNfc_ltbMagLatency {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbMagLatency", resourceCulture);
            }
        }
    }
}
