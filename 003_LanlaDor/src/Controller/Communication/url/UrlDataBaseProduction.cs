namespace LanlaDor.Controller.Communication.url
{
    /// <summary>
    /// Address of a page of the production web server: "http://ip:port/page?args".
    /// </summary>
    public class UrlDataBaseProduction : UrlBase
    {
        public UrlDataBaseProduction(string ip, int port, string page, string args = "")
        {
            IsHttp = true;
            updateUrl(ip, port);
            StrUrl += "/" + page + "?" + args;
        }
    }
}
