namespace LanlaDor.Properties {
    public partial class Resources {
        
        public static string MicroserviceConfiguration_tbServiceIpAddress {
            get {
                return ResourceManager.GetString("MicroserviceConfiguration_tbServiceIpAddress", resourceCulture);
            }
        }
        
        public static string MicroserviceConfiguration_tbServiceName {
            get {
                return ResourceManager.GetString("MicroserviceConfiguration_tbServiceName", resourceCulture);
            }
        }
        
        public static string MicroserviceConfiguration_tbServicePort {
            get {
                return ResourceManager.GetString("MicroserviceConfiguration_tbServicePort", resourceCulture);
            }
        }
        
        public static string MicroServiceManager_title {
            get {
                return ResourceManager.GetString("MicroServiceManager_title", resourceCulture);
            }
        }
        
        public static string NotificationWindow_addToFavorites {
            get {
                return ResourceManager.GetString("NotificationWindow_addToFavorites", resourceCulture);
            }
        }
        
        public static string NotificationWindow_alreadyInFavorites {
            get {
                return ResourceManager.GetString("NotificationWindow_alreadyInFavorites", resourceCulture);
            }
        }
        
        public static string NotificationWindow_AuthenticationWriteFailed {
            get {
                return ResourceManager.GetString("NotificationWindow_AuthenticationWriteFailed", resourceCulture);
            }
        }
        
        public static string NotificationWindow_AuthenticationWriteSuccess {
            get {
                return ResourceManager.GetString("NotificationWindow_AuthenticationWriteSuccess", resourceCulture);
            }
        }
        
        public static string NotificationWindow_btnClose {
            get {
                return ResourceManager.GetString("NotificationWindow_btnClose", resourceCulture);
            }
        }
        
        public static string NotificationWindow_DataLoggerOptions {
            get {
                return ResourceManager.GetString("NotificationWindow_DataLoggerOptions", resourceCulture);
            }
        }
        
        public static string NotificationWindow_FirmwareNotAllowed {
            get {
                return ResourceManager.GetString("NotificationWindow_FirmwareNotAllowed", resourceCulture);
            }
        }
        
        public static string NotificationWindow_SecurityOptions {
            get {
                return ResourceManager.GetString("NotificationWindow_SecurityOptions", resourceCulture);
            }
        }
        
        public static string NotificationWindow_title_information {
            get {
                return ResourceManager.GetString("NotificationWindow_title_information", resourceCulture);
            }
        }
        
        public static string NotificationWindow_WritingAuthenOnly210 {
            get {
                return ResourceManager.GetString("NotificationWindow_WritingAuthenOnly210", resourceCulture);
            }
        }
        
        public static string NotificationWindow_WritingSuccess {
            get {
                return ResourceManager.GetString("NotificationWindow_WritingSuccess", resourceCulture);
            }
        }
        
        public static string NotificationWindow_WrongConfiguration {
            get {
                return ResourceManager.GetString("NotificationWindow_WrongConfiguration", resourceCulture);
            }
        }
        
        public static string NotificationWindow_WrongEntryParameters {
            get {
                return ResourceManager.GetString("NotificationWindow_WrongEntryParameters", resourceCulture);
            }
        }
        
        public static string OutputField_CardId {
            get {
                return ResourceManager.GetString("OutputField_CardId", resourceCulture);
            }
        }
        
        public static string ProductionController_AppKeyFileInsufficient {
            get {
                return ResourceManager.GetString("ProductionController_AppKeyFileInsufficient", resourceCulture);
            }
        }
        
        public static string ProductionController_DataBaseRecordNeeded {
            get {
                return ResourceManager.GetString("ProductionController_DataBaseRecordNeeded", resourceCulture);
            }
        }
        
        public static string ProductionController_LockAppKeyFailed {
            get {
                return ResourceManager.GetString("ProductionController_LockAppKeyFailed", resourceCulture);
            }
        }
        
        public static string ProductionController_NoMoreTag {
            get {
                return ResourceManager.GetString("ProductionController_NoMoreTag", resourceCulture);
            }
        }
        
