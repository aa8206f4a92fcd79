namespace SeldaNix.MediaClient.Protocol.Utils
{
    /// <summary>
    /// A call queued on a <see cref="CallDispatcher"/>.
    /// </summary>
    public delegate void CallDelegate();
}
