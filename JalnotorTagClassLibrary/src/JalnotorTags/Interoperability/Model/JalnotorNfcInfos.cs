namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// The NFC protection of an interoperable tag: password and PACK in hexadecimal.
    /// </summary>
    public class JalnotorNfcInfos
    {
        public string NfcPassword;
        public string NfcPack;
    }
}
