// Stands in for the tag event handler of the NFC reader controller of JalnotorCommunicationLibrary.
namespace JalnotorCommunicationLibrary.Nfc.NfcReader
{
    public delegate void NfcTagEventHandler(object sender);
}
