namespace LanlaDor.Properties {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    public partial class Resources {
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Major.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbMajor {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbMajor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Major / Minor.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbMajorMinor {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbMajorMinor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manufacturer Data.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbManufacturerData {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbManufacturerData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manufacturer ID.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbManufacturerId {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbManufacturerId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Minor.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbMinor {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbMinor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mode.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbMode {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Movement sensor to send a Lattitude/Longitude frame.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbMovLat {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbMovLat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Movement Sensor.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbMovSensorPeriodic {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbMovSensorPeriodic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Name (max 18 car).
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbName {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IT1 Frames.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbNbITFrames {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbNbITFrames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Network Channel.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbNetworkChannel {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbNetworkChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Network ID.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbNetworkID {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbNetworkID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à NFC Fast connect enable.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbNfcFastConnectEnable {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbNfcFastConnectEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fast Connect time.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbNfcFastConnectTime {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbNfcFastConnectTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à NID.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbNid {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbNid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Node Role.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbNodeRole {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbNodeRole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Node Role Flag.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbNodeRoleFlag {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbNodeRoleFlag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Null Sensor Frame if the sensors do not produce new data.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbNullSensorFrame {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbNullSensorFrame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Period.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbPeriod {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pir Sense Lvl.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbPirSenseLvl {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbPirSenseLvl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Power.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbPower {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Power Class.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbPowerClass {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbPowerClass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Power.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbPowerLora {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbPowerLora", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Proxi IR Period.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbProxiIrPeriod {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbProxiIrPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à RTLS.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbRtls {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbRtls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sensor Edge 1.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbSensorEdge1 {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbSensorEdge1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sensor Edge 2.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbSensorEdge2 {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbSensorEdge2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sensor mesurement period.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbSensorMeasurementPeriod {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbSensorMeasurementPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sensor Threshold 1.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbSensorThreshold01 {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbSensorThreshold01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sensor Threshold 2.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbSensorThreshold02 {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbSensorThreshold02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Simultaneous Sensor.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbSimultaneousSensor {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbSimultaneousSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Storage LS.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbStorageLS {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbStorageLS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tag Address.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbTagAddress {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbTagAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Time Difference Range Mode.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbTdRangeMode {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbTdRangeMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Techno.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbTechno {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbTechno", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temperature Sensor.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbTempSensorPeriodic {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbTempSensorPeriodic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tx Channel.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbTxChannel {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbTxChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à UUID.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbUUID {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbUUID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à BLE Additionnal Frame (update only).
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbV100WleAdd {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbV100WleAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à BLE Enable.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbV100WleBleEn {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbV100WleBleEn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à BLE Channel.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbV100WleChan {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbV100WleChan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Network class (auto overwritte).
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbV100WleClass {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbV100WleClass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Network id.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbV100WleId {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbV100WleId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Magnetic sensor to send a Lattitude frame.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbV100WleMagLat {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbV100WleMagLat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Movement sensor to send a Lattitude frame.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbV100WleMovLat {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbV100WleMovLat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pmax (dbm).
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbV100WlePmax {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbV100WlePmax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pmin (dbm).
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbV100WlePmin {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbV100WlePmin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Network type role (auto overwritte : 0 Sink / 1 Relay / 2 Sens).
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbV100WleRole {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbV100WleRole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sensor threshold.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbV100WleThreshold {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbV100WleThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tx class.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbV101WleClass {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbV101WleClass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Temperature threshold.
        /// </summary>
        public static string UcTagBleConfigureNfc_ltbV200WleThreshold {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_ltbV200WleThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rejected Tag.
        /// </summary>
        public static string UcTagBleConfigureNfc_RejectedTag {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_RejectedTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Data Logger parameters.
        /// </summary>
        public static string UcTagBleConfigureNfc_sectionDataLogger {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_sectionDataLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parameters.
        /// </summary>
        public static string UcTagBleConfigureNfc_sectionParameters {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_sectionParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Security.
        /// </summary>
        public static string UcTagBleConfigureNfc_sectionSecurity {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_sectionSecurity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tag not read.
        /// </summary>
        public static string UcTagBleConfigureNfc_TagNotReaded {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_TagNotReaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unexpected Tag.
        /// </summary>
        public static string UcTagBleConfigureNfc_UnexpectedTag {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_UnexpectedTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Advanced configuration.
        /// </summary>
        public static string UcTagBleConfigureNfc_wTitle {
            get {
                return ResourceManager.GetString("UcTagBleConfigureNfc_wTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à TAGINFO.
        /// </summary>
        public static string UcTagBleConnect_BtnRetryTagInfo_Explanation {
            get {
                return ResourceManager.GetString("UcTagBleConnect_BtnRetryTagInfo_Explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retry Tag Info.
        /// </summary>
        public static string UcTagBleConnect_BtnRetryTagInfo_Title {
            get {
                return ResourceManager.GetString("UcTagBleConnect_BtnRetryTagInfo_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SAVERESPONSE.
        /// </summary>
        public static string UcTagBleConnect_BtnSaveResponse_Explanation {
            get {
                return ResourceManager.GetString("UcTagBleConnect_BtnSaveResponse_Explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Save Response.
        /// </summary>
        public static string UcTagBleConnect_BtnSaveResponse_Title {
            get {
                return ResourceManager.GetString("UcTagBleConnect_BtnSaveResponse_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Firmware Version.
        /// </summary>
        public static string UcTagBleConnect_LblFwVersion {
            get {
                return ResourceManager.GetString("UcTagBleConnect_LblFwVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MAC address :.
        /// </summary>
        public static string UcTagBleConnect_LblMacAddress {
            get {
                return ResourceManager.GetString("UcTagBleConnect_LblMacAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tag format :.
        /// </summary>
        public static string UcTagBleConnect_LblTagFormat {
            get {
                return ResourceManager.GetString("UcTagBleConnect_LblTagFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tag password :.
        /// </summary>
        public static string UcTagBleConnect_LbPassword {
            get {
                return ResourceManager.GetString("UcTagBleConnect_LbPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enter tag password (optionnal).
        /// </summary>
        public static string UcTagBleConnect_LbtArgument {
            get {
                return ResourceManager.GetString("UcTagBleConnect_LbtArgument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à None.
        /// </summary>
        public static string UcTagBleConnect_NoOption {
            get {
                return ResourceManager.GetString("UcTagBleConnect_NoOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Data Logger.
        /// </summary>
        public static string UcTagBleConnect_SectionDataLogger {
            get {
                return ResourceManager.GetString("UcTagBleConnect_SectionDataLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Diagnostics.
        /// </summary>
        public static string UcTagBleConnect_SectionDiag {
            get {
                return ResourceManager.GetString("UcTagBleConnect_SectionDiag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Options.
        /// </summary>
        public static string UcTagBleConnect_SectionOptions {
            get {
                return ResourceManager.GetString("UcTagBleConnect_SectionOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Result.
        /// </summary>
        public static string UcTagBleConnect_SectionResult {
            get {
                return ResourceManager.GetString("UcTagBleConnect_SectionResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à TAG INFOS.
        /// </summary>
        public static string UcTagBleConnect_SectionTagInfo {
            get {
                return ResourceManager.GetString("UcTagBleConnect_SectionTagInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tag connection.
        /// </summary>
        public static string UcTagBleConnect_Title {
            get {
                return ResourceManager.GetString("UcTagBleConnect_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tag Informations.
        /// </summary>
        public static string UcTagBleDisplayInformations_Title {
            get {
                return ResourceManager.GetString("UcTagBleDisplayInformations_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Raw mode configuration.
        /// </summary>
        public static string UcTagBleRawConfigureNfc_wTitle {
            get {
                return ResourceManager.GetString("UcTagBleRawConfigureNfc_wTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change Component (COMPONENT).
        /// </summary>
        public static string UcTagConfigureNfc_cbtnCustomComponent {
            get {
                return ResourceManager.GetString("UcTagConfigureNfc_cbtnCustomComponent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Use to select another tag component.
        /// </summary>
        public static string UcTagConfigureNfc_cbtnCustomComponent_explanation {
            get {
                return ResourceManager.GetString("UcTagConfigureNfc_cbtnCustomComponent_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do you want to delete Tag : ?.
        /// </summary>
        public static string UcTagDisplay_DialogDelete_Question {
            get {
                return ResourceManager.GetString("UcTagDisplay_DialogDelete_Question", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Deleting Tag.
        /// </summary>
        public static string UcTagDisplay_DialogDelete_Title {
            get {
                return ResourceManager.GetString("UcTagDisplay_DialogDelete_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Average.
        /// </summary>
        public static string UcTagHistory_Average {
            get {
                return ResourceManager.GetString("UcTagHistory_Average", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à LAST RECORDS.
        /// </summary>
        public static string UcTagHistory_lblLastRecords {
            get {
                return ResourceManager.GetString("UcTagHistory_lblLastRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à MEASUREMENT HISTORY LIST.
        /// </summary>
        public static string UcTagHistory_lblMeasurementHistory {
            get {
                return ResourceManager.GetString("UcTagHistory_lblMeasurementHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à STATISTICs.
        /// </summary>
        public static string UcTagHistory_lblstatistics {
            get {
                return ResourceManager.GetString("UcTagHistory_lblstatistics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max value.
        /// </summary>
        public static string UcTagHistory_MaxValue {
            get {
                return ResourceManager.GetString("UcTagHistory_MaxValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min Value.
        /// </summary>
        public static string UcTagHistory_MinValue {
            get {
                return ResourceManager.GetString("UcTagHistory_MinValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Stdev.
        /// </summary>
        public static string UcTagHistory_Stdev {
            get {
                return ResourceManager.GetString("UcTagHistory_Stdev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Advanced measurement history.
        /// </summary>
        public static string UcTagHistory_Title {
            get {
                return ResourceManager.GetString("UcTagHistory_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à AVAILABLE SENSORS.
        /// </summary>
        public static string UcTagLoRaSensors_AvailableSensors {
            get {
                return ResourceManager.GetString("UcTagLoRaSensors_AvailableSensors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add Sensor (SENSOR).
        /// </summary>
        public static string UcTagLoRaSensors_btnAddSensor {
            get {
                return ResourceManager.GetString("UcTagLoRaSensors_btnAddSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Use to add sensor.
        /// </summary>
        public static string UcTagLoRaSensors_btnAddSensor_explain {
            get {
                return ResourceManager.GetString("UcTagLoRaSensors_btnAddSensor_explain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sensor LoRa (V1.0.0) already exist in configuration.
        /// </summary>
        public static string UcTagLoRaSensors_sensor_already_exist {
            get {
                return ResourceManager.GetString("UcTagLoRaSensors_sensor_already_exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sensor n° :.
        /// </summary>
        public static string UcTagLoRaSensors_Sensor_N {
            get {
                return ResourceManager.GetString("UcTagLoRaSensors_Sensor_N", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Controller (Check State).
        /// </summary>
        public static string UcTagNfcLocker_btnCheckState {
            get {
                return ResourceManager.GetString("UcTagNfcLocker_btnCheckState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Use to check if NFC SE has been verrouilled.
        /// </summary>
        public static string UcTagNfcLocker_btnCheckState_explanation {
            get {
                return ResourceManager.GetString("UcTagNfcLocker_btnCheckState_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Secure Element (LOCK).
        /// </summary>
        public static string UcTagNfcLocker_btnSecureElement {
            get {
                return ResourceManager.GetString("UcTagNfcLocker_btnSecureElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Use to verrou NFC SE.
        /// </summary>
        public static string UcTagNfcLocker_btnSecureElement_explanation {
            get {
                return ResourceManager.GetString("UcTagNfcLocker_btnSecureElement_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à CONTROLLER.
        /// </summary>
        public static string UcTagNfcLocker_SectionController {
            get {
                return ResourceManager.GetString("UcTagNfcLocker_SectionController", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à NFC SE PASSWORD MANAGEMENT.
        /// </summary>
        public static string UcTagNfcLocker_SectionPasswordManagement {
            get {
                return ResourceManager.GetString("UcTagNfcLocker_SectionPasswordManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à NFC SE Locker.
        /// </summary>
        public static string UcTagNfcLocker_wTitle {
            get {
                return ResourceManager.GetString("UcTagNfcLocker_wTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Advanced configuration.
        /// </summary>
        public static string UcTagRawBleConfigureNfc_sectionParameters {
            get {
                return ResourceManager.GetString("UcTagRawBleConfigureNfc_sectionParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add all Sensors (ADD).
        /// </summary>
        public static string UcTagsController_btnAddToAll {
            get {
                return ResourceManager.GetString("UcTagsController_btnAddToAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Use to aggregate all of selected tag.
        /// </summary>
        public static string UcTagsController_btnAddToAll_Explanation {
            get {
                return ResourceManager.GetString("UcTagsController_btnAddToAll_Explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Device Connect (GO).
        /// </summary>
        public static string UcTagsController_btnConnectTag {
            get {
                return ResourceManager.GetString("UcTagsController_btnConnectTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Use to display tag information.
        /// </summary>
        public static string UcTagsController_btnConnectTag_Explanation {
            get {
                return ResourceManager.GetString("UcTagsController_btnConnectTag_Explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete Device (DEL).
        /// </summary>
        public static string UcTagsController_btnDeleteTag {
            get {
                return ResourceManager.GetString("UcTagsController_btnDeleteTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Use to delete selected tag.
        /// </summary>
        public static string UcTagsController_btnDeleteTag_Explanation {
            get {
                return ResourceManager.GetString("UcTagsController_btnDeleteTag_Explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display measurement (DISPLAY).
        /// </summary>
        public static string UcTagsController_btnDisplayHistory {
            get {
                return ResourceManager.GetString("UcTagsController_btnDisplayHistory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You can visualize hitorical. of selected tag.
        /// </summary>
        public static string UcTagsController_btnDisplayHistory_Explanation {
            get {
                return ResourceManager.GetString("UcTagsController_btnDisplayHistory_Explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display Tag (MAIN).
        /// </summary>
        public static string UcTagsController_btnDisplayMainInformation {
            get {
                return ResourceManager.GetString("UcTagsController_btnDisplayMainInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Allow you to display selected tag information.
        /// </summary>
        public static string UcTagsController_btnDisplayMainInformation_Explanation {
            get {
                return ResourceManager.GetString("UcTagsController_btnDisplayMainInformation_Explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Data Logger download (DOWNLOAD).
        /// </summary>
        public static string UcTagsController_btnDownloadDatalogger {
            get {
                return ResourceManager.GetString("UcTagsController_btnDownloadDatalogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Use to download datalogger.
        /// </summary>
        public static string UcTagsController_btnDownloadDatalogger_Explanation {
            get {
                return ResourceManager.GetString("UcTagsController_btnDownloadDatalogger_Explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à AVAILABLE TAGS.
        /// </summary>
        public static string UcTagsDisplay_lblTitle {
            get {
                return ResourceManager.GetString("UcTagsDisplay_lblTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chip ID :.
        /// </summary>
        public static string UcTBleChipInfosNfc_ChipID {
            get {
                return ResourceManager.GetString("UcTBleChipInfosNfc_ChipID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chip size :.
        /// </summary>
        public static string UcTBleChipInfosNfc_ChipSize {
            get {
                return ResourceManager.GetString("UcTBleChipInfosNfc_ChipSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chip informations.
        /// </summary>
        public static string UcTBleChipInfosNfc_wTitle {
            get {
                return ResourceManager.GetString("UcTBleChipInfosNfc_wTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration saving.
        /// </summary>
        public static string UcTBleConfigureNfc_DialogSave_Title {
            get {
                return ResourceManager.GetString("UcTBleConfigureNfc_DialogSave_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Saving configuration for selected tag?.
        /// </summary>
        public static string UcTBleConfigureNfc_DialogSaveOne_Question {
            get {
                return ResourceManager.GetString("UcTBleConfigureNfc_DialogSaveOne_Question", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Saving configuration for all selected tags?.
        /// </summary>
        public static string UcTBleConfigureNfc_DialogSaveZero_Question {
            get {
                return ResourceManager.GetString("UcTBleConfigureNfc_DialogSaveZero_Question", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Checking tag configuration....
        /// </summary>
        public static string UcTBleEnableDisable_CheckingConfiguration {
            get {
                return ResourceManager.GetString("UcTBleEnableDisable_CheckingConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reading retry.
        /// </summary>
        public static string UcTBleEnableDisable_ReadingRetry {
            get {
                return ResourceManager.GetString("UcTBleEnableDisable_ReadingRetry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reading tag.
        /// </summary>
        public static string UcTBleEnableDisable_ReadingTag {
            get {
                return ResourceManager.GetString("UcTBleEnableDisable_ReadingTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reading tag completed....
        /// </summary>
        public static string UcTBleEnableDisable_ReadingTagComplete {
            get {
                return ResourceManager.GetString("UcTBleEnableDisable_ReadingTagComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ACTIONNER.
        /// </summary>
        public static string UcTBleEnableDisable_SectionActionner {
            get {
                return ResourceManager.GetString("UcTBleEnableDisable_SectionActionner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à TAG STATE.
        /// </summary>
        public static string UcTBleEnableDisable_SectionTagState {
            get {
                return ResourceManager.GetString("UcTBleEnableDisable_SectionTagState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Updating tag config.
        /// </summary>
        public static string UcTBleEnableDisable_UpdateConfig {
            get {
                return ResourceManager.GetString("UcTBleEnableDisable_UpdateConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Writing tag complete....
        /// </summary>
        public static string UcTBleEnableDisable_WritingTagComplete {
            get {
                return ResourceManager.GetString("UcTBleEnableDisable_WritingTagComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à State configuration.
        /// </summary>
        public static string UcTBleEnableDisable_wTitle {
            get {
                return ResourceManager.GetString("UcTBleEnableDisable_wTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connect (BASIC).
        /// </summary>
        public static string UcTreeBleDisplay_BtnConnectTags {
            get {
                return ResourceManager.GetString("UcTreeBleDisplay_BtnConnectTags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Use to connect device with.
        /// </summary>
        public static string UcTreeBleDisplay_BtnConnectTags_Explanation {
            get {
                return ResourceManager.GetString("UcTreeBleDisplay_BtnConnectTags_Explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Filter (FILTER).
        /// </summary>
        public static string UcTreeBleDisplay_m_btnScannerOption {
            get {
                return ResourceManager.GetString("UcTreeBleDisplay_m_btnScannerOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à To use for edit parameter of filter.
        /// </summary>
        public static string UcTreeBleDisplay_m_btnScannerOption_explain {
            get {
                return ResourceManager.GetString("UcTreeBleDisplay_m_btnScannerOption_explain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à DEVICE BLE.
        /// </summary>
        public static string UcTreeBleDisplay_sectionDevicesBle {
            get {
                return ResourceManager.GetString("UcTreeBleDisplay_sectionDevicesBle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Search.
        /// </summary>
        public static string UcTreeBleDisplay_tbSearch {
            get {
                return ResourceManager.GetString("UcTreeBleDisplay_tbSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Beacon scanner.
        /// </summary>
        public static string UcTreeBleDisplay_Title {
            get {
                return ResourceManager.GetString("UcTreeBleDisplay_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dont show me at startup.
        /// </summary>
        public static string UcUpdateInformation_cbDontShowMeAtStartup {
            get {
                return ResourceManager.GetString("UcUpdateInformation_cbDontShowMeAtStartup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Your version is in date. Update {0} is dipsonible.
        /// </summary>
        public static string UcUpdateInformation_tbUpdateVersion {
            get {
                return ResourceManager.GetString("UcUpdateInformation_tbUpdateVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à As user you are granted an access to following webpages :.
        /// </summary>
        public static string UcUserActionCompoSelector_UserExplain {
            get {
                return ResourceManager.GetString("UcUserActionCompoSelector_UserExplain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Use to come back to previous page.
        /// </summary>
        public static string UcUserLogin_btnBack_explain {
            get {
                return ResourceManager.GetString("UcUserLogin_btnBack_explain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manual connection.
        /// </summary>
        public static string UcUserLogin_btnBack_title {
            get {
                return ResourceManager.GetString("UcUserLogin_btnBack_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à CONNECTION.
        /// </summary>
        public static string UcUserLogin_btnConnection {
            get {
                return ResourceManager.GetString("UcUserLogin_btnConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create new account.
        /// </summary>
        public static string UcUserLogin_huperlinkCreateNewAccount {
            get {
                return ResourceManager.GetString("UcUserLogin_huperlinkCreateNewAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Login or password incorrect. Please retry.
        /// </summary>
        public static string UcUserLogin_lblError {
            get {
                return ResourceManager.GetString("UcUserLogin_lblError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IDENTIFICATION.
        /// </summary>
        public static string UcUserLogin_lblIdentification {
            get {
                return ResourceManager.GetString("UcUserLogin_lblIdentification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Login.
        /// </summary>
        public static string UcUserLogin_phLogin {
            get {
                return ResourceManager.GetString("UcUserLogin_phLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password.
        /// </summary>
        public static string UcUserLogin_phPassword {
            get {
                return ResourceManager.GetString("UcUserLogin_phPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ABOUT YOU.
        /// </summary>
        public static string UcUserProfile_AboutYou {
            get {
                return ResourceManager.GetString("UcUserProfile_AboutYou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Use to come back to connexion page.
        /// </summary>
        public static string UcUserProfile_btnQuitPage_explanation {
            get {
                return ResourceManager.GetString("UcUserProfile_btnQuitPage_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Back (GO BACK).
        /// </summary>
        public static string UcUserProfile_btnQuitPage_title {
            get {
                return ResourceManager.GetString("UcUserProfile_btnQuitPage_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Use to create your account.
        /// </summary>
        public static string UcUserProfile_btnSaveProfile_explanation {
            get {
                return ResourceManager.GetString("UcUserProfile_btnSaveProfile_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Save (ADD).
        /// </summary>
        public static string UcUserProfile_btnSaveProfile_title {
            get {
                return ResourceManager.GetString("UcUserProfile_btnSaveProfile_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Use to display login page.
        /// </summary>
        public static string UcUserProfile_btnUserConnection_explanation {
            get {
                return ResourceManager.GetString("UcUserProfile_btnUserConnection_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Already yours (CONNECT).
        /// </summary>
        public static string UcUserProfile_btnUserConnection_title {
            get {
                return ResourceManager.GetString("UcUserProfile_btnUserConnection_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à USER INFORMATION.
        /// </summary>
        public static string UcUserProfile_Information_User {
            get {
                return ResourceManager.GetString("UcUserProfile_Information_User", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ADDRESS (LINE 01).
        /// </summary>
        public static string UcUserProfile_Input_AdressField01 {
            get {
                return ResourceManager.GetString("UcUserProfile_Input_AdressField01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ADDRESS (LINE 02).
        /// </summary>
        public static string UcUserProfile_Input_AdressField02 {
            get {
                return ResourceManager.GetString("UcUserProfile_Input_AdressField02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à CITY.
        /// </summary>
        public static string UcUserProfile_Input_City {
            get {
                return ResourceManager.GetString("UcUserProfile_Input_City", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à CORPORATE.
        /// </summary>
        public static string UcUserProfile_Input_Corporation {
            get {
                return ResourceManager.GetString("UcUserProfile_Input_Corporation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à COUNTRY.
        /// </summary>
        public static string UcUserProfile_Input_Country {
            get {
                return ResourceManager.GetString("UcUserProfile_Input_Country", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à EMAIL ADDRESS.
        /// </summary>
        public static string UcUserProfile_Input_Email {
            get {
                return ResourceManager.GetString("UcUserProfile_Input_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à FIRST NAME.
        /// </summary>
        public static string UcUserProfile_Input_FirstName {
            get {
                return ResourceManager.GetString("UcUserProfile_Input_FirstName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à GENDER.
        /// </summary>
        public static string UcUserProfile_Input_Gender {
            get {
                return ResourceManager.GetString("UcUserProfile_Input_Gender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à LAST NAME.
        /// </summary>
        public static string UcUserProfile_Input_LastName {
            get {
                return ResourceManager.GetString("UcUserProfile_Input_LastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à LOGIN.
        /// </summary>
        public static string UcUserProfile_Input_Login {
            get {
                return ResourceManager.GetString("UcUserProfile_Input_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PASSWORD.
        /// </summary>
        public static string UcUserProfile_Input_Password {
            get {
                return ResourceManager.GetString("UcUserProfile_Input_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PASSWORD CONFIRMATION.
        /// </summary>
        public static string UcUserProfile_Input_Password_Confirm {
            get {
                return ResourceManager.GetString("UcUserProfile_Input_Password_Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ZIP CODE.
        /// </summary>
        public static string UcUserProfile_Input_ZipCode {
            get {
                return ResourceManager.GetString("UcUserProfile_Input_ZipCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à CREATE ACCOUNT.
        /// </summary>
        public static string UcUserProfile_lblTitlePage {
            get {
                return ResourceManager.GetString("UcUserProfile_lblTitlePage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Use to open environnement on corporate server.
        /// </summary>
        public static string UcUserSettings_btnOpenEnvironnement_explanation {
            get {
                return ResourceManager.GetString("UcUserSettings_btnOpenEnvironnement_explanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Environnement (LOGIN).
        /// </summary>
        public static string UcUserSettings_btnOpenEnvironnement_title {
            get {
                return ResourceManager.GetString("UcUserSettings_btnOpenEnvironnement_title", resourceCulture);
            }
        }
    }
}
