namespace SeldaNix.Protocol.Interfaces
{
    /// <summary>
    /// Class represents the protocol handler react module
    /// </summary>
    public interface IProtocolHandlerModule
    {
    }
}
