using System.Text.RegularExpressions;

namespace JalnotorTagClassLibrary.JalnotorTags.Nfc
{
    /// <summary>
    /// The forms an NFC password (4 bytes: 8 hexadecimal digits) and PACK (2 bytes: 4
    /// hexadecimal digits) must take.
    /// </summary>
    public static class NfcSecureElementRules
    {
        private static readonly Regex m_oPasswordRule = new Regex("^[0-9A-Fa-f]{8}$");
        private static readonly Regex m_oPackRule = new Regex("^[0-9A-Fa-f]{4}$");

        public static bool matchRulesPassword(string password)
        {
            return password != null && m_oPasswordRule.IsMatch(password);
        }

        public static bool matchRulesPack(string pack)
        {
            return pack != null && m_oPackRule.IsMatch(pack);
        }
    }
}
