namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// The signed-in user. The token is a credential.
    /// </summary>
    public class ActiveUser
    {
        public string Id { get; set; }

        public string Token { get; set; }
    }
}
