 /*
  * Three values, None, Optional and Required, where None is the default 0.
  */
 namespace SeldaNix.Protocol.DTOs
{
    public enum ProtocolSecurity
    {
        None,
        Optional,
        Required
    }
}
