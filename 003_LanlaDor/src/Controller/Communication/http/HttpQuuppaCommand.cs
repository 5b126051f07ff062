using LanlaDor.Controller.Communication.http;
using SyvoMex.Log;
using LanlaDor.Controller.Communication.url;
using LanlaDor.Model.Communication.Quuppa;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

namespace LanlaDor.Controller.Communication.http
{
    /// <summary>
    /// Http command specialization for quuppa configuration
    /// </summary>
    public class HttpQuuppaCommand : HttpCommunication
    {
        /// <summary>
        /// Command codes are hex strings placed right after the fixed request prefix in send, so
        /// each must stay two hex characters.
        /// </summary>
        public static string disable = "D0";
        public static string powerOff = "D1";
        public static string getName = "91";

        #region Public methods

/// <summary>
/// Formats a list of MAC addresses into a comma-separated, concatenated string.
/// </summary>
/// <param name="lMacAddr">List of MAC address strings to format.</param>
/// <returns>
/// A single string containing all valid 12-character MAC addresses from the input list, 
/// separated by commas (e.g., "001A2B3C4D5E,001A2B3C4D5F").
/// Returns an empty string if the input list is null or contains no valid addresses.
/// </returns>
/// <remarks>
/// - Skips null or invalid-length (not 12 characters) entries in the input list.
/// - Commas are only added between valid addresses (no trailing/leading commas).
/// - Case-sensitive: Returns addresses as-is (no formatting/encoding changes).
/// - Thread-safe: No shared state accessed or modified.
/// </remarks>
public string formatMacAddressList(List<string> lMacAddr)
{
    // Built by repeated concatenation; the result is empty when no entry is exactly 12 characters
    // long.
    string strAddressees = string.Empty;
    
    // Return empty string immediately if input list is null (no need to process further)
    if (lMacAddr == null)
    {
        return strAddressees;
    }

    // Iterate through each MAC address in the input list
    foreach (var macAddr in lMacAddr)
    {
        // Skip invalid entries: null values or addresses that aren't exactly 12 characters
        if (macAddr == null || macAddr.Length != 12)
        {
            continue;
        }

        // Add a comma separator ONLY if the result string already has at least one valid address
        // (prevents leading commas in the output string)
        if (strAddressees != string.Empty) 
        {
            strAddressees += ",";
        }

        // Append the valid 12-character MAC address to the result string
        strAddressees += macAddr;
    }

    // Return the final formatted string of comma-separated MAC addresses
    return strAddressees;
}

        /// <summary>
        /// Sends HTTP commands to the QPE addr
        /// </summary>
        /// <param name="qpeAddr">the adress of the qpe (host:port)</param>
        /// <param name="macAddr">the mac addr of the tag (without : separator)</param>
        /// <param name="cmd">cmd hex string</param>
        /// <param name="arg">the args if needed, padded with 0 up to 24 characters</param>
        /// <returns>the time when the command was sent</returns>
        public long send(string qpeAddr, string macAddr, string cmd, string arg="000000000000000000000000")
        {
            string strPoweroffMessage = string.Empty;
            // Arguments shorter than 24 characters are right-padded with '0', so "12" becomes "12"
            // followed by 22 zeros; longer arguments are sent unchanged.
            if (arg.Length < 24)
            {
                arg += new string('0', 24 - arg.Length);
            }
            // The request data is "0xFF3700", then the command, then the 24-character argument,
            // for example 0xFF3700D0 plus 24 zeros for disable.
            string deviceMsgFormat = "tag={0}&requestData=0xFF3700{1}{2}";
            strPoweroffMessage = string.Format(deviceMsgFormat, macAddr, cmd, arg);
            // qpeAddr must contain a colon; without one IndexOf returns -1 and Substring throws,
            // and a non-numeric port makes int.Parse throw.
            string strAddr = qpeAddr.Substring(0, qpeAddr.IndexOf(":"));
            int port = int.Parse(qpeAddr.Substring(qpeAddr.IndexOf(":") + 1));
            UrlBase = new UrlQuuppa(strAddr, port, "sendQuuppaRequest", strPoweroffMessage);

            string strRawResult = SendRequest();
            // Returns 0 when the reply has no responseTS value, so a later receive with that time
            // accepts every payload.
            return getSendTime(strRawResult);
        }

