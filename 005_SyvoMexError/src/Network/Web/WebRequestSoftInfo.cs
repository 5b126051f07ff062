using System;
using System.Configuration;
using System.Net;
using Newtonsoft.Json;
using SyvoMex.Log;
using SyvoMex.Model.Versionning;

namespace SyvoMex.Network.Web
{
    /// <summary>
    /// Reads the latest software versions published as JSON ({"softwareInfos":[{"softName":..,"version":..}]})
    /// at the address of the application setting SoftwareInfosUrl
    /// </summary>
    public class WebRequestSoftInfo
    {
        private const string KEY_SOFTWARE_INFOS_URL = "SoftwareInfosUrl";

        /// <summary>
        /// Latest published versions
        /// </summary>
        /// <returns>the versions, or null when no address is set or the address cannot be read</returns>
        public SoftwareVersionsInfos getInformations()
        {
            string strUrl = ConfigurationManager.AppSettings[KEY_SOFTWARE_INFOS_URL];
            if (string.IsNullOrEmpty(strUrl))
            {
                return null;
            }
            try
            {
                using (WebClient client = new WebClient())
                {
                    return JsonConvert.DeserializeObject<SoftwareVersionsInfos>(client.DownloadString(strUrl));
                }
            }
            catch (Exception ex)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(ex, EnuLogOrigin.COMMUNICATION));
                return null;
            }
        }
    }
}
