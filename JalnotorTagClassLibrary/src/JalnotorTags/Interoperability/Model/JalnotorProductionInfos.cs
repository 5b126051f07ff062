namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    public class JalnotorProductionInfos
    {
        /// <summary>
        /// When null, the write side leaves the configuration's value untouched.
        /// </summary>
        public bool? ColdChainMode;
    }
}