        public static string ProductionController_ReleaseAppKeyFailed {
            get {
                return ResourceManager.GetString("ProductionController_ReleaseAppKeyFailed", resourceCulture);
            }
        }
        
        public static string ProductionController_WrongConfiguration {
            get {
                return ResourceManager.GetString("ProductionController_WrongConfiguration", resourceCulture);
            }
        }
        
        public static string ProductionLogEvent_ProductionLogEvent_explanation {
            get {
                return ResourceManager.GetString("ProductionLogEvent_ProductionLogEvent_explanation", resourceCulture);
            }
        }
        
        public static string ProductionLogEvent_ProductionLogEvent_title {
            get {
                return ResourceManager.GetString("ProductionLogEvent_ProductionLogEvent_title", resourceCulture);
            }
        }
        
        public static string ProductionLogEvent_ProductionMergeFileEvent_explanation {
            get {
                return ResourceManager.GetString("ProductionLogEvent_ProductionMergeFileEvent_explanation", resourceCulture);
            }
        }
        
        public static string ProductionLogEvent_ProductionMergeFileEvent_title {
            get {
                return ResourceManager.GetString("ProductionLogEvent_ProductionMergeFileEvent_title", resourceCulture);
            }
        }
        
        public static string ProductionLogEvent_ProductionOpenMergeFileEvent_explanation {
            get {
                return ResourceManager.GetString("ProductionLogEvent_ProductionOpenMergeFileEvent_explanation", resourceCulture);
            }
        }
        
        public static string ProductionLogEvent_ProductionOpenMergeFileEvent_title {
            get {
                return ResourceManager.GetString("ProductionLogEvent_ProductionOpenMergeFileEvent_title", resourceCulture);
            }
        }
        
        public static string ProductionLogEvent_ProductionSelectAllEvent_explanation {
            get {
                return ResourceManager.GetString("ProductionLogEvent_ProductionSelectAllEvent_explanation", resourceCulture);
            }
        }
        
        public static string ProductionLogEvent_ProductionSelectAllEvent_title {
            get {
                return ResourceManager.GetString("ProductionLogEvent_ProductionSelectAllEvent_title", resourceCulture);
            }
        }
        
        public static string ProductionLogEvent_SearchbarText {
            get {
                return ResourceManager.GetString("ProductionLogEvent_SearchbarText", resourceCulture);
            }
        }
        
        public static string ProductionManageEnvironnement_OpenEnvironnement {
            get {
                return ResourceManager.GetString("ProductionManageEnvironnement_OpenEnvironnement", resourceCulture);
            }
        }
        
        public static string ProductionManageEnvironnement_SavingEnvironnement {
            get {
                return ResourceManager.GetString("ProductionManageEnvironnement_SavingEnvironnement", resourceCulture);
            }
        }
        
        public static string ProductionManageEnvironnement_SavingError {
            get {
                return ResourceManager.GetString("ProductionManageEnvironnement_SavingError", resourceCulture);
            }
        }
        
        public static string ProductionManageEnvironnement_SavingPathContainFile {
            get {
                return ResourceManager.GetString("ProductionManageEnvironnement_SavingPathContainFile", resourceCulture);
            }
        }
        
        public static string ProductionManageEnvironnement_Title {
            get {
                return ResourceManager.GetString("ProductionManageEnvironnement_Title", resourceCulture);
            }
        }
        
        public static string ReaderWriterListManager_lblListManagerTitle_Reader {
            get {
                return ResourceManager.GetString("ReaderWriterListManager_lblListManagerTitle_Reader", resourceCulture);
            }
        }
        
        public static string ReaderWriterListManager_lblListManagerTitle_Writer {
            get {
                return ResourceManager.GetString("ReaderWriterListManager_lblListManagerTitle_Writer", resourceCulture);
            }
        }
        
        public static string ReleaseBluetoothService_TranslatedComment {
            get {
                return ResourceManager.GetString("ReleaseBluetoothService_TranslatedComment", resourceCulture);
            }
        }
        
        public static string ReleaseComponents_getTranslatedComment {
            get {
                return ResourceManager.GetString("ReleaseComponents_getTranslatedComment", resourceCulture);
            }
        }
        
