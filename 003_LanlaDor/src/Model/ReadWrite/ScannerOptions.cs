namespace LanlaDor.Model.ReadWrite
{
    /// <summary>
    /// Display options of the BLE scanner (UcBleScanDisplayOptions): whether every advertising
    /// device is listed, or only the tags (devices with a local name).
    /// </summary>
    public class ScannerOptions
    {
        public bool BDisplayAllTags { get; set; } = false;
    }
}
