/*
 * Exercises the React extension base classes and helpers against a ReactInstanceManager or a bare
 * ReactContext. CountingModule and CountingPackage count their destroy hooks, so the tests can
 * check that the host's lifecycle reaches each hook exactly once. They also show that the package
 * hands its context to the modules it creates. Output bound for script is observed through the
 * context's JavaScriptModuleInvoked event, which carries the emitter module name and the
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using ReactNative;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.ReactExtensions.Events;
using SeldaNix.ReactExtensions.OverriddenModules;
using Xunit;

namespace SeldaNix.ReactExtensions.Tests
{
    public class ReactExtensionsTests
    {
        /// <summary>
        /// A module whose only behaviour is counting calls to its DestroyModule hook.
        /// </summary>
        private sealed class CountingModule : ReactNativeModuleEx
        {
            public int Destroyed;

            public CountingModule(ReactContext context) : base(context)
            {
            }

            public override string Name => "Counting";

            protected override void DestroyModule() => Destroyed++;
        }

        /// <summary>
        /// Keeps the module it creates and counts calls to DestroyNativeModules; the module is
        /// built from the package's own Context, which must already be set because a null context
        /// throws.
        /// </summary>
        private sealed class CountingPackage : ReactNativePackageEx
        {
            public CountingModule Module;
            public int DestroyedModules;

            protected override IReadOnlyList<INativeModule> CreateNativeModules()
            {
                Module = new CountingModule(Context);
                return new List<INativeModule> { Module };
            }

            protected override void DestroyNativeModules() => DestroyedModules++;
        }

        [Fact]
        public void ModuleFollowsTheHostLifecycleAndIsDestroyedOnce()
        {
            var package = new CountingPackage();
            var host = new ReactInstanceManager(new IReactPackage[] { package });
            var context = host.CreateReactContext();

            // Creating the context hands it to the package, and the module the package created is
            // initialized by that point.
            Assert.Same(context, package.Context);
            Assert.True(package.Module.IsInitialized);

            // Destroying the context both tells the lifecycle listeners and disposes the instance.
            host.OnDestroy();
            // One host teardown calls the module's DestroyModule exactly once and switches it from
            // initialized to destroyed.
            Assert.Equal(1, package.Module.Destroyed);
            Assert.True(package.Module.IsDestroyed);
            Assert.False(package.Module.IsInitialized);

            package.Dispose();
            // Disposing the package calls its DestroyNativeModules hook once.
            Assert.Equal(1, package.DestroyedModules);
        }

        [Fact]
        public void ModuleNeedsAContext()
        {
            // A module refuses a null context at construction with InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new CountingModule(null));
        }

        [Fact]
        public void ReactEventIsHandedToScriptListenersByName()
        {
            var context = new ReactContext();
            JavaScriptModuleInvokedEventArgs sent = null;
            context.JavaScriptModuleInvoked += (s, e) => sent = e;

            // Dispatch sends the event name and the payload as arguments through
            // RCTDeviceEventEmitter.
            new ReactEvent("auxWindowOpened").Dispatch(context, "widget");

            Assert.Equal(nameof(RCTDeviceEventEmitter), sent.ModuleName);
            Assert.Equal(new object[] { "auxWindowOpened", "widget" }, sent.Arguments);
        }

        [Fact]
        public void RejectPromiseAlwaysGivesACodeAndTheBestMessage()
        {
            var codeOnly = new Promise();
            var error = new ReactModuleError();
            error.RejectPromise(codeOnly);
            Assert.True(codeOnly.IsRejected);
            // With no code or message the error uses UnknownError; the promise is rejected with
            // code "-1", and the message falls back to that code text.
            Assert.Equal(ReactModuleError.UnknownError, error.ErrorCode);
            Assert.Equal("-1", codeOnly.Code);
            Assert.Equal("-1", codeOnly.Message);

            var withMessage = new Promise();
            new ReactModuleError(5, "bad input").RejectPromise(withMessage);
            Assert.Equal("5", withMessage.Code);
            Assert.Equal("bad input", withMessage.Message);
            // An explicit message with no exception rejects with a null Error.
            Assert.Null(withMessage.Error);

            var exception = new InvalidOperationException("inner text");
            var withException = new Promise();
            new ReactModuleError(7, null, exception).RejectPromise(withException);
            // With no message given, the exception's own message is used, and the exception itself
            // is passed on as the error.
            Assert.Equal("inner text", withException.Message);
            Assert.Same(exception, withException.Error);

            var withBoth = new Promise();
            new ReactModuleError(8, "outer text", exception).RejectPromise(withBoth);
            // When both are given, the explicit message wins over the exception's message.
            Assert.Equal("outer text", withBoth.Message);
            Assert.Same(exception, withBoth.Error);

            // No promise: nothing to reject, and no exception.
            new ReactModuleError(9, "x").RejectPromise(null);
        }

        [Fact]
        public void ContainsKeyCountsAKeyWithANullValue()
        {
            var obj = JObject.Parse("{\"a\": null}");

            // A key present with a JSON null value counts as contained, and an absent key does
            // not; the second call names JObjectExtensions explicitly.
            Assert.True(obj.ContainsKey("a"));
            Assert.False(JObjectExtensions.ContainsKey(obj, "b"));
        }

        [Fact]
        public void WebSocketThatCannotConnectTellsScriptItFailed()
        {
            // A port that was free a moment ago: nothing listens there.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var context = new ReactContext();
            var failed = new ManualResetEventSlim();
            JToken data = null;
            context.JavaScriptModuleInvoked += (s, e) =>
            {
                // Only the websocketFailed event is taken; its second argument is the payload
                // carrying the socket id.
                if ((string)e.Arguments[0] == "websocketFailed")
                {
                    data = (JToken)e.Arguments[1];
                    failed.Set();
                }
            };

            // Socket id 3 is passed as the last argument and must come back in the failure
            // payload's id field, which tells script which socket failed.
            new WebSocketModule(context, null).connect($"ws://127.0.0.1:{port}/", null, null, 3);

            // The failure arrives asynchronously, so the test waits up to 20 seconds instead of
            // checking right after connect.
            Assert.True(failed.Wait(TimeSpan.FromSeconds(20)));
            Assert.Equal(3, data.Value<int>("id"));
        }
    }
}
