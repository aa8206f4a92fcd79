using System.Net;

namespace SeldaNix.VideoShare.Modules.Helpers
{
    public static class WebExtension
    {
        ///<summary>
        /// To make sure a HttpWebHeader has cookie setted.
        /// It will call httpRequest.CookieContainer.Add to add  the cookie.
        /// </summary>
        public static void AddCookie(this HttpWebRequest httpRequest, Cookie cookie)
        {
            // A request starts with no container, so one is created on first use; later calls
            // reuse it and keep earlier cookies.
            if (httpRequest.CookieContainer == null)
            {
                httpRequest.CookieContainer = new CookieContainer();
            }
            httpRequest.CookieContainer.Add(cookie);
        }
    }
}
