namespace LanlaDor.Properties {
    public partial class Resources {

        public static string UcUserSettings_btnQuitPage_explanation {
            get {
                return ResourceManager.GetString("UcUserSettings_btnQuitPage_explanation", resourceCulture);
            }
        }
        
        public static string UcUserSettings_btnQuitPage_title {
            get {
                return ResourceManager.GetString("UcUserSettings_btnQuitPage_title", resourceCulture);
            }
        }
        
        public static string UcUserSettings_btnSaveEnvironnement_explanation {
            get {
                return ResourceManager.GetString("UcUserSettings_btnSaveEnvironnement_explanation", resourceCulture);
            }
        }
        
        public static string UcUserSettings_btnSaveEnvironnement_title {
            get {
                return ResourceManager.GetString("UcUserSettings_btnSaveEnvironnement_title", resourceCulture);
            }
        }
        
        public static string UcUserSettings_btnSaveSettings_explanation {
            get {
                return ResourceManager.GetString("UcUserSettings_btnSaveSettings_explanation", resourceCulture);
            }
        }
        
        public static string UcUserSettings_btnSaveSettings_title {
            get {
                return ResourceManager.GetString("UcUserSettings_btnSaveSettings_title", resourceCulture);
            }
        }
        
        public static string UcUserSettings_BtnSharedFolder_Explanation {
            get {
                return ResourceManager.GetString("UcUserSettings_BtnSharedFolder_Explanation", resourceCulture);
            }
        }
        
        public static string UcUserSettings_BtnSharedFolder_Title {
            get {
                return ResourceManager.GetString("UcUserSettings_BtnSharedFolder_Title", resourceCulture);
            }
        }
        
        public static string UcUserSettings_LabelEnrollmentPort {
            get {
                return ResourceManager.GetString("UcUserSettings_LabelEnrollmentPort", resourceCulture);
            }
        }
        
        public static string UcUserSettings_LabelGateway {
            get {
                return ResourceManager.GetString("UcUserSettings_LabelGateway", resourceCulture);
            }
        }
        
        public static string UcUserSettings_LabelIpAdress {
            get {
                return ResourceManager.GetString("UcUserSettings_LabelIpAdress", resourceCulture);
            }
        }
        
        public static string UcUserSettings_labelList {
            get {
                return ResourceManager.GetString("UcUserSettings_labelList", resourceCulture);
            }
        }
        
        public static string UcUserSettings_labelListHttp {
            get {
                return ResourceManager.GetString("UcUserSettings_labelListHttp", resourceCulture);
            }
        }
        
        public static string UcUserSettings_lblTitlePage {
            get {
                return ResourceManager.GetString("UcUserSettings_lblTitlePage", resourceCulture);
            }
        }
        
        public static string UcUserSettings_NotifyUserNewBroker {
            get {
                return ResourceManager.GetString("UcUserSettings_NotifyUserNewBroker", resourceCulture);
            }
        }
        
