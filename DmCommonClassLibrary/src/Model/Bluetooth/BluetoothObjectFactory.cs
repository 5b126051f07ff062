using System.Collections.Generic;

namespace DmCommonClassLibrary.Model.Bluetooth
{
    /// <summary>
    /// Splits and checks the BleDevice texts read from the service stream, where several may
    /// arrive in one read.
    /// </summary>
    public static class BluetoothObjectFactory
    {
        public const string STR_BLUE_COLD = "BlueCold";
        private const string STR_OPEN = "<BleDevice";
        private const string STR_CLOSE = "</BleDevice>";

        /// <summary>
        /// Counts opening tags only, whether or not they are closed. "&lt;BleDevice" also matches
        /// any longer tag name that begins with it. For example,
        /// "&lt;BleDevice&gt;..&lt;/BleDevice&gt;&lt;BleDevice&gt;" gives 2.
        /// </summary>
        public static int quickCountBleDevice(string text)
        {
            int count = 0;
            int index = text.IndexOf(STR_OPEN);
            while (index >= 0)
            {
                count++;
                // The search resumes past the match so the same tag is not counted twice.
                index = text.IndexOf(STR_OPEN, index + STR_OPEN.Length);
            }
            return count;
        }

        /// <summary>
        /// Returns complete elements only. A last element whose closing tag has not arrived yet is
        /// left out.
        /// </summary>
        public static List<string> extractMultipleBleDevice(string text)
        {
            List<string> items = new List<string>();
            int start = text.IndexOf(STR_OPEN);
            while (start >= 0)
            {
                int end = text.IndexOf(STR_CLOSE, start);
                if (end < 0) break;
                items.Add(text.Substring(start, end + STR_CLOSE.Length - start));
                start = text.IndexOf(STR_OPEN, end);
            }
            return items;
        }

        public static bool quickCheckBleDeviceObject(string text)
        {
            return !string.IsNullOrEmpty(text) && text.Contains(STR_OPEN) && text.Contains(STR_CLOSE);
        }

        public static bool isXmlBleDeviceObject(string text)
        {
            // Looks only at the first character after leading whitespace. Empty or blank text
            // gives false.
            return text.TrimStart().StartsWith("<");
        }
    }
}
