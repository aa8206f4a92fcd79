/*
 * Requires implementers to expose one protocol handler module, read-only.
 */
namespace SeldaNix.ProtocolHandler.Interfaces
{
    public interface IProtocolHandlerPackage
    {
        IProtocolHandlerModule ProtocolHandlerModule { get; }
    }
}
