using System.Collections.Generic;

namespace LanlaDor.Model.User
{
    /// <summary>
    /// Counts, for the signed-in user, how often each button, menu entry and wizard was used;
    /// a key is one of the prefixes plus the name of what was used.
    /// </summary>
    public class UserAnalytics
    {
        public static readonly string STR_KEY_BUTTON = "Button_";
        public static readonly string STR_KEY_MENU = "Menu_";
        public static readonly string STR_KEY_WIZARD = "Wizard_";

        private readonly Dictionary<string, int> m_dicCounters = new Dictionary<string, int>();


        public void incrementKey(string key)
        {
            int count;
            m_dicCounters.TryGetValue(key, out count);
            m_dicCounters[key] = count + 1;
        }
    }
}
