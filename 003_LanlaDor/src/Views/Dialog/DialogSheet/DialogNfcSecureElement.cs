using System.Windows;

namespace LanlaDor.Views.Dialog.DialogSheet
{
    /// <summary>
    /// Dialog asking the NFC password and PACK of a tag; they come back as NfcSecurityInfos.
    /// </summary>
    public class DialogNfcSecureElement : DialogSheet
    {
        public DialogNfcSecureElement(Window parent = null) : base(parent)
        {
        }
    }
}
