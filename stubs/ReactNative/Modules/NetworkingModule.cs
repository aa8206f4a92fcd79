// Stand-in for react-native-windows: the networking module behind script's fetch/XMLHttpRequest. It sends
// each request with the HttpClient it was given and emits the response events to script listeners.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Http;
using System.Threading;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using ReactNative.Modules.Core;

namespace ReactNative.Modules.Network
{
    public class NetworkingModule : ReactContextNativeModuleBase
    {
        private readonly HttpClient client;
        private readonly ConcurrentDictionary<int, CancellationTokenSource> requests = new ConcurrentDictionary<int, CancellationTokenSource>();

        public NetworkingModule(HttpClient client, ReactContext reactContext) : base(reactContext)
        {
            this.client = client ?? throw new ArgumentNullException(nameof(client));
        }

        public override string Name => "Networking";

        public override bool CanOverrideExistingModule => true;

        /// <summary>Sends the request; headers are [name, value] pairs, data may hold "string".</summary>
        [ReactMethod]
        public async void sendRequest(string method, string url, int requestId, JArray headers, JObject data)
        {
            var cancellation = new CancellationTokenSource();
            requests[requestId] = cancellation;
            var emitter = Context.GetJavaScriptModule<RCTDeviceEventEmitter>();
            try
            {
                var request = new HttpRequestMessage(new HttpMethod(method), url);
                // This stub reads only a "string" body. React Native's networking module also
                // accepts other body kinds, such as form data.
                var body = data?.Value<string>("string");
                if (body != null) request.Content = new StringContent(body);
                foreach (var header in headers?.OfType<JArray>() ?? Enumerable.Empty<JArray>())
                {
                    var name = header[0].Value<string>();
                    var value = header[1].Value<string>();
                    if (!request.Headers.TryAddWithoutValidation(name, value))
                    {
                        request.Content?.Headers.TryAddWithoutValidation(name, value);
                    }
                }

                using (var response = await client.SendAsync(request, cancellation.Token).ConfigureAwait(false))
                {
                    var responseHeaders = new JObject();
                    foreach (var header in response.Headers.Concat(response.Content.Headers))
                    {
                        responseHeaders[header.Key] = string.Join(", ", header.Value);
                    }
                    emitter.emit("didReceiveNetworkResponse", new JArray(requestId, (int)response.StatusCode, responseHeaders, url));
                    var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    emitter.emit("didReceiveNetworkData", new JArray(requestId, text));
                }
                emitter.emit("didCompleteNetworkResponse", new JArray(requestId, null));
            }
            catch (Exception ex)
            {
                emitter.emit("didCompleteNetworkResponse", new JArray(requestId, ex.Message));
            }
            finally
            {
                requests.TryRemove(requestId, out _);
            }
        }

        [ReactMethod]
        public void abortRequest(int requestId)
        {
            if (requests.TryRemove(requestId, out var cancellation))
            {
                cancellation.Cancel();
            }
        }
    }
}
