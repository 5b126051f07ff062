namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    public class MicroserviceInfos
    {
        public string hostname;
        public string microserviceGuid;
    }
}