        public static string ReleaseDmService_TranslatedComment {
            get {
                return ResourceManager.GetString("ReleaseDmService_TranslatedComment", resourceCulture);
            }
        }
        
        public static string ReleaseMicroservices_TranslatedComment {
            get {
                return ResourceManager.GetString("ReleaseMicroservices_TranslatedComment", resourceCulture);
            }
        }
        
        public static string ReleaseMqttService_TranslatedComment {
            get {
                return ResourceManager.GetString("ReleaseMqttService_TranslatedComment", resourceCulture);
            }
        }
        
        public static string ReleaseWirepasService_TranslatedComment {
            get {
                return ResourceManager.GetString("ReleaseWirepasService_TranslatedComment", resourceCulture);
            }
        }
        
        public static string sectionGenericInfos_ltbExpectedAdvert {
            get {
                return ResourceManager.GetString("sectionGenericInfos_ltbExpectedAdvert", resourceCulture);
            }
        }
        
        public static string sectionGenericInfos_ltbMaxRssi {
            get {
                return ResourceManager.GetString("sectionGenericInfos_ltbMaxRssi", resourceCulture);
            }
        }
        
        public static string sectionGenericInfos_ltbMinRssi {
            get {
                return ResourceManager.GetString("sectionGenericInfos_ltbMinRssi", resourceCulture);
            }
        }
        
        public static string sectionGenericInfos_sectionGenericInfos {
            get {
                return ResourceManager.GetString("sectionGenericInfos_sectionGenericInfos", resourceCulture);
            }
        }
        
        public static string SmiBluePuckTagEnableNfc_Step_Configuration {
            get {
                return ResourceManager.GetString("SmiBluePuckTagEnableNfc_Step_Configuration", resourceCulture);
            }
        }
        
        public static string SmiBluePuckTagEnableNfc_Step_ManageNfcConnection {
            get {
                return ResourceManager.GetString("SmiBluePuckTagEnableNfc_Step_ManageNfcConnection", resourceCulture);
            }
        }
        
        public static string SmiBluePuckTagEnableNfc_Step_MatchConfiguration {
            get {
                return ResourceManager.GetString("SmiBluePuckTagEnableNfc_Step_MatchConfiguration", resourceCulture);
            }
        }
        
        public static string SmiBluePuckTagEnableNfc_Step_WritingConfiguration {
            get {
                return ResourceManager.GetString("SmiBluePuckTagEnableNfc_Step_WritingConfiguration", resourceCulture);
            }
        }
        
        public static string SmiDataBaseRecord_Record_Progress {
            get {
                return ResourceManager.GetString("SmiDataBaseRecord_Record_Progress", resourceCulture);
            }
        }
        
        public static string SmiLockTag_Step_End {
            get {
                return ResourceManager.GetString("SmiLockTag_Step_End", resourceCulture);
            }
        }
        
        public static string SmiLockTag_Step_LockingTag {
            get {
                return ResourceManager.GetString("SmiLockTag_Step_LockingTag", resourceCulture);
            }
        }
        
        public static string SmiLockTag_Step_ManageNfcConnection {
            get {
                return ResourceManager.GetString("SmiLockTag_Step_ManageNfcConnection", resourceCulture);
            }
        }
        
        public static string SmiLockTag_Step_Password {
            get {
                return ResourceManager.GetString("SmiLockTag_Step_Password", resourceCulture);
            }
        }
        
        public static string SmiLoraRecord_Step_Configuration {
            get {
                return ResourceManager.GetString("SmiLoraRecord_Step_Configuration", resourceCulture);
            }
        }
        
        public static string SmiParallel_Tags_Rejection {
            get {
                return ResourceManager.GetString("SmiParallel_Tags_Rejection", resourceCulture);
            }
        }
        
        public static string SmiQuupaTagRead_Step_Configuration {
            get {
                return ResourceManager.GetString("SmiQuupaTagRead_Step_Configuration", resourceCulture);
            }
        }
        
