namespace LanlaDor.Controller.Communication.url
{
    public class UrlQuuppa : UrlBase
    {
        public UrlQuuppa() 
        {
            IsHttp = true;
            updateUrl("127.0.0.1", 80);
        }

        public UrlQuuppa(string ip, int port) 
        {
            IsHttp = true;
            updateUrl(ip, port);
        }

        public UrlQuuppa(string ip, string port)
        {
            IsHttp = true;
            try
            {
                // Any exception here, including one from a null, non-numeric or out-of-range port,
                // is swallowed and the URL is rebuilt with port 80.
                updateUrl(ip, int.Parse(port));
            }
            catch
            {
                updateUrl(ip, 80);
            }
        }

        public UrlQuuppa(string ip, int port, string cmd, string args = "") 
        {
            IsHttp = true;
            updateUrl(ip, port);
            // The "?" is always appended, so empty args leave a trailing "?"; for example, cmd "c"
            // ends the URL with "/qpe/c?".
            StrUrl += "/qpe/" + cmd + "?" + args;
        }

        public UrlQuuppa(string ip, string port, string cmd, string args = "") 
        {
            IsHttp = true;
            try
            {
                updateUrl(ip, int.Parse(port));
            }
            catch
            {
                updateUrl(ip, 80);
            }
            StrUrl += "/qpe/" + cmd + "?" + args;
        }
    }
}
