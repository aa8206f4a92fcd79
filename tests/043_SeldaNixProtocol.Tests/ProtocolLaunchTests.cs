/*
 * Drives protocol launches end to end: each test feeds a fake command line to a
 * ProtocolHandlerManager, and the React package hosted by a ReactInstanceManager is built with
 * that same manager. Stored values are then read back by invoking methods on the native module.
 * The constructor captures the event names sent to JavaScript into a blocking queue, so Launch can
 * wait for them across threads. Other tests check that validation refuses bad links and that the
 * manager's masking plugin hides tokens, queries and the security context in logged text. A small
 * logger double records warnings so their count and masked content can be asserted.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ReactNative;
using SeldaNix.Common.App.Utilities;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Protocol.Builders;
using SeldaNix.Protocol.DTOs;
using SeldaNix.Protocol.Managers;
using SeldaNix.Protocol.React;
using SeldaNix.Protocol.Utilities;
using SeldaNix.Windows.Common.Base32;
using Xunit;

namespace SeldaNix.Protocol.Tests
{
    /// <summary>
    /// Joins the manager and the React package as the main program does: the manager watches the
    /// command line, the package gets the same manager, and the host creates and resumes the module.
    /// </summary>
    public sealed class ProtocolLaunchTests : IDisposable
    {
        /// <summary>
        /// Read addresses native methods by this module name through host.Invoke.
        /// </summary>
        private const string Module = "SeldadorProtocolHandlerNativeComponent";

        /// <summary>
        /// Created with a null logger, and the same instance is handed to the package below, so
        /// what Process stores is what the module's getters return.
        /// </summary>
        private readonly ProtocolHandlerManager manager = new ProtocolHandlerManager(null);
        private readonly ReactInstanceManager host;
        /// <summary>
        /// Thread-safe queue of event names; TryTake with a timeout lets Launch wait even when the
        /// event is raised on another thread.
        /// </summary>
        private readonly BlockingCollection<string> events = new BlockingCollection<string>();

        public ProtocolLaunchTests()
        {
            host = new ReactInstanceManager(new[] { new ProtocolHandlerPackage(manager) });
            // Subscribed at construction, before any test launches, so no event is missed;
            // argument 0 of each invocation is taken as the event name.
            host.CreateReactContext().JavaScriptModuleInvoked += (sender, e) => events.Add((string)e.Arguments[0]);
            host.OnResume();
        }

        public void Dispose()
        {
            // xUnit creates a fresh instance per test, so each test gets its own host and manager,
            // and this tears the host down.
            host.OnDestroy();
        }

        /// <summary>Hands the command line to the manager and waits for the event the module emits.</summary>
        private void Launch(string uri, string expectedEvent)
        {
            // The URI sits at index 1, after the executable name, as in a process command line.
            var args = new[] { "SeldaNix.exe", uri };
            // Detection and validation are asserted before Process, so a rejected link fails here
            // with a clear cause rather than as a timeout on the event wait.
            Assert.True(manager.ContainsProtocolRequest(args));
            Assert.True(manager.ValidateProtocolRequest(args));
            manager.Process(args);
            // The ten-second bound turns a missing event into a failure with this message instead
            // of a hang.
            Assert.True(events.TryTake(out var name, TimeSpan.FromSeconds(10)), "no event was emitted");
            Assert.Equal(expectedEvent, name);
        }

        private JObject Read(string method)
        {
            // No arguments are passed; the promise must already be resolved when Invoke returns,
            // and its text becomes the failure message otherwise.
            var promise = host.Invoke(Module, method, new JArray());
            Assert.True(promise.IsResolved, promise.ToString());
            return (JObject)promise.Value;
        }

        [Fact]
        public void UserTokenAndRequestedViewAreReadBackThroughTheModule()
        {
            var token = "{\"user_token\":\"Tk-42\"}";
            Launch(ProtocolUtilities.AddSecurityContext("seldador://access_token/" + Crockford.Encode(token)), "ProtocolHandler_SsoLoginSuccess");
            // A second launch of another kind must not clear the stored token, since both values
            // are read afterwards.
            Launch(ProtocolUtilities.AddSecurityContext("seldador://layout/dashboard"), "ProtocolHandler_RequestedViewChanged");

            var user = Read("getUserTokenInfo");
            Assert.Equal(token, (string)user["contents"]);
            Assert.True((bool)user["authenticated"]);
            Assert.Equal("dashboard", (string)Read("getRequestedView")["contents"]);
        }

        [Fact]
        public void MeetingLinkBuiltByTheDetectorIsTheLaunchUri()
        {
            var link = new MeetingProtocolBuilder()
                .WithMeetingContext(new MeetingContext { MeetingId = "123-456", RolePasscode = "pass" })
                .Build(true, ProtocolUtilities.DefaultTimeOutInSeconds);
            // The link is launched as built, with no AddSecurityContext call, so Build's output
            // must already pass validation inside Launch.
            Launch(link.ToString(), "ProtocolHandler_UriChanged");

            // contents holds JSON text, which is parsed here; meeting_id must carry the MeetingId
            // given to the builder.
            var meeting = JObject.Parse((string)Read("getLaunchUri")["contents"]);
            Assert.Equal("123-456", (string)meeting["meeting_id"]);
        }

        [Fact]
        public void OAuthCodesAndCommandAreReadBack()
        {
            Launch(ProtocolUtilities.AddSecurityContext("seldador://google_oauthcode/g-code-1"), "ProtocolHandler_GoogleOAuthSuccess");
            Launch(ProtocolUtilities.AddSecurityContext("seldador://o365_oauthcode/o-code-2"), "ProtocolHandler_O365OAuthSuccess");
            Launch(ProtocolUtilities.AddSecurityContext("seldador://command/showpreferences"), "ProtocolHandler_Command");

            Assert.Equal("g-code-1", (string)Read("getGoogleOAuthCode")["contents"]);
            Assert.Equal("o-code-2", (string)Read("getO365OAuthCode")["contents"]);
            Assert.Equal("showpreferences", (string)Read("getCommand")["contents"]);
        }

        [Fact]
        public void CloseAppLaunchIsRecognised()
        {
            var args = new[] { "SeldaNix.exe", ProtocolUtilities.AddSecurityContext("seldador://command/closeapp") };
            Assert.True(manager.ContainsProtocolRequest(args));
            Assert.True(manager.HasProtocolRequestWithPart(args, "closeapp"));
            // This array has no executable name and a different command, and must not match
            // closeapp.
            Assert.False(manager.HasProtocolRequestWithPart(new[] { ProtocolUtilities.AddSecurityContext("seldador://command/launchonly") }, "closeapp"));
        }

        [Theory]
        [InlineData("https://127.0.0.1/command/closeapp", true)]               // another scheme
        [InlineData("seldador://unknown_host/closeapp", true)]                 // not on the white list
        [InlineData("seldador://command/format_disk", true)]                   // command not supported
        [InlineData("seldador://meeting/not-base32-json!", true)]              // malformed payload
        [InlineData("seldador://layout/dashboard", false)]                     // required security context missing
        [InlineData("seldador://layout/dashboard?dx=forged", false)]           // forged security context
        public void InvalidLaunchIsRefusedByValidation(string uri, bool secure)
        {
            // secure decides whether a valid security context is appended, so the first four rows
            // fail on their content alone and the last two only on the context.
            var args = new[] { "SeldaNix.exe", secure ? ProtocolUtilities.AddSecurityContext(uri) : uri };
            Assert.False(manager.ValidateProtocolRequest(args));
        }

        [Fact]
        public void ObfuscatorPluginMasksTheTokenInLoggedArguments()
        {
            var token = Crockford.Encode("{\"user_token\":\"Tk-42\"}");
            var args = new[] { "SeldaNix.exe", ProtocolUtilities.AddSecurityContext("seldador://access_token/" + token) };
            // The plugin is registered on a static helper, so it is removed in finally to keep it
            // from masking text in other tests.
            var id = ObfuscationHelper.AddPlugin(manager.Obfuscator);
            try
            {
                var logged = args.ObfuscateSensitiveValues();
                Assert.Equal("SeldaNix.exe", logged[0]);
                // Both the encoded token and the appended security context become placeholders,
                // while the executable name passes through unchanged.
                Assert.Equal("seldador://access_token/<contents>?<securitycontext>", logged[1]);
            }
            finally
            {
                ObfuscationHelper.RemovePlugin(id);
            }
        }

        [Fact]
        public void ObfuscatorPluginMasksAnOAuthLinkOfUnknownType()
        {
            var link = ProtocolUtilities.AddSecurityContext("seldador://oauth/unknown/?code=c0de-1");
            // Calling the masker directly: everything after the question mark becomes <query>,
            // followed by <securitycontext>.
            Assert.Equal("seldador://oauth/unknown/?<query><securitycontext>", manager.Obfuscator.ObfuscateSensitiveValues(link));
        }

        [Fact]
        public void OAuthLinkOfUnknownTypeIsLoggedMasked()
        {
            var log = new WarnLog();
            // A separate manager gets the recording logger, because the shared field was built
            // with null.
            var logged = new ProtocolHandlerManager(log);
            var link = ProtocolUtilities.AddSecurityContext("seldador://oauth/unknown/?code=c0de-1");
            Assert.False(logged.ValidateProtocolRequest(link));
            logged.HandleProtocolRequest(link);
            // Validation and handling are each expected to warn once, which gives two warnings,
            // and each must show the link only in masked form.
            Assert.Equal(2, log.Warnings.Count);
            Assert.All(log.Warnings, w => Assert.Contains("[seldador://oauth/unknown/?<query><securitycontext>]", w));
        }

        /// <summary>Keeps the warnings a manager writes.</summary>
        private sealed class WarnLog : ILoggerFacade, ILogger
        {
            /// <summary>
            /// Only Warn records; every level reports as enabled, so a level check in the caller
            /// never suppresses a warning.
            /// </summary>
            public readonly List<string> Warnings = new List<string>();
            public string Name => "test";
            public bool IsEnabledFor(object level) => true;
            public bool IsVerboseEnabled() => true;
            public bool IsTraceEnabled() => true;
            public bool IsDebugEnabled() => true;
            public bool IsInfoEnabled() => true;
            public bool IsWarnEnabled() => true;
            public bool IsErrorEnabled() => true;
            public bool IsFatalEnabled() => true;
            public void Verbose(string message) { }
            public void Trace(string message) { }
            public void Debug(string message) { }
            public void Info(string message) { }
            public void Warn(string message) => Warnings.Add(message);
            public void Error(string message) { }
            public void Fatal(string message) { }
            public void Log(object level, string message) { }
            /// <summary>
            /// Both GetLogger overloads return this, so warnings from any named logger land in the
            /// same list.
            /// </summary>
            public ILogger GetLogger() => this;
            public ILogger GetLogger(string name) => this;
            public void Dispose() { }
        }
    }
}
