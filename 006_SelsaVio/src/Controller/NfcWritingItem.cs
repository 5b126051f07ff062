namespace SelsaVio.Controller
{
    /*  JSON configuration and values handed to a writing worker
     */
    public class NfcWritingItem
    {
        public string jsonConfig = null;
        public string jsonValues = null;
        public NfcWritingItem()
        {
        }
    }
}
