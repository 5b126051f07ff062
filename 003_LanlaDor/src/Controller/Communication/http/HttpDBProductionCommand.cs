/*
 * Sends production records to a web server whose address and port come from the production
 * configuration. Each public method builds a query string, replaces the inherited UrlBase with a
 * UrlDataBaseProduction for a given page and that query, and calls SendRequest. Methods returning
 * bool report success when the response text contains "OK" anywhere. The string methods return the
 * raw response, which is empty when the request fails. Each call overwrites UrlBase on the
 * instance, so concurrent calls on one instance share that field.
 */
using LanlaDor.Configuration;
using LanlaDor.Controller.Communication.url;
using System;
using System.Text.RegularExpressions;

namespace LanlaDor.Controller.Communication.http
{
    internal class HttpDBProductionCommand : HttpCommunication
    {
        // Address of the production web server: settings of production.ini (section "hardware production")
        private string KEY_IP = DmConfiguration.getInstance().CfgProduction.getHardwareConfiguration(ConfigurationProduction.KEY_PRODUCTION_SERVER_IP, "127.0.0.1");
        /// <summary>
        /// Read once per instance; int.Parse throws a FormatException during construction if the
        /// configured port is not a number.
        /// </summary>
        private int KEY_PORT = int.Parse(DmConfiguration.getInstance().CfgProduction.getHardwareConfiguration(ConfigurationProduction.KEY_PRODUCTION_SERVER_PORT, "80"));
        private const string KEY_STR_OK = "OK";
        public HttpDBProductionCommand() : base() 
        {
        }

        public bool SaveTagQp(string id, string name, string client, string order, string techno)
        {
            bool bReturn = false;
            string strRequest = string.Empty;
            string strUrl = string.Format("id={0}&name={1}&client={2}&order={3}&techno={4}", id, name, client, order, techno);
            string ip = KEY_IP;
            int port = KEY_PORT;

            UrlBase = new UrlDataBaseProduction(ip, port, "save_tag.php", strUrl);
            // Substring test: the empty reply of a failed request gives false, and any reply
            // containing "OK" anywhere gives true.
            bReturn = SendRequest().Contains(KEY_STR_OK);
            return bReturn;
        }

        public bool SaveTagDb(string id, string techno, string hw_format, string fw_version, string sensor_format, string ordernum, string ofnum, 
            string client, string param1="", string param2 = "", string name = "", string virtualMacAddress = "", string clas = "", string logFile = "", string nfcpwd = "", string nfcserial = "")
        {
            bool bReturn = false;
            string strRequest = string.Empty;

            string strUrl = string.Format("action=save&id={0}&techno={1}&hw_format={2}&fw_version={3}&sensor_format={4}&ordernum={5}&ofnum={6}&client={7}", 
                id, techno, hw_format, fw_version, sensor_format, ordernum, ofnum, client);

            // Optional fields are appended only when non-empty, in a fixed order. The clas
            // argument is sent under the key "class", and logFile under the key "log_filename".
            if (!string.IsNullOrEmpty(param1)) 
            {
                strUrl = string.Format("{0}&param1={1}", strUrl, param1);
            }
            if (!string.IsNullOrEmpty(param2))
            {
                strUrl = string.Format("{0}&param2={1}", strUrl, param2);
            }
            if (!string.IsNullOrEmpty(name)) 
            {
                strUrl = string.Format("{0}&name={1}", strUrl, name);
            }
            if (!string.IsNullOrEmpty(clas)) 
            {
                strUrl = string.Format("{0}&class={1}", strUrl, clas);
            }
            if (!string.IsNullOrEmpty(logFile)) 
            {
                // The log file name is escaped so that characters such as spaces, slashes or &
                // cannot split the query.
                strUrl = string.Format("{0}&log_filename={1}", strUrl, Uri.EscapeDataString(logFile));

            }
            if (!string.IsNullOrEmpty(nfcpwd))
            {
                strUrl = string.Format("{0}&nfcpwd={1}", strUrl, nfcpwd);
            }
            if (!string.IsNullOrEmpty(nfcserial))
            {
                strUrl = string.Format("{0}&nfcserial={1}", strUrl, nfcserial);
            }
            if (!string.IsNullOrEmpty(virtualMacAddress))
            {
                strUrl = string.Format("{0}&virtual_mac={1}", strUrl, virtualMacAddress);
            }
            string ip = KEY_IP;
            int port = KEY_PORT;
            
            UrlBase = new UrlDataBaseProduction(ip, port, "prodarch_ajax.php", strUrl);
            bReturn = SendRequest().Contains(KEY_STR_OK);
            return bReturn;
        }



        public bool saveTagConfiguration(string logPath, string json1, string json2, string pathLogFile, string idOperator, string idMachine, string dmVersion, string orderNum)
        {
            bool bReturn = false;

            string strJson2 = string.Empty;
            // json2 is sent only when non-empty; an empty value leaves out the key entirely.
            if (!string.IsNullOrEmpty(json2))
            {
                strJson2 = string.Format("&json2={0}", Uri.EscapeDataString(json2));
            }

            // A null path or json1 becomes an empty string, because Uri.EscapeDataString rejects
            // null. The operator, machine, version and order values are inserted as given.
            string strRequest = string.Format("action=config-create&log_filename={0}&json1={1}{2}&path_log_file={3}&id_ope={4}&id_poste={5}&dm_version={6}&ordernum={7}", Uri.EscapeDataString(logPath ?? string.Empty), Uri.EscapeDataString(json1 ?? string.Empty), strJson2, Uri.EscapeDataString(pathLogFile ?? string.Empty), idOperator, idMachine, dmVersion, orderNum);

            string ip = KEY_IP;
            int port = KEY_PORT;

            UrlBase = new UrlDataBaseProduction(ip, port, "prodarch_ajax.php", strRequest);
            bReturn = SendRequest().Contains(KEY_STR_OK);
            return bReturn;
        }

        public string getMacFromName(string name, string orderNum, string ofNum, string client)
        {
            string strRequest = string.Empty;

            string strUrl = string.Format("action=get-mac-address&name={0}&ordernum={1}&ofnum={2}&client={3}", name, orderNum, ofNum, client);
            

            string ip = KEY_IP;
            int port = KEY_PORT;

            UrlBase = new UrlDataBaseProduction(ip, port, "prodarch_ajax.php", strUrl);
            
            // Returns the server's raw reply; an empty string means the request failed or the
            // server sent nothing.
            return SendRequest();
        }

        public string UseVirtualMacAddress(string virtualMacAdress)
        {
            string strRequest = string.Empty;
            // Puts a colon before every pair of characters, drops the leading colon and
            // lowercases. For example, "A1B2C3" becomes ":A1:B2:C3", then "A1:B2:C3", then
            // "a1:b2:c3". An empty input throws in Remove because there is no first character.
            string strUrl = string.Format("action=mac-use&idList=" + Regex.Replace(virtualMacAdress, ".{2}", ":$0").Remove(0, 1).ToLower());

            string ip = KEY_IP;
            int port = KEY_PORT;

            UrlBase = new UrlDataBaseProduction(ip, port, "mac_address_ajax.php", strUrl);

            return SendRequest();
        }

    }
}
