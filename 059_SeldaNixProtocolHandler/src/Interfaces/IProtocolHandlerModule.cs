namespace SeldaNix.ProtocolHandler.Interfaces
{
    /// <summary>
    /// Protocol handler react module.
    /// </summary>
    public interface IProtocolHandlerModule
    {
    }
}
