namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// How a device identifies itself: address, advertised name, manufacturer data and beacon
    /// identifiers (iBeacon uuid/major/minor, Eddystone nid/bid), LoRa device EUI.
    /// </summary>
    public class JalnotorIdenficationObject
    {
        public string macaddress;
        public string localname;
        public string manufacturerId;
        public string uuid;
        public string major;
        public string minor;
        public string nid;
        public string bid;
        public string deveui;
    }
}
