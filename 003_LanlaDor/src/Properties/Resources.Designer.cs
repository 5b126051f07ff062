namespace LanlaDor.Properties {
    using System;
    
    
    // Head of the strongly typed resource class whose members stand in Resources*.Designer.cs,
    // and the members of the keys the code reads that those pieces do not declare.
    // The strings stand in Resources.resx; the Logo* pictures are PNG files embedded beside it
    // (src/Resources/), read from the assembly.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LanlaDor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        private static System.Drawing.Bitmap getBitmap(string name) {
            System.IO.Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("LanlaDor.Resources." + name + ".png");
            return stream == null ? null : new System.Drawing.Bitmap(stream);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string BluetoothReloadCircleButton_explain {
            get {
                return ResourceManager.GetString("BluetoothReloadCircleButton_explain", resourceCulture);
            }
        }

        public static string BluetoothReloadCircleButton_title {
            get {
                return ResourceManager.GetString("BluetoothReloadCircleButton_title", resourceCulture);
            }
        }

        public static string BtnBleReload_NotifyUser {
            get {
                return ResourceManager.GetString("BtnBleReload_NotifyUser", resourceCulture);
            }
        }

        public static string ButtonConnectService_TooltipExplanation {
            get {
                return ResourceManager.GetString("ButtonConnectService_TooltipExplanation", resourceCulture);
            }
        }

        public static string ButtonConnectService_TooltipTitle {
            get {
                return ResourceManager.GetString("ButtonConnectService_TooltipTitle", resourceCulture);
            }
        }

        public static string ButtonOpenApplication_TooltipExplanation {
            get {
                return ResourceManager.GetString("ButtonOpenApplication_TooltipExplanation", resourceCulture);
            }
        }

        public static string ButtonOpenApplication_TooltipTitle {
            get {
                return ResourceManager.GetString("ButtonOpenApplication_TooltipTitle", resourceCulture);
            }
        }

        public static string ConfigurationProduction_SharedVersionError {
            get {
                return ResourceManager.GetString("ConfigurationProduction_SharedVersionError", resourceCulture);
            }
        }

        public static string DialogFactory_PasswordRequired {
            get {
                return ResourceManager.GetString("DialogFactory_PasswordRequired", resourceCulture);
            }
        }

        public static string DialogOkCancel_btnCancel {
            get {
                return ResourceManager.GetString("DialogOkCancel_btnCancel", resourceCulture);
            }
        }

        public static string DialogOkCancel_btnOk {
            get {
                return ResourceManager.GetString("DialogOkCancel_btnOk", resourceCulture);
            }
        }

        public static string DialogYesNo_btnNo {
            get {
                return ResourceManager.GetString("DialogYesNo_btnNo", resourceCulture);
            }
        }

        public static string DialogYesNo_btnYes {
            get {
                return ResourceManager.GetString("DialogYesNo_btnYes", resourceCulture);
            }
        }

        public static string DisplayLogForDatabase_BtnSave_TooltipExplanation {
            get {
                return ResourceManager.GetString("DisplayLogForDatabase_BtnSave_TooltipExplanation", resourceCulture);
            }
        }

        public static string DisplayLogForDatabase_BtnSave_TooltipTitle {
            get {
                return ResourceManager.GetString("DisplayLogForDatabase_BtnSave_TooltipTitle", resourceCulture);
            }
        }

        public static string DisplayLogForDatabase_BtnSelectAll_TooltipExplanation {
            get {
                return ResourceManager.GetString("DisplayLogForDatabase_BtnSelectAll_TooltipExplanation", resourceCulture);
            }
        }

        public static string DisplayLogForDatabase_BtnSelectAll_TooltipTitle {
            get {
                return ResourceManager.GetString("DisplayLogForDatabase_BtnSelectAll_TooltipTitle", resourceCulture);
            }
        }

        public static string DisplayUserInformation_llFirstName {
            get {
                return ResourceManager.GetString("DisplayUserInformation_llFirstName", resourceCulture);
            }
        }

        public static string DisplayUserInformation_llLastName {
            get {
                return ResourceManager.GetString("DisplayUserInformation_llLastName", resourceCulture);
            }
        }

        public static string DisplayUserInformation_llLogin {
            get {
                return ResourceManager.GetString("DisplayUserInformation_llLogin", resourceCulture);
            }
        }

        public static string DisplayUserInformation_llRole {
            get {
                return ResourceManager.GetString("DisplayUserInformation_llRole", resourceCulture);
            }
        }

        public static string Docu_Additionnal_Num {
            get {
                return ResourceManager.GetString("Docu_Additionnal_Num", resourceCulture);
            }
        }

        public static string Docu_Quick_Start_Guide_Device_Manager {
            get {
                return ResourceManager.GetString("Docu_Quick_Start_Guide_Device_Manager", resourceCulture);
            }
        }

        public static string Docu_Quick_Start_Guide_Device_Manager_Connector {
            get {
                return ResourceManager.GetString("Docu_Quick_Start_Guide_Device_Manager_Connector", resourceCulture);
            }
        }

        public static string EnuGender_Female {
            get {
                return ResourceManager.GetString("EnuGender_Female", resourceCulture);
            }
        }

        public static string EnuGender_Male {
            get {
                return ResourceManager.GetString("EnuGender_Male", resourceCulture);
            }
        }

        public static string EnuGender_Other {
            get {
                return ResourceManager.GetString("EnuGender_Other", resourceCulture);
            }
        }

        public static string Error_Base_Exception_Copy {
            get {
                return ResourceManager.GetString("Error_Base_Exception_Copy", resourceCulture);
            }
        }

        public static string Error_Base_External_Exception_Copy {
            get {
                return ResourceManager.GetString("Error_Base_External_Exception_Copy", resourceCulture);
            }
        }

        public static string Error_Connection_Controller_ConnFailed {
            get {
                return ResourceManager.GetString("Error_Connection_Controller_ConnFailed", resourceCulture);
            }
        }

        public static string Error_Connection_Controller_Unkown {
            get {
                return ResourceManager.GetString("Error_Connection_Controller_Unkown", resourceCulture);
            }
        }

        public static string Error_Core_Code12012 {
            get {
                return ResourceManager.GetString("Error_Core_Code12012", resourceCulture);
            }
        }

        public static string Error_Core_Code12014 {
            get {
                return ResourceManager.GetString("Error_Core_Code12014", resourceCulture);
            }
        }

        public static string Error_Core_CodeUnknown {
            get {
                return ResourceManager.GetString("Error_Core_CodeUnknown", resourceCulture);
            }
        }

        public static string Exception_tcpBluetooth_NullReferenceException {
            get {
                return ResourceManager.GetString("Exception_tcpBluetooth_NullReferenceException", resourceCulture);
            }
        }

        public static string Generic_Continue {
            get {
                return ResourceManager.GetString("Generic_Continue", resourceCulture);
            }
        }

        public static string Generic_Copy {
            get {
                return ResourceManager.GetString("Generic_Copy", resourceCulture);
            }
        }

        public static string Generic_Hello {
            get {
                return ResourceManager.GetString("Generic_Hello", resourceCulture);
            }
        }

        public static string Generic_Increment {
            get {
                return ResourceManager.GetString("Generic_Increment", resourceCulture);
            }
        }

        public static string Generic_Off {
            get {
                return ResourceManager.GetString("Generic_Off", resourceCulture);
            }
        }

        public static string Generic_On {
            get {
                return ResourceManager.GetString("Generic_On", resourceCulture);
            }
        }

        public static string Generic_Question_ToContinue {
            get {
                return ResourceManager.GetString("Generic_Question_ToContinue", resourceCulture);
            }
        }

        public static string Generic_Remove {
            get {
                return ResourceManager.GetString("Generic_Remove", resourceCulture);
            }
        }

        public static string Generic_Remove_Item {
            get {
                return ResourceManager.GetString("Generic_Remove_Item", resourceCulture);
            }
        }

        public static string Generic_Reset {
            get {
                return ResourceManager.GetString("Generic_Reset", resourceCulture);
            }
        }

        public static string Generic_Results {
            get {
                return ResourceManager.GetString("Generic_Results", resourceCulture);
            }
        }

        public static string Generic_Short_Maximum {
            get {
                return ResourceManager.GetString("Generic_Short_Maximum", resourceCulture);
            }
        }

        public static string Generic_Short_Minimum {
            get {
                return ResourceManager.GetString("Generic_Short_Minimum", resourceCulture);
            }
        }

        public static string Generic_Start {
            get {
                return ResourceManager.GetString("Generic_Start", resourceCulture);
            }
        }

        public static string Generic_Unknown {
            get {
                return ResourceManager.GetString("Generic_Unknown", resourceCulture);
            }
        }

        public static string Generic_operation_failed {
            get {
                return ResourceManager.GetString("Generic_operation_failed", resourceCulture);
            }
        }

        public static string Generic_operation_success {
            get {
                return ResourceManager.GetString("Generic_operation_success", resourceCulture);
            }
        }

        public static string Generic_result_non_available {
            get {
                return ResourceManager.GetString("Generic_result_non_available", resourceCulture);
            }
        }

        public static string Generic_result_unvalid_name {
            get {
                return ResourceManager.GetString("Generic_result_unvalid_name", resourceCulture);
            }
        }

        public static string Generic_result_unvalid_records {
            get {
                return ResourceManager.GetString("Generic_result_unvalid_records", resourceCulture);
            }
        }

        public static string Generic_result_valid_recods {
            get {
                return ResourceManager.GetString("Generic_result_valid_recods", resourceCulture);
            }
        }

        public static string InitGUI_TranslatedComment {
            get {
                return ResourceManager.GetString("InitGUI_TranslatedComment", resourceCulture);
            }
        }

        public static string MainWindow_ClosingApp {
            get {
                return ResourceManager.GetString("MainWindow_ClosingApp", resourceCulture);
            }
        }

        public static string MainWindow_ThanksForPlaying {
            get {
                return ResourceManager.GetString("MainWindow_ThanksForPlaying", resourceCulture);
            }
        }

        public static string MenuLeft_Button_About {
            get {
                return ResourceManager.GetString("MenuLeft_Button_About", resourceCulture);
            }
        }

        public static string MenuLeft_Button_Admin {
            get {
                return ResourceManager.GetString("MenuLeft_Button_Admin", resourceCulture);
            }
        }

        public static string MenuLeft_Button_ConnectedApp {
            get {
                return ResourceManager.GetString("MenuLeft_Button_ConnectedApp", resourceCulture);
            }
        }

        public static string MenuLeft_Button_Home {
            get {
                return ResourceManager.GetString("MenuLeft_Button_Home", resourceCulture);
            }
        }

        public static string MenuLeft_Button_MicroServices {
            get {
                return ResourceManager.GetString("MenuLeft_Button_MicroServices", resourceCulture);
            }
        }

        public static string MenuLeft_Button_Production {
            get {
                return ResourceManager.GetString("MenuLeft_Button_Production", resourceCulture);
            }
        }

        public static string MenuLeft_Button_Profile {
            get {
                return ResourceManager.GetString("MenuLeft_Button_Profile", resourceCulture);
            }
        }

        public static string MenuLeft_Button_Programmers {
            get {
                return ResourceManager.GetString("MenuLeft_Button_Programmers", resourceCulture);
            }
        }

        public static string MenuLeft_Button_Readers {
            get {
                return ResourceManager.GetString("MenuLeft_Button_Readers", resourceCulture);
            }
        }

        public static string MenuLeft_Button_Settings {
            get {
                return ResourceManager.GetString("MenuLeft_Button_Settings", resourceCulture);
            }
        }

        public static string MenuLeft_Button_Tags {
            get {
                return ResourceManager.GetString("MenuLeft_Button_Tags", resourceCulture);
            }
        }

        public static string MenuLeft_Button_Tools {
            get {
                return ResourceManager.GetString("MenuLeft_Button_Tools", resourceCulture);
            }
        }

        public static string MicroserviceConfiguration_cbbServiceType {
            get {
                return ResourceManager.GetString("MicroserviceConfiguration_cbbServiceType", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_NotDecimal {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_NotDecimal", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_NotHexadecimal {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_NotHexadecimal", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_TagsInformationsFirmwareTechno {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_TagsInformationsFirmwareTechno", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_TagsInformationsFirmwareVersion {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_TagsInformationsFirmwareVersion", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_TagsInformationsUpdateconfig {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_TagsInformationsUpdateconfig", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_UpdateIncrementalVariable {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_UpdateIncrementalVariable", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbLockPack {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbLockPack", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbLockPackExpected {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbLockPackExpected", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbLockPassword {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbLockPassword", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbLockPasswordExpected {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbLockPasswordExpected", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbLoraAppEui {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbLoraAppEui", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbLoraAppKeyFile {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbLoraAppKeyFile", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbLoraClass {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbLoraClass", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbNumberTag {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbNumberTag", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbOrderNumber {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbOrderNumber", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbOutputFilename {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbOutputFilename", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbOutputTagFile {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbOutputTagFile", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbQuuppaQspEntryFile {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbQuuppaQspEntryFile", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbQuuppaQspOutputFile {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbQuuppaQspOutputFile", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbStartId {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbStartId", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbVirtualMacAddressFile {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbVirtualMacAddressFile", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbWirepasClass {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbWirepasClass", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbWirepasNetworkChannel {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbWirepasNetworkChannel", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_ltbWirepasNetworkId {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_ltbWirepasNetworkId", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_swCustomEntries {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_swCustomEntries", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_swImportFile {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_swImportFile", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_swWirepasDecimal {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_swWirepasDecimal", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_swWirepasEnableRtls {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_swWirepasEnableRtls", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_switchLoraAppKeyInput {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_switchLoraAppKeyInput", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_switchVirtualMacAddress {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_switchVirtualMacAddress", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_tbLoggerInformations {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_tbLoggerInformations", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_tbTagEntries {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_tbTagEntries", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_tbTagGroupInfos {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_tbTagGroupInfos", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_tbTargetStateMachine {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_tbTargetStateMachine", resourceCulture);
            }
        }

        public static string UcWsProductionSerialInformations_tbUserSeralInformations {
            get {
                return ResourceManager.GetString("UcWsProductionSerialInformations_tbUserSeralInformations", resourceCulture);
            }
        }

        public static string UcWsProductionTagInformations_NotUpToDateMachines {
            get {
                return ResourceManager.GetString("UcWsProductionTagInformations_NotUpToDateMachines", resourceCulture);
            }
        }

        public static string UcWsProductionTagInformations_invalidFirstId {
            get {
                return ResourceManager.GetString("UcWsProductionTagInformations_invalidFirstId", resourceCulture);
            }
        }

        public static string UcWsProductionTagInformations_invalidProductionFile {
            get {
                return ResourceManager.GetString("UcWsProductionTagInformations_invalidProductionFile", resourceCulture);
            }
        }

        public static string UcWsProductionTagInformations_lblDesignation {
            get {
                return ResourceManager.GetString("UcWsProductionTagInformations_lblDesignation", resourceCulture);
            }
        }

        public static string UcWsProductionTagInformations_lblGlobalQuantity {
            get {
                return ResourceManager.GetString("UcWsProductionTagInformations_lblGlobalQuantity", resourceCulture);
            }
        }

        public static string UcWsProductionTagInformations_lblIdf {
            get {
                return ResourceManager.GetString("UcWsProductionTagInformations_lblIdf", resourceCulture);
            }
        }

        public static string UcWsProductionTagInformations_lblLineNumber {
            get {
                return ResourceManager.GetString("UcWsProductionTagInformations_lblLineNumber", resourceCulture);
            }
        }

        public static string UcWsProductionTagInformations_lblOfNumber {
            get {
                return ResourceManager.GetString("UcWsProductionTagInformations_lblOfNumber", resourceCulture);
            }
        }

        public static string UcWsProductionTagInformations_ltbFirstId {
            get {
                return ResourceManager.GetString("UcWsProductionTagInformations_ltbFirstId", resourceCulture);
            }
        }

        public static string UcWsProductionUpdateStateMachine_WaitingUpdateProductionMessage {
            get {
                return ResourceManager.GetString("UcWsProductionUpdateStateMachine_WaitingUpdateProductionMessage", resourceCulture);
            }
        }

        public static string UcWsProductionUserIdentification_BtnSignIn_InvalidLogin {
            get {
                return ResourceManager.GetString("UcWsProductionUserIdentification_BtnSignIn_InvalidLogin", resourceCulture);
            }
        }

        public static string UcWsProductionUserIdentification_BtnSignIn_InvalidUser {
            get {
                return ResourceManager.GetString("UcWsProductionUserIdentification_BtnSignIn_InvalidUser", resourceCulture);
            }
        }

        public static string UcWsProgrammerSelection_btnPreviousStep {
            get {
                return ResourceManager.GetString("UcWsProgrammerSelection_btnPreviousStep", resourceCulture);
            }
        }

        public static string UcWsProgrammerSelection_lblDescription {
            get {
                return ResourceManager.GetString("UcWsProgrammerSelection_lblDescription", resourceCulture);
            }
        }

        public static string UcWsProgrammerSelection_lblTitle {
            get {
                return ResourceManager.GetString("UcWsProgrammerSelection_lblTitle", resourceCulture);
            }
        }

        public static string UcWsStartQuickStart_btnCancelFunction {
            get {
                return ResourceManager.GetString("UcWsStartQuickStart_btnCancelFunction", resourceCulture);
            }
        }

        public static string UcWsStartQuickStart_btnDoSomethingProgrammers {
            get {
                return ResourceManager.GetString("UcWsStartQuickStart_btnDoSomethingProgrammers", resourceCulture);
            }
        }

        public static string UcWsStartQuickStart_btnDoSomethingReaders {
            get {
                return ResourceManager.GetString("UcWsStartQuickStart_btnDoSomethingReaders", resourceCulture);
            }
        }

        public static string UcWsStartQuickStart_btnDoSomethingTags {
            get {
                return ResourceManager.GetString("UcWsStartQuickStart_btnDoSomethingTags", resourceCulture);
            }
        }

        public static string UcWsStartQuickStart_lblDescription {
            get {
                return ResourceManager.GetString("UcWsStartQuickStart_lblDescription", resourceCulture);
            }
        }

        public static string UcWsStartQuickStart_lblHelloUser {
            get {
                return ResourceManager.GetString("UcWsStartQuickStart_lblHelloUser", resourceCulture);
            }
        }

        public static string UcWsTagFunctionSelection_lblDescription {
            get {
                return ResourceManager.GetString("UcWsTagFunctionSelection_lblDescription", resourceCulture);
            }
        }

        public static string UcWsTagFunctionSelection_lblTitle {
            get {
                return ResourceManager.GetString("UcWsTagFunctionSelection_lblTitle", resourceCulture);
            }
        }

        public static string UcWsUnderConstruction_lblBePatient {
            get {
                return ResourceManager.GetString("UcWsUnderConstruction_lblBePatient", resourceCulture);
            }
        }

        public static string UcWsUnderConstruction_lblUnderConstruction {
            get {
                return ResourceManager.GetString("UcWsUnderConstruction_lblUnderConstruction", resourceCulture);
            }
        }

        public static string UcWsUserGetInfos_btnAction_Next {
            get {
                return ResourceManager.GetString("UcWsUserGetInfos_btnAction_Next", resourceCulture);
            }
        }

        public static string UcWsUserGetInfos_cbbRole_displayLabel {
            get {
                return ResourceManager.GetString("UcWsUserGetInfos_cbbRole_displayLabel", resourceCulture);
            }
        }

        public static string UcWsUserGetInfos_m_firstName_displayLabel {
            get {
                return ResourceManager.GetString("UcWsUserGetInfos_m_firstName_displayLabel", resourceCulture);
            }
        }

        public static string UcWsUserGetInfos_m_lastName_displayLabel {
            get {
                return ResourceManager.GetString("UcWsUserGetInfos_m_lastName_displayLabel", resourceCulture);
            }
        }

        public static string UcWsUserGetLogin_InvalidInformation {
            get {
                return ResourceManager.GetString("UcWsUserGetLogin_InvalidInformation", resourceCulture);
            }
        }

        public static string UcWsUserGetLogin_btnAction_Next {
            get {
                return ResourceManager.GetString("UcWsUserGetLogin_btnAction_Next", resourceCulture);
            }
        }

        public static string UcWsUserGetLogin_lblDescription {
            get {
                return ResourceManager.GetString("UcWsUserGetLogin_lblDescription", resourceCulture);
            }
        }

        public static string UcWsUserGetLogin_lblTitle {
            get {
                return ResourceManager.GetString("UcWsUserGetLogin_lblTitle", resourceCulture);
            }
        }

        public static string UcWsUserGetLogin_login_displayLabel {
            get {
                return ResourceManager.GetString("UcWsUserGetLogin_login_displayLabel", resourceCulture);
            }
        }

        public static string UcWsUserGetLogin_passwordConfirm_displayLabel {
            get {
                return ResourceManager.GetString("UcWsUserGetLogin_passwordConfirm_displayLabel", resourceCulture);
            }
        }

        public static string UcWsUserGetLogin_password_displayLabel {
            get {
                return ResourceManager.GetString("UcWsUserGetLogin_password_displayLabel", resourceCulture);
            }
        }

        public static string btnOpenDocumentation_TooltipExplanation {
            get {
                return ResourceManager.GetString("btnOpenDocumentation_TooltipExplanation", resourceCulture);
            }
        }

        public static string btnOpenDocumentation_TooltipTitle {
            get {
                return ResourceManager.GetString("btnOpenDocumentation_TooltipTitle", resourceCulture);
            }
        }

        public static string lblTitleHardware_lblTitleHardware {
            get {
                return ResourceManager.GetString("lblTitleHardware_lblTitleHardware", resourceCulture);
            }
        }

        public static string lblTitleStateAndGroups_lblTitleStateAndGroups {
            get {
                return ResourceManager.GetString("lblTitleStateAndGroups_lblTitleStateAndGroups", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap LogoBluetooth {
            get {
                return getBitmap("LogoBluetooth");
            }
        }

        public static System.Drawing.Bitmap LogoLora {
            get {
                return getBitmap("LogoLora");
            }
        }

        public static System.Drawing.Bitmap LogoMqtt {
            get {
                return getBitmap("LogoMqtt");
            }
        }

        public static System.Drawing.Bitmap LogoNfc {
            get {
                return getBitmap("LogoNfc");
            }
        }

        public static System.Drawing.Bitmap LogoTools {
            get {
                return getBitmap("LogoTools");
            }
        }

        public static System.Drawing.Bitmap LogoWirepas {
            get {
                return getBitmap("LogoWirepas");
            }
        }
    }
}
