namespace JalnotorTagClassLibrary.JalnotorTags.Nfc
{
    /// <summary>
    /// The NFC password protection of a tag: password (4 bytes), PACK (2 bytes), both in
    /// hexadecimal, and whether authentication was last enabled.
    /// </summary>
    public class NfcSecurityInfos
    {
        public string sPassword;
        public string sPack;
        public bool bEnableAuthenticationLastState;
    }
}
