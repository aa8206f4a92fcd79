/*
 * Bridges script-side web sockets to ClientWebSocket instances kept in a concurrent map under the
 * numeric id script supplies. connect stores and opens the socket, then stays in a receive loop
 * that emits each whole message as an event until the server closes. send, sendBinary and close
 * look the socket up by id. Exceptions on these paths go to Fail, which drops the id and emits a
 * failure event, so later calls on that id report the socket as not open.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions.Abstract;

namespace SeldaNix.ReactExtensions.OverriddenModules
{
    /// <summary>
    /// Replaces the host's web socket module: one socket per script id, with every open, message,
    /// close and failure sent to script as an event, and each logged.
    /// </summary>
    public class WebSocketModule : ReactNativeModuleEx
    {
        /// <summary>
        /// Entries are added only by connect and removed by close, a server close, Fail or
        /// DestroyModule; a second connect with an id already present replaces the stored socket.
        /// </summary>
        private readonly ConcurrentDictionary<int, ClientWebSocket> sockets = new ConcurrentDictionary<int, ClientWebSocket>();
        private readonly ILogger logger;

        public WebSocketModule(ReactContext reactContext, ILoggerFacade loggerFacade) : base(reactContext)
        {
            logger = loggerFacade?.GetLogger(nameof(WebSocketModule));
        }

        /// <inheritdoc />
        public override string Name => "WebSocketModule";

        /// <inheritdoc />
        public override bool CanOverrideExistingModule => true;

        /// <summary>
        /// Being async void, it returns to the bridge at the first await and no caller can observe
        /// its exceptions, so the try/catch below has to handle them all.
        /// </summary>
        [ReactMethod]
        public async void connect(string url, string[] protocols, JObject options, int id)
        {
            var socket = new ClientWebSocket();
            foreach (var protocol in protocols ?? new string[0])
            {
                socket.Options.AddSubProtocol(protocol);
            }
            if (options?["headers"] is JObject headers)
            {
                foreach (var header in headers.Properties())
                {
                    socket.Options.SetRequestHeader(header.Name, header.Value.ToString());
                }
            }

            // Stored before ConnectAsync so close or DestroyModule can reach a socket that is
            // still connecting.
            sockets[id] = socket;
            try
            {
                await socket.ConnectAsync(new Uri(url), CancellationToken.None).ConfigureAwait(false);
                logger?.Info($"Web socket {id} open");
                SendEvent("websocketOpen", new JObject { { "id", id }, { "protocol", socket.SubProtocol ?? string.Empty } });
                // Awaited inside the same try, so a receive error also ends in Fail; connect only
                // finishes when the socket closes or fails.
                await ReceiveAsync(socket, id).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Fail(id, ex);
            }
        }

        [ReactMethod]
        public void send(string message, int id) => SendAsync(id, Encoding.UTF8.GetBytes(message ?? string.Empty), WebSocketMessageType.Text);

        [ReactMethod]
        public void sendBinary(string base64String, int id) => SendAsync(id, Convert.FromBase64String(base64String ?? string.Empty), WebSocketMessageType.Binary);

        [ReactMethod]
        public async void close(int code, string reason, int id)
        {
            // Removing first makes a repeated close for the same id a silent no-op and stops sends
            // from picking up the closing socket.
            if (!sockets.TryRemove(id, out var socket))
            {
                return;
            }

            try
            {
                // The script's numeric code is cast straight to the enum, so 1000 becomes
                // NormalClosure.
                await socket.CloseAsync((WebSocketCloseStatus)code, reason, CancellationToken.None).ConfigureAwait(false);
                logger?.Info($"Web socket {id} closed");
                SendEvent("websocketClosed", new JObject { { "id", id }, { "code", code }, { "reason", reason } });
            }
            catch (Exception ex)
            {
                Fail(id, ex);
            }
            finally
            {
                socket.Dispose();
            }
        }

        /// <inheritdoc />
        protected override void DestroyModule()
        {
            // TryRemove guards against an entry that close or Fail removes during the loop;
            // aborted sockets emit no close event.
            foreach (var id in sockets.Keys)
            {
                if (sockets.TryRemove(id, out var socket))
                {
                    socket.Abort();
                    socket.Dispose();
                }
            }
            base.DestroyModule();
        }

        /// <summary>
        /// Called without awaiting, so send returns before the data goes out; an unknown id is
        /// reported as a failure event rather than thrown.
        /// </summary>
        private async void SendAsync(int id, byte[] data, WebSocketMessageType type)
        {
            if (!sockets.TryGetValue(id, out var socket))
            {
                Fail(id, new InvalidOperationException("Web socket is not open"));
                return;
            }

            try
            {
                await socket.SendAsync(new ArraySegment<byte>(data), type, true, CancellationToken.None).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Fail(id, ex);
            }
        }

        private async Task ReceiveAsync(ClientWebSocket socket, int id)
        {
            // Frames are appended to a fresh MemoryStream until EndOfMessage, so a message may
            // exceed the buffer: a 20000-byte text arrives as reads of 8192, 8192 and 3616 bytes
            // and is emitted once.
            var buffer = new byte[8192];
            while (socket.State == WebSocketState.Open)
            {
                using (var message = new MemoryStream())
                {
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).ConfigureAwait(false);
                        message.Write(buffer, 0, result.Count);
                    }
                    while (!result.EndOfMessage);

                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        sockets.TryRemove(id, out _);
                        logger?.Info($"Web socket {id} closed by the server");
                        // A close frame without a status gives null, sent as 1005.
                        SendEvent("websocketClosed", new JObject { { "id", id }, { "code", (int?)result.CloseStatus ?? 1005 }, { "reason", result.CloseStatusDescription } });
                        return;
                    }

                    // Binary payloads travel as Base64 text because the event data is JSON; text
                    // payloads are decoded as UTF-8.
                    var binary = result.MessageType == WebSocketMessageType.Binary;
                    SendEvent("websocketMessage", new JObject
                    {
                        { "id", id },
                        { "type", binary ? "binary" : "text" },
                        { "data", binary ? Convert.ToBase64String(message.ToArray()) : Encoding.UTF8.GetString(message.ToArray()) },
                    });
                }
            }
        }

        private void Fail(int id, Exception ex)
        {
            sockets.TryRemove(id, out _);
            logger?.Error($"Web socket {id} failed - {ex.Message}");
            SendEvent("websocketFailed", new JObject { { "id", id }, { "message", ex.Message } });
        }

        private void SendEvent(string eventName, JObject data)
        {
            Context.GetJavaScriptModule<RCTDeviceEventEmitter>().emit(eventName, data);
        }
    }
}
