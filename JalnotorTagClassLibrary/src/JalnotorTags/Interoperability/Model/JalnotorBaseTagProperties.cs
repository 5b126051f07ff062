namespace JalnotorTagClassLibrary.JalnotorTags.Interoperability.Model
{
    public class JalnotorBaseTagProperties
    {
        /// <summary>
        /// When null, the enable state is left unchanged on write.
        /// </summary>
        public bool? isEnable;
        public JalnotorNamingProperties naming = new JalnotorNamingProperties();
    }
}
