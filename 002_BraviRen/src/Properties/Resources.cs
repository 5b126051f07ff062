using System.Drawing;
using System.IO;
using System.Reflection;

namespace BraviRen.Properties
{
    /// <summary>
    /// Images shipped inside the library (Properties/*.png, embedded). Each access gives a new
    /// bitmap the caller may dispose.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Built-in avatar shown when a user has none.
        /// </summary>
        public static Bitmap Icon_Jalnotor { get => getBitmap("Icon_Jalnotor.png"); }

        /// <summary>
        /// Built-in avatar saved as the default user's avatar.
        /// </summary>
        public static Bitmap Icon_Jalnotor_IoT { get => getBitmap("Icon_Jalnotor_IoT.png"); }

        private static Bitmap getBitmap(string strFileName)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("BraviRen.Properties." + strFileName))
            using (Bitmap image = new Bitmap(stream))
            {
                // Copied so the bitmap does not depend on the closed stream.
                return new Bitmap(image);
            }
        }
    }
}
