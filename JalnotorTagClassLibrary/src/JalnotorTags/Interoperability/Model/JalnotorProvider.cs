namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    /// <summary>
    /// Who produced a record: the service (host and microservice) that received the data.
    /// </summary>
    public class JalnotorProvider
    {
        public MicroserviceInfos baseServiceInfos;
    }
}
