// Stand-in for WCF (System.ServiceModel): contract attributes, bindings and addresses, called members only.
using System.ServiceModel.Channels;

namespace System.ServiceModel
{
    /// <summary>
    /// These attributes carry no settings, unlike WCF's, and neither the proxy nor the host reads
    /// them; contracts are used through reflection on the interface type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public sealed class ServiceContractAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class OperationContractAttribute : Attribute
    {
    }

    public enum InstanceContextMode
    {
        PerSession,
        PerCall,
        Single
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceBehaviorAttribute : Attribute
    {
        public InstanceContextMode InstanceContextMode { get; set; } = InstanceContextMode.PerSession;
    }

    public interface IContextChannel
    {
        TimeSpan OperationTimeout { get; set; }
    }

    public class EndpointAddress
    {
        public EndpointAddress(string uri)
        {
            Uri = new Uri(uri);
        }

        public Uri Uri { get; }
    }

    /// <summary>
    /// Local named pipe; a net.pipe://localhost/A/B address is the pipe "A.B".
    /// </summary>
    public class NetNamedPipeBinding : Binding
    {
        internal static string PipeName(Uri address) => address.AbsolutePath.Trim('/').Replace('/', '.');
    }
}

namespace System.ServiceModel.Channels
{
    public abstract class Binding
    {
    }
}

namespace System.ServiceModel.Description
{
    using System.Collections.Generic;
    using System.Linq;

    public class ServiceDescription
    {
        public BehaviorCollection Behaviors { get; } = new BehaviorCollection { new ServiceBehaviorAttribute() };
    }

    public class BehaviorCollection : List<object>
    {
        public T Find<T>() => this.OfType<T>().FirstOrDefault();
    }
}
