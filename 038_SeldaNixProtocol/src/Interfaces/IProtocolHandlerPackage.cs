namespace SeldaNix.Protocol.Interfaces
{
    /// <summary>
    /// Class represents the protocol handler package
    /// </summary>
    public interface IProtocolHandlerPackage
    {
        /// <summary>
        /// Gets the protocol handler module.
        /// </summary>
        /// <value>The protocol handler module.</value>
        IProtocolHandlerModule ProtocolHandlerModule { get; }
    }
}
