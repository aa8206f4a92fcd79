using Newtonsoft.Json;
using System;
using System.Net;
using System.Text;

namespace SeldaNix.Telemetry.MixPanel
{
    public class MixPanelClient
    {
        // https://api.mixpanel.com/track/?data={0}
        private const string MixPanelTrackApi = "https://api.mixpanel.com/track/?data={0}";

        /// <summary>
        /// The track address, {0} standing for the encoded event.
        /// </summary>
        private readonly string trackApi;

        public MixPanelClient() : this(MixPanelTrackApi)
        {
        }

        /// <summary>
        /// Sends to the given track address (a setting of the calling program), {0} standing for
        /// the encoded event.
        /// </summary>
        public MixPanelClient(string trackApi)
        {
            this.trackApi = trackApi;
        }

        /// <summary>
        /// Sends one event as a GET request with the whole event JSON base64-encoded in the query
        /// string, so more properties make a longer URL.
        /// </summary>
        public HttpStatusCode SendTrackEvent(MixPanelEvent mixPanelEvent)
        {
            if (mixPanelEvent == null)
            {
                throw new ArgumentNullException(nameof(mixPanelEvent));
            }

            var raw = mixPanelEvent.JsonEvent;
            // Encodes the UTF-8 bytes of the JSON text; for example "{}" becomes "e30=".
            var encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(raw.ToString()));

            WebRequest request = WebRequest.Create(string.Format(trackApi, encoded));

            // Get the original Windows proxy.
            request.Proxy = WebRequest.GetSystemWebProxy();

            // Get the credentials from DefaultNetworkCredentials.
            request.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;

            request.Method = "GET";
            request.ContentType = "application/base64";

            using (var response = request.GetResponse() as HttpWebResponse)
            {
                // Non-success statuses surface as a WebException from GetResponse, so this mostly
                // returns success codes, and OK when the response is not an HttpWebResponse.
                return response?.StatusCode ?? HttpStatusCode.OK;
            }
        }
    }
}
