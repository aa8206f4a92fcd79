/*
 * Exposes a native module named JSCrashReporterNativeComponent whose report method turns
 * JavaScript error details into a JSCrashException and passes it to the handler registered on the
 * owning package.
 */
using ReactNative.Bridge;

namespace SeldaNix.JSCrashReporter
{
    public sealed class JSCrashReporterModule : ReactContextNativeModuleBase, ILifecycleEventListener
    {
        private readonly JSCrashReporterPackage _package;

        public JSCrashReporterModule(ReactContext reactContext, JSCrashReporterPackage package) : base(reactContext)
        {
            _package = package;
        }

        public override string Name => "JSCrashReporterNativeComponent";

        public override void Initialize()
        {
            // Registers for lifecycle events, although the lifecycle callbacks below are empty.
            Context.AddLifecycleEventListener(this);
        }

        public void OnDestroy()
        {

        }

        public void OnResume()
        {

        }

        public void OnSuspend()
        {

        }

        [ReactMethod]
        public void report(string name, string message, string stack)
        {
            // Ignore, if the package is null, or the error handler is not yet set.
            if (_package == null || _package.ErrorHandler == null)
            {
                return;
            }

            // The handler is read at call time, so one registered after this module was created
            // still receives reports.
            _package.ErrorHandler(new JSCrashException(name, message, stack));
        }
    }
}
