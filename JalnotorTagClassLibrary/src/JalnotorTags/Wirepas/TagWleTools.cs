using JalnotorTagClassLibrary.JalnotorTags.Common.Json;
using JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110;

namespace JalnotorTagClassLibrary.JalnotorTags.Wirepas
{
    public static class TagWleTools
    {
        /// <summary>
        /// Merges Wirepas configurations: each value comes from the first one that sets it.
        /// </summary>
        public static TagWle merge(params TagWle[] sources)
        {
            return JsonTools.merge(sources);
        }
    }
}
