namespace LanlaDor.Controller.Communication.url
{
    /// <summary>
    /// Address of an HTTP server: "http://ip:port" when IsHttp, else "ip:port". Subclasses
    /// append their path to StrUrl.
    /// </summary>
    public class UrlBase
    {
        public bool IsHttp { get; set; }

        public string StrUrl { get; set; } = string.Empty;

        public void updateUrl(string ip, int port)
        {
            StrUrl = string.Format("{0}{1}:{2}", IsHttp ? "http://" : string.Empty, ip, port);
        }
    }
}
