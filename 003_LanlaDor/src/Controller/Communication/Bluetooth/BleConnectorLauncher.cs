using System;
using System.Diagnostics;

namespace LanlaDor.Controller.Communication.Bluetooth
{
    /// <summary>
    /// Return URI application commands
    /// </summary>
    public class BleConnectorLauncher
    {
        public static string KEY_SCHEME = "deviceManagerConnector-launchmainpage";
        public static string KEY_QUERY = "param=";
        public static string KEY_HOST_TAG_CONNECT = "ViewTagInformations";
        public static string URI_KEY_DOWNLOAD = "UcDownloadPage";
        public static string KEY_LOCAL_VTI_PATH_CONNECT = "Connect";
        /// <summary>
        /// The path value is spelled as it stands here; the handler that receives this link must
        /// expect the same text.
        /// </summary>
        public static string KEY_LOCAL_VTI_PATH_DISCONNECT = "Disconnnect";
        public static string KEY_LOCAL_DOWNLOAD_SINGLE = "Single";
        public static string KEY_LOCAL_DOWNLOAD_MULTI = "Multi";

        #region public methods

        /// <summary>
        /// retourun the uri for the ble connection.
        /// </summary>
        /// <param name="strMacAdresses"></param>
        /// <returns></returns>
        public static string getUriTagDownloadMulti(string strMacAdresses)
        {
            return string.Format("{0}://{1}/{2}?{3}{4}", KEY_SCHEME, URI_KEY_DOWNLOAD , KEY_LOCAL_DOWNLOAD_MULTI, KEY_QUERY, strMacAdresses);
        }

        /// <summary>
        /// retourun the uri for the ble connection.
        /// </summary>
        /// <param name="ulMacAdress"></param>
        /// <returns></returns>
        public static string getUriTagDownload(ulong ulMacAdress)
        {
            // The ulong goes into the link as a decimal number, not as a hex MAC string.
            return string.Format("{0}://{1}/{2}?{3}{4}", KEY_SCHEME, URI_KEY_DOWNLOAD , KEY_LOCAL_DOWNLOAD_SINGLE, KEY_QUERY, ulMacAdress.ToString());
        }

        public static string getUriTagDownload(string strMacAdress)
        {
            return string.Format("{0}://{1}/{2}?{3}{4}", KEY_SCHEME, URI_KEY_DOWNLOAD, KEY_LOCAL_DOWNLOAD_SINGLE, KEY_QUERY, strMacAdress);
        }

        /// <summary>
        /// Rteurn the URI to connect the tag (calibration only)
        /// </summary>
        /// <param name="ulMacAdress"></param>
        /// <returns></returns>
        public static string getUriTagConnect(ulong ulMacAdress)
        {
            return string.Format("{0}://{1}/{2}?{3}{4}", KEY_SCHEME, KEY_HOST_TAG_CONNECT, KEY_LOCAL_VTI_PATH_CONNECT, KEY_QUERY, ulMacAdress.ToString());
        }

        /// <summary>
        /// Rteurn the URI to connect the tag (calibration only)
        /// </summary>
        /// <param name="strMacAdress"></param>
        /// <returns></returns>
        public static string getUriTagConnect(string strMacAdress)
        {
            return string.Format("{0}://{1}/{2}?{3}{4}", KEY_SCHEME, KEY_HOST_TAG_CONNECT, KEY_LOCAL_VTI_PATH_CONNECT, KEY_QUERY, strMacAdress);
        }

        /// <summary>
        /// launches the target link 
        /// </summary>
        /// <param name="targetLink">the link to open</param>
        public static void invoke(string targetLink)
        {
            // With UseShellExecute the link is handed to the shell, which opens it through the
            // registered handler for the scheme; failures are only logged.
            try
            {
                Process process = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.UseShellExecute = true;
                startInfo.FileName = targetLink;
                process.StartInfo = startInfo;
                process.Start();
            }
            catch (Exception e)
            {
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(e));
            }
}


        #endregion
    }
}
