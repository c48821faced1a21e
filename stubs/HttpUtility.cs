// Stand-ins for SynqIt.HttpUtility and Norrora.NewHttpUtility, the URL encoders the program used
// on the phone, where System.Web was missing. Both hand on to System.Web.HttpUtility.

namespace SynqIt
{
    public static class HttpUtility
    {
        public static string UrlEncode(string text)
        {
            return System.Web.HttpUtility.UrlEncode(text);
        }
    }
}

namespace Norrora
{
    public static class NewHttpUtility
    {
        public static string UrlEncode(string text)
        {
            return System.Web.HttpUtility.UrlEncode(text);
        }
    }
}
