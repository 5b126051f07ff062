using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration
{
    public static class TagQpTools
    {
        /// <summary>
        /// Merges Quuppa configurations: each value comes from the first one that sets it.
        /// </summary>
        public static TagQp merge(params TagQp[] sources)
        {
            return JsonTools.merge(sources);
        }
    }
}
