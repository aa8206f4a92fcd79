// Stand-in for WCF (System.ServiceModel): the client side. CreateChannel returns a proxy for the
// contract that sends each call to the ServiceHost's named pipe and returns (or completes its Task
// with) the reply.
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace System.ServiceModel
{
    public class ChannelFactory<TChannel>
    {
        private readonly EndpointAddress remoteAddress;

        public ChannelFactory(Binding binding, EndpointAddress remoteAddress)
        {
            // The binding is ignored: every channel goes over the named pipe taken from the
            // address, whereas WCF builds the channel from the binding.
            this.remoteAddress = remoteAddress;
        }

        public TChannel CreateChannel()
        {
            return (TChannel)new ChannelProxy(typeof(TChannel), NetNamedPipeBinding.PipeName(remoteAddress.Uri)).GetTransparentProxy();
        }
    }

    internal sealed class ChannelProxy : RealProxy, IRemotingTypeInfo
    {
        private static readonly MethodInfo SendAsyncMethod = typeof(ChannelProxy).GetMethod(nameof(SendAsync), BindingFlags.NonPublic | BindingFlags.Instance);
        private readonly Type contract;
        private readonly string pipeName;
        private TimeSpan operationTimeout = TimeSpan.FromMinutes(1);
        private bool closed;

        public ChannelProxy(Type contract, string pipeName) : base(contract)
        {
            this.contract = contract;
            this.pipeName = pipeName;
        }

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsAssignableFrom(contract) || fromType == typeof(IContextChannel) || fromType == typeof(IDisposable);
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            object result = null;
            try
            {
                if (method.DeclaringType == typeof(IDisposable))
                {
                    closed = true;
                }
                else if (method.DeclaringType == typeof(IContextChannel))
                {
                    if (method.Name.StartsWith("set_"))
                    {
                        operationTimeout = (TimeSpan)call.Args[0];
                    }
                    else
                    {
                        result = operationTimeout;
                    }
                }
                else if (typeof(Task).IsAssignableFrom(method.ReturnType))
                {
                    result = method.ReturnType.IsGenericType
                        ? SendAsyncMethod.MakeGenericMethod(method.ReturnType.GetGenericArguments()[0]).Invoke(this, new object[] { method.Name, call.Args })
                        : Task.Run(() => Send(method.Name, call.Args));
                }
                else
                {
                    result = Send(method.Name, call.Args)?.ToObject(method.ReturnType);
                }
            }
            catch (Exception e)
            {
                return new ReturnMessage(e is TargetInvocationException ? e.InnerException : e, call);
            }
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }

        private async Task<T> SendAsync<T>(string operation, object[] arguments)
        {
            var result = await Task.Run(() => Send(operation, arguments)).ConfigureAwait(false);
            return result == null ? default(T) : result.ToObject<T>();
        }

        private JToken Send(string operation, object[] arguments)
        {
            if (closed)
            {
                throw new ObjectDisposedException(contract.Name);
            }

            using (var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut))
            {
                // Only the pipe connect is bounded by the operation timeout, and the reply is
                // awaited without limit; WCF times out the whole call.
                pipe.Connect((int)Math.Min(operationTimeout.TotalMilliseconds, int.MaxValue));
                var writer = new BinaryWriter(pipe);
                writer.Write(new JObject { ["Operation"] = operation, ["Arguments"] = JArray.FromObject(arguments) }.ToString());
                writer.Flush();
                var reply = JObject.Parse(new BinaryReader(pipe).ReadString());
                if (reply["Fault"] != null)
                {
                    // A service fault arrives here as an InvalidOperationException carrying the
                    // message, whereas a WCF client gets a FaultException.
                    throw new InvalidOperationException((string)reply["Fault"]);
                }
                var result = reply["Result"];
                return result == null || result.Type == JTokenType.Null ? null : result;
            }
        }
    }
}
