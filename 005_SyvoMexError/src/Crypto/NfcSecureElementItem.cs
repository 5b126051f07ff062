namespace SyvoMex.Crypto
{
    /// <summary>
    /// NFC secure element of a user (tag password and PACK), saved as a ciphered entry in the user's NFC secure file
    /// </summary>
    public class NfcSecureElementItem
    {
        private const char SEPARATOR = '\n';

        /// <summary>
        /// Empty item, filled by updateFromCypheredItem
        /// </summary>
        public NfcSecureElementItem()
        {
        }

        /// <summary>
        /// Item with a password and a PACK
        /// </summary>
        public NfcSecureElementItem(string strPassword, string strPack)
        {
            Password = strPassword;
            Pack = strPack;
        }

        /// <summary>
        /// Tag password
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// Tag password acknowledge (PACK)
        /// </summary>
        public string Pack { get; private set; }

        /// <summary>
        /// Ciphered entry holding the password and the PACK
        /// </summary>
        public string getCypheredEntry()
        {
            return Keystore.protect(Password + SEPARATOR + Pack);
        }

        /// <summary>
        /// Read the password and the PACK from a ciphered entry made by getCypheredEntry
        /// </summary>
        public void updateFromCypheredItem(string strCypheredEntry)
        {
            string[] values = Keystore.unprotect(strCypheredEntry.Trim()).Split(SEPARATOR);
            Password = values[0];
            Pack = values[1];
        }
    }
}
