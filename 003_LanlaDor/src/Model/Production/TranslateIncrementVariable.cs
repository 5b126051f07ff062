namespace LanlaDor.Model.Production
{
    /// <summary>
    /// The label shown for an incremental variable: the output file column label of the field it
    /// fills, or the variable's own name where no column stands for it.
    /// </summary>
    public static class TranslateIncrementVariable
    {
        public static string getKey(EnuIncrementalVariable eVariable)
        {
            switch (eVariable)
            {
                case EnuIncrementalVariable.name_ble: return TranslateOutputFileFields.BLE_NAME;
                case EnuIncrementalVariable.wirepas_id: return TranslateOutputFileFields.WLE_ID;
                case EnuIncrementalVariable.uuid: return TranslateOutputFileFields.BLE_UUID;
                case EnuIncrementalVariable.major: return TranslateOutputFileFields.BLE_MAJOR;
                case EnuIncrementalVariable.minor: return TranslateOutputFileFields.BLE_MINOR;
                case EnuIncrementalVariable.nid: return TranslateOutputFileFields.BLE_NID;
                case EnuIncrementalVariable.bid: return TranslateOutputFileFields.BLE_BID;
                case EnuIncrementalVariable.mfr_id: return TranslateOutputFileFields.BLE_MAN_ID;
                case EnuIncrementalVariable.name_qp: return TranslateOutputFileFields.QP_NAME;
                default: return eVariable.ToString();
            }
        }
    }
}
