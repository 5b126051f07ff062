/*
 * Holds a UrlBase and sends blocking HTTP requests to its StrUrl, returning the response body as
 * text. Constructors build the URL from an address and port and name the communication
 * "HTTP_COMM:ip:port". The open, close and async lifecycle overrides do nothing, so SendRequest is
 * the only call that does any work.
 */
using LanlaDor.Controller.Communication.url;
using SyvoMex.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace LanlaDor.Controller.Communication.http
{
    public class HttpCommunication : BaseCommunication {

        /// <summary>
        /// Prefix of the name built by updateCommunicationName.
        /// </summary>
        public static readonly string KEY_COMMUNICATION = "HTTP_COMM"; 
        #region attributes

        private UrlBase urlBase = new UrlBase();
        #endregion

        #region constructor and destructor

        public HttpCommunication()
        {
            urlBase = new UrlBase();
        }
        public HttpCommunication(string ip, int port)
        {
            urlBase = new UrlBase();
            urlBase.updateUrl(ip, port);
            updateCommunicationName(ip, port.ToString());
        }

        public HttpCommunication(string ip, string port)
        {
            urlBase = new UrlBase();
            int iPort = 0;
            if (int.TryParse(port, out iPort))
            {
                urlBase.updateUrl(ip, iPort);
            }
            else
            {
                urlBase.updateUrl(ip, 80);
            }
            updateCommunicationName(ip, port.ToString());
        }

        /// <summary>
        /// Uses the given URL as it is and does not update the communication name.
        /// </summary>
        public HttpCommunication(UrlBase url)
        {
            urlBase = url;
        }
        #endregion

        #region methods
        /// <summary>
        /// function for sending url and wait response
        /// </summary>
        /// <returns>response of request</returns>
        public string SendRequest()
        {
            string strReponse = string.Empty;
            try
            {
                // HttpWebRequest.Create defaults to a GET; GZip-encoded responses are decompressed
                // before the body is read.
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(UrlBase.StrUrl);
                request.AutomaticDecompression = DecompressionMethods.GZip;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(stream))
                {
                    strReponse = reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a non-success HTTP status that GetResponse raises as a
                // WebException, is logged and leaves the result empty. An empty string can
                // therefore mean either a failure or an empty body.
                LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }
            return strReponse;
        }

        private void updateCommunicationName(string ip, string port)
        {
            StrCommunicationName = string.Format("{0}:{1}:{2}",KEY_COMMUNICATION, ip, port);
        }
        #endregion
        
        public override bool open()
        {
            return true;
        }

        public override bool close()
        {
            return true;
        }

        public override List<object> getLastResults()
        {
            return new List<object>();                
        }

        public override bool asyncOpen() 
        {
            return true;
        }

        public override void asyncClose() 
        {
        }

        #region properties
        /// <summary>
        /// Url of communication
        /// </summary>
        public UrlBase UrlBase { get => urlBase; set => urlBase = value; }
        #endregion
    }
}