        /// <summary>
        /// Send http request
        /// </summary>
        /// <param name="qpeAddr">the qpe addr</param>
        /// <param name="cmd">the command</param>
        /// <param name="timeCommand">the time when the command was sent</param>
        /// <returns>the payload</returns>
        public Dictionary<string, string> receive(string qpeAddr, string cmd, long timeCommand)
        {
            Dictionary<string, string> dicMacAddrByMsgingReceived = new Dictionary<string, string>();
            string deviceMsgFormat = "";
            string strRawResult = string.Empty;
            string strAddr = qpeAddr.Substring(0, qpeAddr.IndexOf(":"));
            int port = int.Parse(qpeAddr.Substring(qpeAddr.IndexOf(":") + 1));
            // An empty parameter string asks for payload data of all tags, which the dictionary
            // overload then filters by command.
            UrlBase = new UrlQuuppa(strAddr, port, "getTagPayloadData", deviceMsgFormat);

            strRawResult = SendRequest();
            return getReceivedData(strRawResult, cmd, timeCommand);
        }

        /// <summary>
        /// Send http request
        /// </summary>
        /// <param name="qpeAddr">the qpe addr</param>
        /// <param name="macAddr">the mac addr of the tag (without : separator)</param>
        /// <param name="cmd">the command</param>
        /// <param name="timeCommand">the time when the command was sent</param>
        /// <returns>the payload</returns>
        public string receive(string qpeAddr, string macAddr, string cmd, long timeCommand)
        {
            string deviceMsgFormat = "";
            string strRawResult = string.Empty;
            string networkResult = string.Empty;
            string urlParams = "tag="+ macAddr;

            string strAddr = qpeAddr.Substring(0, qpeAddr.IndexOf(":"));
            int port = int.Parse(qpeAddr.Substring(qpeAddr.IndexOf(":") + 1));
            // Only the given tag is requested here, and the reply is still filtered by MAC address
            // again in getReceivedData.
            UrlBase = new UrlQuuppa(strAddr, port, "getTagPayloadData", urlParams);

            strRawResult = SendRequest();
            return getReceivedData(strRawResult, macAddr, cmd, timeCommand);
        }

        /// <summary>
        /// Returns true for every listed MAC that does not appear anywhere in the getTagInfo reply,
        /// and null if the request or reading fails.
        /// </summary>
        public static Dictionary<string, bool> IsDisable(string qpeAddr, List<string> lmacAddr, int maxAge)
        {
            Dictionary<string,bool> dicIsDisable = new Dictionary<string, bool>();
            Dictionary<string, string> dicMacAddrByMsgingReceived = new Dictionary<string, string>();
            string deviceMsgFormat = "";
            string strRawResult = string.Empty;
            string getTagInfoRequest = string.Format("http://{0}/qpe/getTagInfo?maxAge={1}", qpeAddr, maxAge);

            try
            {
                HttpWebRequest getTagInfoRequestHttp = (HttpWebRequest)WebRequest.Create(getTagInfoRequest);
                getTagInfoRequestHttp.AutomaticDecompression = DecompressionMethods.GZip;

                using (HttpWebResponse httpResponse = (HttpWebResponse)getTagInfoRequestHttp.GetResponse())
                using (Stream stream = httpResponse.GetResponseStream())
                using (StreamReader reader = new StreamReader(stream))
                {
                    strRawResult = reader.ReadToEnd();
                    foreach(string macAddr in lmacAddr)
                    {
                        // Add throws on a duplicate MAC in the list; the catch then turns the
                        // whole call into a null result.
                        dicIsDisable.Add(macAddr,true);

                        // This is a plain substring test on the whole reply text, not a parse of
                        // tag ids, so a match anywhere in the body counts as active.
                        if (strRawResult.ToLower().Contains(macAddr.ToLower()))
                            dicIsDisable[macAddr] = false; //tag is not inactive
                    }
                }

                return dicIsDisable;
            }
            catch
            {
                return null;
            }
        }
   #endregion


 #region  Private methods

