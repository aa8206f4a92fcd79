namespace SeldaNix.MediaClient.Protocol.Session
{
    /// <summary>
    /// The server end of a protocol session: it answers version requests and startup commands.
    /// </summary>
    public interface IProtocolSessionServer : IProtocolSession
    {
    }

    /// <summary>
    /// A client session that receives the remote process's log files.
    /// </summary>
    public interface ILoggingSessionClient : IProtocolSessionClient
    {
    }
}
