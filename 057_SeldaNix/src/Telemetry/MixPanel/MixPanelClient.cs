namespace SeldaNix.Telemetry.MixPanel
{
  using System;
  using System.Net;
  using System.Net.NetworkInformation;
  using System.Text;
  using Newtonsoft.Json;
  using Newtonsoft.Json.Linq;

  /// <summary>
  /// Helper for using MixPanel
  /// Please refer to https://mixpanel.com/help/reference/http
  /// </summary>
  public class MixPanelClient
  {
    /// <summary>
    /// Api used for tracking an event
    /// </summary>
    private const string MixPanelTrackApi = "https://api.mixpanel.com/track/?data={0}";

    /// <summary>
    /// Send Track Event
    /// </summary>
    /// <param name="mixPanelEvent"></param>
    /// <returns></returns>
    public HttpStatusCode SendTrackEvent(MixPanelEvent mixPanelEvent)
    {
      if (mixPanelEvent == null)
      {
        throw new ArgumentNullException("mixPanelEvent");
      }

      JObject eventObject = mixPanelEvent.JsonEvent;

      // compute web request url
      string encodedEvent = Convert.ToBase64String(Encoding.UTF8.GetBytes(eventObject.ToString()));
      // The event JSON is encoded as UTF-8, then Base64, into the data query parameter, e.g. JSON
      // {} becomes "e30=".
      string webrequestUrl = string.Format(MixPanelTrackApi, encodedEvent);

      // send the request and parse the result
      WebRequest webRequest = WebRequest.Create(webrequestUrl);
      // Requests go through the system proxy with the current user's credentials.
      webRequest.Proxy = WebRequest.GetSystemWebProxy();
      webRequest.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
      webRequest.Method = "GET";
      webRequest.ContentType = "application/base64";

      // GetResponse throws WebException for error statuses, so only success codes come back here.
      // A response that is not HTTP counts as OK.
      using (HttpWebResponse webResponse = webRequest.GetResponse() as HttpWebResponse)
      {
        return webResponse?.StatusCode ?? HttpStatusCode.OK;
      }
    }
  }
}
