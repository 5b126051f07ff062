using System.Globalization;
using System.Threading;

namespace LanlaDor.Localization
{
    /// <summary>
    /// Culture the user interface is shown in: the culture the resources are read in and the
    /// UI culture of the current thread.
    /// </summary>
    public static class LocalizationManager
    {
        public static CultureInfo UICulture
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
            set
            {
                Properties.Resources.Culture = value;
                Thread.CurrentThread.CurrentUICulture = value;
            }
        }
    }
}