        /// <summary>
        /// Gets network response send time
        /// </summary>
        /// <param name="response">the network response</param>
        /// <returns>The send time.</returns>
public static long getSendTime(string response)
{
    // Initialize default return value (used if no time is found in response)
    long defaultSendTime = 0L; 
    // The group name is inserted into the pattern below, so both must stay the same.
    string timestampGroupName = "resptime"; // Capture group name for the timestamp value
    
    // Regex to extract the numeric "responseTS" value from the QPE JSON response
    // Pattern breakdown:
    // - "responseTS": Exact string to match (literal match, no whitespace flexibility)
    // - [0-9]+: One or more digits (validates numeric timestamp)
    // - (?<resptime>...): Named capture group to extract the number directly
    string timestampRegexPattern = $@"responseTS\"":(?<{timestampGroupName}>[0-9]+)";
    
    // Create regex instance with the defined pattern
    Regex timestampRegex = new Regex(timestampRegexPattern);
    
    // Find first match in the full network response (case-sensitive for reliability)
    Match match = timestampRegex.Match(response);

    // Only process match if regex found the exact pattern
    if (match.Success)
    {
        // Extract and parse the captured timestamp from the named group
        string capturedTimestamp = match.Groups[timestampGroupName].Value;
        // long.Parse throws if the digits exceed the range of long; the regex only guarantees
        // digits.
        return long.Parse(capturedTimestamp);
    }
    
    // Return default if no matching timestamp is found in the response
    return defaultSendTime;
}

/// <summary>
/// Extracts command-specific data from a network response by filtering for a specific MAC address and command type, with a timestamp filter.
/// </summary>
/// <param name="response">The raw network response string (e.g., HTTP response from QPE) in expected structure/format.</param>
/// <param name="macAddr">The target MAC address of the tag to filter response data for (case-insensitive matching).</param>
/// <param name="cmd">The target command hex string (without "0x" prefix) to filter data for (e.g., "91" to extract name data).</param>
/// <param name="timeCommand">Filter timestamp (long): Only data points newer than this value are considered (prevents stale data).</param>
/// <returns>
/// The command-specific data string (stripped of the first 15 prefixed hex characters, starting with "0x{cmd}") if a matching record is found; 
/// an empty string if no matching data is found (wrong MAC/cmd, older data, or invalid response structure).
/// </returns>
/// <remarks>
/// - Strips the first 15 characters from the raw data payload to return only the actual command-response data.
/// - Uses the maximum timestamp among valid matching entries (ensures the latest response for the target MAC/cmd is returned).
/// - Case-insensitive MAC matching: Ignores differences between uppercase/lowercase MAC address input.
/// - Requires exact cmd matching: Only returns data if the payload starts with "0x{cmd}".
/// - Relies on CommunicationQpDataPayload.fromJson to parse the raw JSON response.
/// </remarks>
public static string getReceivedData(string response, string macAddr, string cmd, long timeCommand)
{
    // Temporary storage for the current payload data
    string currentPayloadData = string.Empty;
    
    // Final result to return (initialized to empty string = "no matching data found")
    string extractedCmdData = string.Empty;

    // Parse the raw network response into a structured Quuppa payload object
    CommunicationQpDataPayload qhpObject = new CommunicationQpDataPayload();
    // The loops below assume fromJson filled respDatas and tags; a reply without them gives a null
    // reference here.
    qhpObject.fromJson(response);

    // Iterate over all tags in the response to find the target MAC address (case-insensitive)
    foreach (var tag in qhpObject.respDatas.tags)
    {
        // Match target MAC address (case-insensitive)
        if (tag.id.ToLower().Equals(macAddr.ToLower()))
        {
            // Iterate over all payload data entries for the matching tag
            foreach (var payload in tag.payloadData)
            {
                // Skip null payload entries
                if (payload == null)
                {
                    // Each kept payload raises timeCommand, so the newest matching payload wins
                    // whatever order the entries come in.
                    continue;
                }

                // Extract payload timestamp
                long currentPayloadTimestamp = payload.dataTS;
                
                // Strip the first 15 chars to get the actual command-response data
                currentPayloadData = payload.data.Substring(15);
                
                // Command hex strings are prefixed with "0x" (e.g., "0x91" for get name)
                string requiredCmdPrefix = "0x" + cmd;

                // Keep only data newer than the latest accepted timestamp, for the requested command
                if (currentPayloadTimestamp > timeCommand && 
                    currentPayloadData.Substring(0, 4).Equals(requiredCmdPrefix))
                {
                    // Update result to the latest valid matching payload
                    extractedCmdData = currentPayloadData;
                    
                    // Older entries must not overwrite the result
                    timeCommand = currentPayloadTimestamp;
                }
            }
        }
    }

    // Return extracted data (empty string if no match found)
    return extractedCmdData;
}

/// <summary>
/// Extracts command-specific data for all MAC addresses in a network response, filtering by command and timestamp.
/// </summary>
/// <param name="response">The raw network response string (e.g., HTTP response from QPE) in expected structure/format.</param>
/// <param name="cmd">The target command hex string (without "0x" prefix) to filter data for (e.g., "91" to extract Quuppa Tag Name data).</param>
/// <param name="timeCommand">Filter timestamp (long): Only data points newer than this value are considered (ignores stale/older data).</param>
/// <returns>Dictionary where each key is a unique MAC address of a tag in the response, and each value is the command-filtered data string (stripped of the first 15 prefixed hex characters, starting with "0x{cmd}"). Returns an empty dictionary if no matching data is found for any tag.</returns>
/// <remarks>
/// - The extracted data string starts with "0x{cmd}" (e.g., "0x91FFFFFFFFFFFFFFFFFFFFFF") after stripping the first 15 characters.
/// - Uses the maximum timestamp among valid matching entries per tag (ensures the latest response for each tag/command is returned).
/// - Only returns entries where actual command-specific data matches the target command prefix.
/// - Relies on CommunicationQpDataPayload.fromJson to parse the raw JSON response.
/// </remarks>
 public static Dictionary<string, string> getReceivedData(string response, string cmd, long timeCommand)
{
    // Temporary storage for current payload data
    string currentPayloadData = string.Empty;
    
    // Currently processing tag's MAC address (updated per tag in the response)
    string currentTagMacAddr = string.Empty;

    // Dictionary to store filtered command data: [MAC Address] = [Extracted Command Data, timestamp]
    Dictionary<string, Tuple<string, long>> allTagsCmdDataLatest = new Dictionary<string, System.Tuple<string, long>>();

    // Parse raw network response into structured Quuppa payload object
    CommunicationQpDataPayload qhpObject = new CommunicationQpDataPayload();
    // Same parsing assumption as the single-tag overload: tags and payloadData must be present.
    qhpObject.fromJson(response);
    
    // Iterate over all tags to process all MAC addresses in the response
    foreach (var tag in qhpObject.respDatas.tags)
    {
        // Update current MAC address to the current tag in the loop (required for dictionary keys)
        currentTagMacAddr = tag.id;
        
        // Iterate over all payload data entries for the current tag
        foreach (var payload in tag.payloadData)
        {
            // Skip null payload entries
            if (payload == null)
            {
                continue;
            }

            // Extract payload timestamp
            long currentPayloadTimestamp = payload.dataTS;
            
            // Strip the first 15 chars to get actual command data
            currentPayloadData = payload.data.Substring(15);
            
            // Command hex strings are prefixed with "0x" (e.g., "0x91" for Quuppa Tag Name command)
            string requiredCmdPrefix = "0x" + cmd;

            // Keep only data newer than the filter timestamp, for the requested command
            if (currentPayloadTimestamp > timeCommand && 
                currentPayloadData.Substring(0, 4).Equals(requiredCmdPrefix))
            {
                // New MAC address? Add to dictionary with current payload data and timestamp
                if (!allTagsCmdDataLatest.ContainsKey(currentTagMacAddr))
                {
                    // Each tag keeps the payload with the largest timestamp; on equal timestamps
                    // the first one seen is kept.
                    allTagsCmdDataLatest.Add(currentTagMacAddr, new Tuple<string, long>(currentPayloadData, currentPayloadTimestamp));
                }
                // Existing MAC address: Only update if this payload is NEWER than the stored data (latest = max timestamp)
                else if (allTagsCmdDataLatest[currentTagMacAddr].Item2 < currentPayloadTimestamp)
                {
                    allTagsCmdDataLatest[currentTagMacAddr] = new Tuple<string, long>(currentPayloadData, currentPayloadTimestamp);
                }
            }
        }
    }
    
    // Extract filtered data from the internal stored deictionary to the retrun dictionary
    Dictionary<string, string> cmdEachTagByMac = new Dictionary<string, string>();
    // The timestamps are dropped here, so callers only get the data string for each MAC.
    foreach(KeyValuePair<string, Tuple<string, long>> filteredMacData in allTagsCmdDataLatest)
    {
        cmdEachTagByMac.Add(filteredMacData.Key, filteredMacData.Value.Item1);
    }

    // Return the filtered data
    return cmdEachTagByMac;
}

        public HttpQuuppaCommand() : base()
        {
        }
        #endregion
    }
}