        public static string SmiQuupaTagRead_Step_ReadConfiguration {
            get {
                return ResourceManager.GetString("SmiQuupaTagRead_Step_ReadConfiguration", resourceCulture);
            }
        }
        
        public static string SmiQuuppaConfigurationNfc_UnexpectedMacAddress {
            get {
                return ResourceManager.GetString("SmiQuuppaConfigurationNfc_UnexpectedMacAddress", resourceCulture);
            }
        }
        
        public static string SmiQuuppaTagRead_Step_Configuration {
            get {
                return ResourceManager.GetString("SmiQuuppaTagRead_Step_Configuration", resourceCulture);
            }
        }
        
        public static string SmiSynchronisation_Step_CheckSynchronisation {
            get {
                return ResourceManager.GetString("SmiSynchronisation_Step_CheckSynchronisation", resourceCulture);
            }
        }
        
        public static string SmiSynchronisation_Step_TagOK {
            get {
                return ResourceManager.GetString("SmiSynchronisation_Step_TagOK", resourceCulture);
            }
        }
        
        public static string SmiWirepasRecord_Step_Configuration {
            get {
                return ResourceManager.GetString("SmiWirepasRecord_Step_Configuration", resourceCulture);
            }
        }
        
        public static string Splashscreen_CfgUserLoading {
            get {
                return ResourceManager.GetString("Splashscreen_CfgUserLoading", resourceCulture);
            }
        }
        
        public static string Splashscreen_ConnectionBluetoothService {
            get {
                return ResourceManager.GetString("Splashscreen_ConnectionBluetoothService", resourceCulture);
            }
        }
        
        public static string Splashscreen_ConnectionHttpRequestService {
            get {
                return ResourceManager.GetString("Splashscreen_ConnectionHttpRequestService", resourceCulture);
            }
        }
        
        public static string Splashscreen_ConnectionLoraService {
            get {
                return ResourceManager.GetString("Splashscreen_ConnectionLoraService", resourceCulture);
            }
        }
        
        public static string Splashscreen_ConnectionMicroService {
            get {
                return ResourceManager.GetString("Splashscreen_ConnectionMicroService", resourceCulture);
            }
        }
        
        public static string Splashscreen_ConnectionMqttService {
            get {
                return ResourceManager.GetString("Splashscreen_ConnectionMqttService", resourceCulture);
            }
        }
        
        public static string Splashscreen_ConnectionToDeviceManagerService {
            get {
                return ResourceManager.GetString("Splashscreen_ConnectionToDeviceManagerService", resourceCulture);
            }
        }
        
        public static string Splashscreen_ConnectionWirepasService {
            get {
                return ResourceManager.GetString("Splashscreen_ConnectionWirepasService", resourceCulture);
            }
        }
        
        public static string Splashscreen_EndClosing {
            get {
                return ResourceManager.GetString("Splashscreen_EndClosing", resourceCulture);
            }
        }
        
        public static string Splashscreen_InitCheckSoftwareVersion {
            get {
                return ResourceManager.GetString("Splashscreen_InitCheckSoftwareVersion", resourceCulture);
            }
        }
        
        public static string Splashscreen_InitDone {
            get {
                return ResourceManager.GetString("Splashscreen_InitDone", resourceCulture);
            }
        }
        
        public static string Splashscreen_LoadingMainConfiguration {
            get {
                return ResourceManager.GetString("Splashscreen_LoadingMainConfiguration", resourceCulture);
            }
        }
        
        public static string Splashscreen_LoadingParameters {
            get {
                return ResourceManager.GetString("Splashscreen_LoadingParameters", resourceCulture);
            }
        }
        
        public static string Splashscreen_ManagingApplicationAndService {
            get {
                return ResourceManager.GetString("Splashscreen_ManagingApplicationAndService", resourceCulture);
            }
        }
        
        public static string Splashscreen_UserParametersReady {
            get {
                return ResourceManager.GetString("Splashscreen_UserParametersReady", resourceCulture);
            }
        }
        
