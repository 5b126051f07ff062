namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// The custom frame of an interoperable tag: its definition and the BLE frame type (0:
    /// standard, 1: custom).
    /// </summary>
    public class JalnotorCustomFrameInfos
    {
        public string Buffer;
        public JalnotorPropertyObject BleFrameType;
    }
}
