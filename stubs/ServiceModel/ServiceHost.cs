// Stand-in for WCF (System.ServiceModel): a service host that serves one service object over local
// named pipes. Each call is one connection: the client writes {"Operation", "Arguments"} as JSON, the
// host runs the contract method on the service object (awaiting a returned Task) and writes back
// {"Result"} or {"Fault"}.
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace System.ServiceModel
{
    public class ServiceHost
    {
        private readonly object singletonInstance;
        private readonly Uri[] baseAddresses;
        private readonly List<(Type Contract, string PipeName)> endpoints = new List<(Type, string)>();
        private readonly List<NamedPipeServerStream> listening = new List<NamedPipeServerStream>();
        private volatile bool closed;

        public ServiceHost(object singletonInstance, params Uri[] baseAddresses)
        {
            // Unlike WCF, nothing checks that the service behavior's InstanceContextMode is
            // Single, which WCF demands for a singleton instance when the host opens.
            this.singletonInstance = singletonInstance ?? throw new ArgumentNullException(nameof(singletonInstance));
            this.baseAddresses = baseAddresses;
        }

        public ServiceDescription Description { get; } = new ServiceDescription();

        public void AddServiceEndpoint(Type implementedContract, Binding binding, string address)
        {
            endpoints.Add((implementedContract, NetNamedPipeBinding.PipeName(new Uri(baseAddresses[0], address))));
        }

        public void Open()
        {
            foreach (var endpoint in endpoints)
            {
                new Thread(() => Listen(endpoint.Contract, endpoint.PipeName)) { IsBackground = true }.Start();
            }
        }

        public void Close()
        {
            closed = true;
            lock (listening)
            {
                listening.ForEach(pipe => pipe.Dispose());
                listening.Clear();
            }
        }

        public IAsyncResult BeginClose(AsyncCallback callback, object state)
        {
            var task = Task.Factory.StartNew(_ => Close(), state);
            task.ContinueWith(t => callback?.Invoke(t));
            return task;
        }

        private void Listen(Type contract, string pipeName)
        {
            while (!closed)
            {
                var pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
                lock (listening)
                {
                    listening.Add(pipe);
                }
                try
                {
                    pipe.WaitForConnection();
                }
                catch (Exception) when (closed)
                {
                    return;
                }
                lock (listening)
                {
                    listening.Remove(pipe);
                }
                Task.Run(() => Serve(contract, pipe));
            }
        }

        private async Task Serve(Type contract, NamedPipeServerStream pipe)
        {
            using (pipe)
            {
                var reader = new BinaryReader(pipe);
                var writer = new BinaryWriter(pipe);
                var reply = new JObject();
                try
                {
                    var request = JObject.Parse(reader.ReadString());
                    var method = contract.GetMethod((string)request["Operation"]) ?? throw new MissingMethodException(contract.Name, (string)request["Operation"]);
                    var arguments = (JArray)request["Arguments"];
                    var parameters = method.GetParameters();
                    var values = parameters.Select((p, i) => arguments[i].ToObject(p.ParameterType)).ToArray();
                    // Calls run concurrently on the one instance, whereas WCF's default
                    // ConcurrencyMode.Single lets only one call into it at a time.
                    var result = method.Invoke(singletonInstance, values);
                    if (result is Task task)
                    {
                        await task.ConfigureAwait(false);
                        result = method.ReturnType.IsGenericType ? method.ReturnType.GetProperty("Result").GetValue(task) : null;
                    }
                    reply["Result"] = result == null ? JValue.CreateNull() : JToken.FromObject(result);
                }
                catch (Exception e)
                {
                    // The exception message always goes back to the client; WCF by default hides
                    // it unless exception details in faults are turned on.
                    reply["Fault"] = (e is Reflection.TargetInvocationException ? e.InnerException : e).Message;
                }
                writer.Write(reply.ToString());
                writer.Flush();
                pipe.WaitForPipeDrain();
            }
        }
    }
}