        public static string Splashscreen_Welcome {
            get {
                return ResourceManager.GetString("Splashscreen_Welcome", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Description_ProduceBle {
            get {
                return ResourceManager.GetString("StateMachineFactory_Description_ProduceBle", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Description_ProduceBleId {
            get {
                return ResourceManager.GetString("StateMachineFactory_Description_ProduceBleId", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Description_ProduceBleSensor {
            get {
                return ResourceManager.GetString("StateMachineFactory_Description_ProduceBleSensor", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Description_ProduceBleSensorMagHotfix {
            get {
                return ResourceManager.GetString("StateMachineFactory_Description_ProduceBleSensorMagHotfix", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Description_ProduceWleRtls {
            get {
                return ResourceManager.GetString("StateMachineFactory_Description_ProduceWleRtls", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Description_ProduceWleRtlsNonRouter {
            get {
                return ResourceManager.GetString("StateMachineFactory_Description_ProduceWleRtlsNonRouter", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Description_ProduceWleRtlsRouter {
            get {
                return ResourceManager.GetString("StateMachineFactory_Description_ProduceWleRtlsRouter", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Description_ProduceWleSensors {
            get {
                return ResourceManager.GetString("StateMachineFactory_Description_ProduceWleSensors", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Name_ProduceBle {
            get {
                return ResourceManager.GetString("StateMachineFactory_Name_ProduceBle", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Name_ProduceBleId {
            get {
                return ResourceManager.GetString("StateMachineFactory_Name_ProduceBleId", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Name_ProduceBleSensor {
            get {
                return ResourceManager.GetString("StateMachineFactory_Name_ProduceBleSensor", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Name_ProduceBleSensorMagHotfix {
            get {
                return ResourceManager.GetString("StateMachineFactory_Name_ProduceBleSensorMagHotfix", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Name_ProduceWleRtls {
            get {
                return ResourceManager.GetString("StateMachineFactory_Name_ProduceWleRtls", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Name_ProduceWleRtlsNonRouter {
            get {
                return ResourceManager.GetString("StateMachineFactory_Name_ProduceWleRtlsNonRouter", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Name_ProduceWleRtlsRouter {
            get {
                return ResourceManager.GetString("StateMachineFactory_Name_ProduceWleRtlsRouter", resourceCulture);
            }
        }
        
        public static string StateMachineFactory_Name_ProduceWleSensors {
            get {
                return ResourceManager.GetString("StateMachineFactory_Name_ProduceWleSensors", resourceCulture);
            }
        }
        
        public static string StateMachineItem_BluePuckConfigurationNfc {
            get {
                return ResourceManager.GetString("StateMachineItem_BluePuckConfigurationNfc", resourceCulture);
            }
        }
        
        public static string StateMachineItem_BluePuckRecordBluetooth {
            get {
                return ResourceManager.GetString("StateMachineItem_BluePuckRecordBluetooth", resourceCulture);
            }
        }
        
        public static string StateMachineItem_BluePuckSendCommand {
            get {
                return ResourceManager.GetString("StateMachineItem_BluePuckSendCommand", resourceCulture);
            }
        }
        
        public static string StateMachineItem_BluePuckTagDisable {
            get {
                return ResourceManager.GetString("StateMachineItem_BluePuckTagDisable", resourceCulture);
            }
        }
        
        public static string StateMachineItem_BluePuckTagEnable {
            get {
                return ResourceManager.GetString("StateMachineItem_BluePuckTagEnable", resourceCulture);
            }
        }
        
        public static string StateMachineItem_CommonDisplayUserMessage {
            get {
                return ResourceManager.GetString("StateMachineItem_CommonDisplayUserMessage", resourceCulture);
            }
        }
        
        public static string StateMachineItem_CommonSynchronisation {
            get {
                return ResourceManager.GetString("StateMachineItem_CommonSynchronisation", resourceCulture);
            }
        }
        
        public static string StateMachineItem_CommonUserAction {
            get {
                return ResourceManager.GetString("StateMachineItem_CommonUserAction", resourceCulture);
            }
        }
        
        public static string StateMachineItem_ElasonTagCustomize {
            get {
                return ResourceManager.GetString("StateMachineItem_ElasonTagCustomize", resourceCulture);
            }
        }
        
        public static string StateMachineItem_ElasonTagEnableShortPeriod {
            get {
                return ResourceManager.GetString("StateMachineItem_ElasonTagEnableShortPeriod", resourceCulture);
            }
        }
        
        public static string StateMachineItem_ElasonTagResetPeriods {
            get {
                return ResourceManager.GetString("StateMachineItem_ElasonTagResetPeriods", resourceCulture);
            }
        }
        
        public static string StateMachineItem_ElasonRandomMacRecord {
            get {
                return ResourceManager.GetString("StateMachineItem_ElasonRandomMacRecord", resourceCulture);
            }
        }
        
        public static string StateMachineItem_LoraRecord {
            get {
                return ResourceManager.GetString("StateMachineItem_LoraRecord", resourceCulture);
            }
        }
        
        public static string StateMachineItem_QuuppaTagReadHttp {
            get {
                return ResourceManager.GetString("StateMachineItem_QuuppaTagReadHttp", resourceCulture);
            }
        }
        
        public static string StateMachineItem_WirepasRecord {
            get {
                return ResourceManager.GetString("StateMachineItem_WirepasRecord", resourceCulture);
            }
        }
        
        public static string strTitleApplication {
            get {
                return ResourceManager.GetString("strTitleApplication", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_Ang {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_Ang", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_At {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_At", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_DigiIn {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_DigiIn", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_DigiOut {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_DigiOut", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_Humidity {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_Humidity", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_Identification {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_Identification", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_InAn {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_InAn", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_InCmpt {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_InCmpt", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_InTor {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_InTor", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_Mag {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_Mag", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_MagOrMov {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_MagOrMov", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_Mov {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_Mov", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_OutTor {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_OutTor", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_Pir {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_Pir", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_Rht {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_Rht", resourceCulture);
            }
        }
        
        public static string TagBleFormatTranslate_Temperature {
            get {
                return ResourceManager.GetString("TagBleFormatTranslate_Temperature", resourceCulture);
            }
        }
        
        public static string TagBluetoothPopulationTiming_AdvertisementMonitoring {
            get {
                return ResourceManager.GetString("TagBluetoothPopulationTiming_AdvertisementMonitoring", resourceCulture);
            }
        }
        
        public static string TagBluetoothPopulationTiming_Title {
            get {
                return ResourceManager.GetString("TagBluetoothPopulationTiming_Title", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_AddTag {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_AddTag", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_AddTag_explain {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_AddTag_explain", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_btnDiplayVignette {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_btnDiplayVignette", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_btnDiplayVignette_Explain {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_btnDiplayVignette_Explain", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_cbbDataType_label {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_cbbDataType_label", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_ClearData {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_ClearData", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_ClearData_Explain {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_ClearData_Explain", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_LabelDataDisplay {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_LabelDataDisplay", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_RecorderOptions {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_RecorderOptions", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_SaveData {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_SaveData", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_SaveData_Explain {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_SaveData_Explain", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_SaveDataFail {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_SaveDataFail", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_SaveDataSuccess {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_SaveDataSuccess", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_TagListLabel {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_TagListLabel", resourceCulture);
            }
        }
        
        public static string TagBluetoothRecorder_Title {
            get {
                return ResourceManager.GetString("TagBluetoothRecorder_Title", resourceCulture);
            }
        }
        
        public static string TagBluetoothRssi_RssiMonitoring {
            get {
                return ResourceManager.GetString("TagBluetoothRssi_RssiMonitoring", resourceCulture);
            }
        }
        
        public static string TagBluetoothRssi_Title {
            get {
                return ResourceManager.GetString("TagBluetoothRssi_Title", resourceCulture);
            }
        }
        
        public static string TagCustomFrames_Display_explanation {
            get {
                return ResourceManager.GetString("TagCustomFrames_Display_explanation", resourceCulture);
            }
        }
        
        public static string TagCustomFrames_Import {
            get {
                return ResourceManager.GetString("TagCustomFrames_Import", resourceCulture);
            }
        }
        
        public static string TagLoraFormatTranslate_Home {
            get {
                return ResourceManager.GetString("TagLoraFormatTranslate_Home", resourceCulture);
            }
        }
        
        public static string TagLoraFormatTranslate_Id {
            get {
                return ResourceManager.GetString("TagLoraFormatTranslate_Id", resourceCulture);
            }
        }
        
        public static string TagLoraFormatTranslate_nTrack {
            get {
                return ResourceManager.GetString("TagLoraFormatTranslate_nTrack", resourceCulture);
            }
        }
        
        public static string TagLoraFormatTranslate_Temp {
            get {
                return ResourceManager.GetString("TagLoraFormatTranslate_Temp", resourceCulture);
            }
        }
        
        public static string TagRoleTranslate_NonRouter {
            get {
                return ResourceManager.GetString("TagRoleTranslate_NonRouter", resourceCulture);
            }
        }
        
        public static string TagRoleTranslate_NonRouterAutoMode {
            get {
                return ResourceManager.GetString("TagRoleTranslate_NonRouterAutoMode", resourceCulture);
            }
        }
        
        public static string TagRoleTranslate_NonRouterLowLatency {
            get {
                return ResourceManager.GetString("TagRoleTranslate_NonRouterLowLatency", resourceCulture);
            }
        }
        
        public static string TagRoleTranslate_Router {
            get {
                return ResourceManager.GetString("TagRoleTranslate_Router", resourceCulture);
            }
        }
        
        public static string TagRoleTranslate_RouterAutoMode {
            get {
                return ResourceManager.GetString("TagRoleTranslate_RouterAutoMode", resourceCulture);
            }
        }
        
        public static string TagRoleTranslate_RouterLowLatency {
            get {
                return ResourceManager.GetString("TagRoleTranslate_RouterLowLatency", resourceCulture);
            }
        }
        
        public static string TagRoleTranslate_SimpleTag {
            get {
                return ResourceManager.GetString("TagRoleTranslate_SimpleTag", resourceCulture);
            }
        }
        
        public static string UcAdministration_tabTests {
            get {
                return ResourceManager.GetString("UcAdministration_tabTests", resourceCulture);
            }
        }
        
        public static string UcAdministration_tabUser {
            get {
                return ResourceManager.GetString("UcAdministration_tabUser", resourceCulture);
            }
        }
        
        public static string UcAdminUserManagement_btnAddUser_explain {
            get {
                return ResourceManager.GetString("UcAdminUserManagement_btnAddUser_explain", resourceCulture);
            }
        }
        
        public static string UcAdminUserManagement_btnAddUser_title {
            get {
                return ResourceManager.GetString("UcAdminUserManagement_btnAddUser_title", resourceCulture);
            }
        }
        
        public static string UcAdminUserManagement_btnAuthenticationService_explain {
            get {
                return ResourceManager.GetString("UcAdminUserManagement_btnAuthenticationService_explain", resourceCulture);
            }
        }
        
        public static string UcAdminUserManagement_btnAuthenticationService_title {
            get {
                return ResourceManager.GetString("UcAdminUserManagement_btnAuthenticationService_title", resourceCulture);
            }
        }
        
        public static string UcAdminUserManagement_btnDelete_Explain {
            get {
                return ResourceManager.GetString("UcAdminUserManagement_btnDelete_Explain", resourceCulture);
            }
        }
        
        public static string UcAdminUserManagement_btnFilter_explain {
            get {
                return ResourceManager.GetString("UcAdminUserManagement_btnFilter_explain", resourceCulture);
            }
        }
        
        public static string UcAdminUserManagement_btnFilter_title {
            get {
                return ResourceManager.GetString("UcAdminUserManagement_btnFilter_title", resourceCulture);
            }
        }
        
        public static string UcAdminUserManagement_DialogDelete_Question {
            get {
                return ResourceManager.GetString("UcAdminUserManagement_DialogDelete_Question", resourceCulture);
            }
        }
        
        public static string UcAdminUserManagement_DialogDelete_Title {
            get {
                return ResourceManager.GetString("UcAdminUserManagement_DialogDelete_Title", resourceCulture);
            }
        }
    }
}
