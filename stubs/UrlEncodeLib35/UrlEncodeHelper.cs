// Stand-in for the UrlEncodeLib35 library, which no registry serves: hands on to System.Web.
using System.Web;

namespace UrlEncodeLib35
{
    public static class UrlEncodeHelper
    {
        public static string UrlEncode(string text)
        {
            return HttpUtility.UrlEncode(text);
        }
    }
}
