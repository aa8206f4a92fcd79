// Stand-in for Griffin.WebServer's module contracts (Griffin.WebServer.Modules), run by the ModuleManager stand-in.
using System;

namespace Griffin.WebServer.Modules
{
    public enum ModuleResult
    {
        /// <summary>
        /// Go on with the next module.
        /// </summary>
        Continue,

        /// <summary>
        /// End the module chain for this request.
        /// </summary>
        Stop
    }

    public interface IAsyncModuleResult
    {
        IHttpContext Context { get; }

        ModuleResult Result { get; }
    }

    public class AsyncModuleResult : IAsyncModuleResult
    {
        public AsyncModuleResult(IHttpContext context, ModuleResult result)
        {
            Context = context;
            Result = result;
        }

        public IHttpContext Context { get; }

        public ModuleResult Result { get; }
    }

    /// <summary>
    /// A module that handles requests and hands its result to the callback.
    /// </summary>
    public interface IWorkerModule
    {
        void BeginRequest(IHttpContext context);

        void EndRequest(IHttpContext context);

        void HandleRequestAsync(IHttpContext context, Action<IAsyncModuleResult> callback);
    }
}
