 /*
  * Validation result codes; None is the default value 0, and the others name failure kinds.
  */
 namespace SeldaNix.Protocol.DTOs
{
    public enum ProtocolValidationError
    {
        None,
        Exception,
        InvalidScheme,
        UnexpectedProtocol,
        Malformed,
        NotSupported,
        AuthenticationFailed
    }
}