        public static string UcUserSettings_title_delete_brokers {
            get {
                return ResourceManager.GetString("UcUserSettings_title_delete_brokers", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_add_mqtt_broker {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_add_mqtt_broker", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_add_mqtt_broker_explanation {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_add_mqtt_broker_explanation", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_btnApplyTheme {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_btnApplyTheme", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_clear_mqtt_broker {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_clear_mqtt_broker", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_clear_mqtt_broker_explanation {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_clear_mqtt_broker_explanation", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_colorBackground {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_colorBackground", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_colorBackgroundEmpty {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_colorBackgroundEmpty", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_colorHoverEffect {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_colorHoverEffect", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_colorLevelError {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_colorLevelError", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_colorLevelExceptions {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_colorLevelExceptions", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_colorLevelInformation {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_colorLevelInformation", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_colorTextInput {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_colorTextInput", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_colorTextMain {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_colorTextMain", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_colorTextSubtitle {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_colorTextSubtitle", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_colorTextWarning {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_colorTextWarning", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_ConfigDashboard {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_ConfigDashboard", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_ConfigDashboardItem {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_ConfigDashboardItem", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_delete_brokers {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_delete_brokers", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_DeviceManagerService {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_DeviceManagerService", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_DeviceManagerServiceMqttHostBroker {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_DeviceManagerServiceMqttHostBroker", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_GuiPreferences {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_GuiPreferences", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_HttpRequestUrl {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_HttpRequestUrl", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_MqttBrokerSubmit {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_MqttBrokerSubmit", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_PageHeader {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_PageHeader", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_SharedFolder {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_SharedFolder", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_StartupResolution {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_StartupResolution", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_UserPreference {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_UserPreference", resourceCulture);
            }
        }
        
        public static string UcUserSettings_UcDisplaySection_UserThemePreferences {
            get {
                return ResourceManager.GetString("UcUserSettings_UcDisplaySection_UserThemePreferences", resourceCulture);
            }
        }
        
        public static string UcWaitProcessEnded_WaitMessage {
            get {
                return ResourceManager.GetString("UcWaitProcessEnded_WaitMessage", resourceCulture);
            }
        }
        
        public static string UcWidgetLine_btnMoveDown_explanation {
            get {
                return ResourceManager.GetString("UcWidgetLine_btnMoveDown_explanation", resourceCulture);
            }
        }
        
        public static string UcWidgetLine_btnMoveDown_title {
            get {
                return ResourceManager.GetString("UcWidgetLine_btnMoveDown_title", resourceCulture);
            }
        }
        
        public static string UcWidgetLine_btnMoveUp_explanation {
            get {
                return ResourceManager.GetString("UcWidgetLine_btnMoveUp_explanation", resourceCulture);
            }
        }
        
        public static string UcWidgetLine_btnMoveUp_title {
            get {
                return ResourceManager.GetString("UcWidgetLine_btnMoveUp_title", resourceCulture);
            }
        }
        
        public static string UcWidgetLine_btnPin_explanation {
            get {
                return ResourceManager.GetString("UcWidgetLine_btnPin_explanation", resourceCulture);
            }
        }
        
        public static string UcWidgetLine_btnPin_title {
            get {
                return ResourceManager.GetString("UcWidgetLine_btnPin_title", resourceCulture);
            }
        }
        
        public static string UcWidgetLine_ucAddToFavorites {
            get {
                return ResourceManager.GetString("UcWidgetLine_ucAddToFavorites", resourceCulture);
            }
        }
        
        public static string UcWidgetLine_ucAddToFavorites_explanation {
            get {
                return ResourceManager.GetString("UcWidgetLine_ucAddToFavorites_explanation", resourceCulture);
            }
        }
        
        public static string UcWidgetLine_ucQuickStart {
            get {
                return ResourceManager.GetString("UcWidgetLine_ucQuickStart", resourceCulture);
            }
        }
        
        public static string UcWidgetLine_ucQuickStart_explanation {
            get {
                return ResourceManager.GetString("UcWidgetLine_ucQuickStart_explanation", resourceCulture);
            }
        }
        
        public static string UcWidgetTitle_btnUnpin {
            get {
                return ResourceManager.GetString("UcWidgetTitle_btnUnpin", resourceCulture);
            }
        }
        
        public static string UcWidgetTitle_btnUnpin_explanation {
            get {
                return ResourceManager.GetString("UcWidgetTitle_btnUnpin_explanation", resourceCulture);
            }
        }
        
        public static string UcWikiPage_About_documentations {
            get {
                return ResourceManager.GetString("UcWikiPage_About_documentations", resourceCulture);
            }
        }
        
        public static string UcWikiPage_About_licence {
            get {
                return ResourceManager.GetString("UcWikiPage_About_licence", resourceCulture);
            }
        }
        
        public static string UcWikiPage_About_presentation_text {
            get {
                return ResourceManager.GetString("UcWikiPage_About_presentation_text", resourceCulture);
            }
        }
        
        public static string UcWikiPage_About_Software {
            get {
                return ResourceManager.GetString("UcWikiPage_About_Software", resourceCulture);
            }
        }
        
        public static string UcWikiPage_About_supporteDescription {
            get {
                return ResourceManager.GetString("UcWikiPage_About_supporteDescription", resourceCulture);
            }
        }
        
        public static string UcWikiPage_About_supportedHardware {
            get {
                return ResourceManager.GetString("UcWikiPage_About_supportedHardware", resourceCulture);
            }
        }
        
        public static string UcWikiPage_About_title {
            get {
                return ResourceManager.GetString("UcWikiPage_About_title", resourceCulture);
            }
        }
        
        public static string UcWikiPage_About_versions {
            get {
                return ResourceManager.GetString("UcWikiPage_About_versions", resourceCulture);
            }
        }
        
        public static string UcWikiPage_Help_Title {
            get {
                return ResourceManager.GetString("UcWikiPage_Help_Title", resourceCulture);
            }
        }
        
        public static string UcWikiPage_Programmer_Empty_Page {
            get {
                return ResourceManager.GetString("UcWikiPage_Programmer_Empty_Page", resourceCulture);
            }
        }
        
        public static string UcWikiPage_Programmer_Empty_Presentation {
            get {
                return ResourceManager.GetString("UcWikiPage_Programmer_Empty_Presentation", resourceCulture);
            }
        }
        
        public static string UcWikiPage_Programmer_Explain_Empty_Page {
            get {
                return ResourceManager.GetString("UcWikiPage_Programmer_Explain_Empty_Page", resourceCulture);
            }
        }
        
        public static string UcWikiPage_Programmer_How_Start_Programmer {
            get {
                return ResourceManager.GetString("UcWikiPage_Programmer_How_Start_Programmer", resourceCulture);
            }
        }
        
        public static string UcWikiPage_Supported_Programmers {
            get {
                return ResourceManager.GetString("UcWikiPage_Supported_Programmers", resourceCulture);
            }
        }
        
        public static string UcWikiPage_Supported_Readers {
            get {
                return ResourceManager.GetString("UcWikiPage_Supported_Readers", resourceCulture);
            }
        }
        
        public static string UcWikiPage_Supported_Tags {
            get {
                return ResourceManager.GetString("UcWikiPage_Supported_Tags", resourceCulture);
            }
        }
        
        public static string UcWirepasDashboard_BtnConnectMs_Explanation {
            get {
                return ResourceManager.GetString("UcWirepasDashboard_BtnConnectMs_Explanation", resourceCulture);
            }
        }
        
        public static string UcWirepasDashboard_BtnConnectMs_Title {
            get {
                return ResourceManager.GetString("UcWirepasDashboard_BtnConnectMs_Title", resourceCulture);
            }
        }
        
        public static string UcWirepasDashboard_Cannot_add_topic {
            get {
                return ResourceManager.GetString("UcWirepasDashboard_Cannot_add_topic", resourceCulture);
            }
        }
        
        public static string UcWirepasDashboard_Cannot_remove_topic {
            get {
                return ResourceManager.GetString("UcWirepasDashboard_Cannot_remove_topic", resourceCulture);
            }
        }
        
        public static string UcWirepasDashboard_sectionDashboadWirepas {
            get {
                return ResourceManager.GetString("UcWirepasDashboard_sectionDashboadWirepas", resourceCulture);
            }
        }
        
        public static string UcWirepasDashboard_Succes_add_topic {
            get {
                return ResourceManager.GetString("UcWirepasDashboard_Succes_add_topic", resourceCulture);
            }
        }
        
        public static string UcWirepasDashboard_Succes_remove_topic {
            get {
                return ResourceManager.GetString("UcWirepasDashboard_Succes_remove_topic", resourceCulture);
            }
        }
        
        public static string UcWirepasDashboard_TbHostname {
            get {
                return ResourceManager.GetString("UcWirepasDashboard_TbHostname", resourceCulture);
            }
        }
        
        public static string UcWirepasDashboard_TbPort {
            get {
                return ResourceManager.GetString("UcWirepasDashboard_TbPort", resourceCulture);
            }
        }
        
        public static string UcWirepasDashboard_wTitle {
            get {
                return ResourceManager.GetString("UcWirepasDashboard_wTitle", resourceCulture);
            }
        }
        
        public static string UcWirepasPublisher_GatewayId {
            get {
                return ResourceManager.GetString("UcWirepasPublisher_GatewayId", resourceCulture);
            }
        }
        
        public static string UcWirepasPublisher_section_title {
            get {
                return ResourceManager.GetString("UcWirepasPublisher_section_title", resourceCulture);
            }
        }
        
        public static string UcWirepasPublisher_SinkId {
            get {
                return ResourceManager.GetString("UcWirepasPublisher_SinkId", resourceCulture);
            }
        }
        
        public static string UcWirepasPublisher_TagId {
            get {
                return ResourceManager.GetString("UcWirepasPublisher_TagId", resourceCulture);
            }
        }
        
        public static string UcWirepasPublisher_title {
            get {
                return ResourceManager.GetString("UcWirepasPublisher_title", resourceCulture);
            }
        }
        
        public static string UcWsApplicationSelection_btnPreviousStep {
            get {
                return ResourceManager.GetString("UcWsApplicationSelection_btnPreviousStep", resourceCulture);
            }
        }
        
        public static string UcWsApplicationSelection_DeviceMannagerConnector_Description {
            get {
                return ResourceManager.GetString("UcWsApplicationSelection_DeviceMannagerConnector_Description", resourceCulture);
            }
        }
        
        public static string UcWsApplicationSelection_DeviceMannagerService_Description {
            get {
                return ResourceManager.GetString("UcWsApplicationSelection_DeviceMannagerService_Description", resourceCulture);
            }
        }
        
        public static string UcWsApplicationSelection_lblDescription {
            get {
                return ResourceManager.GetString("UcWsApplicationSelection_lblDescription", resourceCulture);
            }
        }
        
        public static string UcWsApplicationSelection_lblTitle {
            get {
                return ResourceManager.GetString("UcWsApplicationSelection_lblTitle", resourceCulture);
            }
        }
        
        public static string UcWsDefaultFactoryTechnoSelect_cbbTagVersion {
            get {
                return ResourceManager.GetString("UcWsDefaultFactoryTechnoSelect_cbbTagVersion", resourceCulture);
            }
        }
        
        public static string UcWsDefaultFactoryTechnoSelect_cbbTechno {
            get {
                return ResourceManager.GetString("UcWsDefaultFactoryTechnoSelect_cbbTechno", resourceCulture);
            }
        }
        
        public static string UcWsDefaultFactoryTechnoSelect_cbbType {
            get {
                return ResourceManager.GetString("UcWsDefaultFactoryTechnoSelect_cbbType", resourceCulture);
            }
        }
        
        public static string UcWsDefaultFactoryTechnoSelect_lblDescription {
            get {
                return ResourceManager.GetString("UcWsDefaultFactoryTechnoSelect_lblDescription", resourceCulture);
            }
        }
        
        public static string UcWsErrorOccurs_lblErrorTitle {
            get {
                return ResourceManager.GetString("UcWsErrorOccurs_lblErrorTitle", resourceCulture);
            }
        }
        
        public static string UcWsErrorOccurs_Text_AssociatedMessage {
            get {
                return ResourceManager.GetString("UcWsErrorOccurs_Text_AssociatedMessage", resourceCulture);
            }
        }
        
        public static string UcWsErrorOccurs_Text_ErrorCode {
            get {
                return ResourceManager.GetString("UcWsErrorOccurs_Text_ErrorCode", resourceCulture);
            }
        }
        
        public static string UcWsPreConfigureHardware_btnCancelFunction {
            get {
                return ResourceManager.GetString("UcWsPreConfigureHardware_btnCancelFunction", resourceCulture);
            }
        }
        
        public static string UcWsPreConfigureHardware_lblDescription {
            get {
                return ResourceManager.GetString("UcWsPreConfigureHardware_lblDescription", resourceCulture);
            }
        }
        
        public static string UcWsPreConfigureHardware_lblHelloUser {
            get {
                return ResourceManager.GetString("UcWsPreConfigureHardware_lblHelloUser", resourceCulture);
            }
        }
        
        public static string UcWsPreConfigureHardware_ReportCoreConfigurationError {
            get {
                return ResourceManager.GetString("UcWsPreConfigureHardware_ReportCoreConfigurationError", resourceCulture);
            }
        }
        
        public static string UcWsProductionAskFunction_btnConfigureProduction {
            get {
                return ResourceManager.GetString("UcWsProductionAskFunction_btnConfigureProduction", resourceCulture);
            }
        }
        
        public static string UcWsProductionAskFunction_btnMassProduction {
            get {
                return ResourceManager.GetString("UcWsProductionAskFunction_btnMassProduction", resourceCulture);
            }
        }
        
        public static string UcWsProductionAskFunction_btnMergeFileView {
            get {
                return ResourceManager.GetString("UcWsProductionAskFunction_btnMergeFileView", resourceCulture);
            }
        }
        
        public static string UcWsProductionAskFunction_btnQuickLogView {
            get {
                return ResourceManager.GetString("UcWsProductionAskFunction_btnQuickLogView", resourceCulture);
            }
        }
        
        public static string UcWsProductionAskFunction_btnRedoProduction {
            get {
                return ResourceManager.GetString("UcWsProductionAskFunction_btnRedoProduction", resourceCulture);
            }
        }
        
        public static string UcWsProductionAskFunction_btnStatisticsView {
            get {
                return ResourceManager.GetString("UcWsProductionAskFunction_btnStatisticsView", resourceCulture);
            }
        }
        
        public static string UcWsProductionCycleSpecific_cbbHardwareSelect {
            get {
                return ResourceManager.GetString("UcWsProductionCycleSpecific_cbbHardwareSelect", resourceCulture);
            }
        }
        
        public static string UcWsProductionCycleSpecific_Delete_TagType_Text {
            get {
                return ResourceManager.GetString("UcWsProductionCycleSpecific_Delete_TagType_Text", resourceCulture);
            }
        }
        
        public static string UcWsProductionCycleSpecific_DeleteAll_TagType_Text {
            get {
                return ResourceManager.GetString("UcWsProductionCycleSpecific_DeleteAll_TagType_Text", resourceCulture);
            }
        }
        
        public static string UcWsProductionCycleSpecific_lblCycleSpecific {
            get {
                return ResourceManager.GetString("UcWsProductionCycleSpecific_lblCycleSpecific", resourceCulture);
            }
        }
        
        public static string UcWsProductionCycleSpecific_llvTagTypes {
            get {
                return ResourceManager.GetString("UcWsProductionCycleSpecific_llvTagTypes", resourceCulture);
            }
        }
        
        public static string UcWsProductionCycleSpecific_swTagBuzzer {
            get {
                return ResourceManager.GetString("UcWsProductionCycleSpecific_swTagBuzzer", resourceCulture);
            }
        }
        
        public static string UcWsProductionCycleSpecific_swTagEN12830 {
            get {
                return ResourceManager.GetString("UcWsProductionCycleSpecific_swTagEN12830", resourceCulture);
            }
        }
        
        public static string UcWsProductionCycleSpecific_swTagLed {
            get {
                return ResourceManager.GetString("UcWsProductionCycleSpecific_swTagLed", resourceCulture);
            }
        }
        
        public static string UcWsProductionCycleSpecific_tbTagAdditionnalInformations {
            get {
                return ResourceManager.GetString("UcWsProductionCycleSpecific_tbTagAdditionnalInformations", resourceCulture);
            }
        }
        
        public static string UcWsProductionCycleSpecific_tbTagConfigInput {
            get {
                return ResourceManager.GetString("UcWsProductionCycleSpecific_tbTagConfigInput", resourceCulture);
            }
        }
        
        public static string UcWsProductionCycleSpecific_tbTagOptions {
            get {
                return ResourceManager.GetString("UcWsProductionCycleSpecific_tbTagOptions", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_btnLoraAppEuiRandom_Explanation {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_btnLoraAppEuiRandom_Explanation", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_btnLoraAppEuiRandom_Title {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_btnLoraAppEuiRandom_Title", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_btnOpenFolder_explain {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_btnOpenFolder_explain", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_btnOpenFolder_title {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_btnOpenFolder_title", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_btnStartProduction {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_btnStartProduction", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_btnTagsIdsExport_explain {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_btnTagsIdsExport_explain", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_btnTagsIdsExport_title {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_btnTagsIdsExport_title", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_cbbExistingConfigurationEntries {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_cbbExistingConfigurationEntries", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_cbbExistingStatesMachinesEntries {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_cbbExistingStatesMachinesEntries", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_cbbWirepasHardwareFormat {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_cbbWirepasHardwareFormat", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_cbbWirepasSensor {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_cbbWirepasSensor", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_cbbWirepasTagRole {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_cbbWirepasTagRole", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_CommandInfos {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_CommandInfos", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_error_characters {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_error_characters", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_error_generic {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_error_generic", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_error_ltbIncrementalFix_Length {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_error_ltbIncrementalFix_Length", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_error_ltbNumberTag {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_error_ltbNumberTag", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_error_ltbNumberTag_Positive {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_error_ltbNumberTag_Positive", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_error_ltbNumberTag_TooMuch {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_error_ltbNumberTag_TooMuch", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_error_NotEnoughVitualMacAddress {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_error_NotEnoughVitualMacAddress", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_ExpectedRange {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ExpectedRange", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_ExpectedType {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ExpectedType", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_freeUserEntry {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_freeUserEntry", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_incrementalSpecific_invalid {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_incrementalSpecific_invalid", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_incrementalSpecific_noBleName {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_incrementalSpecific_noBleName", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_incrementalSpecific_noEddystoneIncrement {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_incrementalSpecific_noEddystoneIncrement", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_incrementalSpecific_noiBeaconIncrement {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_incrementalSpecific_noiBeaconIncrement", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_incrementalSpecific_noLoraName {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_incrementalSpecific_noLoraName", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_incrementalSpecific_noQuuppaName {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_incrementalSpecific_noQuuppaName", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_incrementalSpecific_noWirepasId {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_incrementalSpecific_noWirepasId", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_InvalidHardwareSelected {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_InvalidHardwareSelected", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_InvalidHexadecimalFormat {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_InvalidHexadecimalFormat", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_lfiImportFile {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_lfiImportFile", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_lfiRedoFile {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_lfiRedoFile", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_lswActivateManufacturer {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_lswActivateManufacturer", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_lswIncrementalFixPrefix {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_lswIncrementalFixPrefix", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_lswIncrementManufacturer {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_lswIncrementManufacturer", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_ltbCustomer {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbCustomer", resourceCulture);
            }
        }
        
        public static string UcWsProductionSerialInformations_ltbIncrementalFix {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbIncrementalFix", resourceCulture);
            }
        }
    }
}
