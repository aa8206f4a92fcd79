namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// The meeting the user is in. The token is a credential.
    /// </summary>
    public class ActiveMeeting
    {
        public string Id { get; set; }

        public string Guid { get; set; }

        public string LeaderId { get; set; }

        public string Token { get; set; }

        public string CallGuid { get; set; }
    }
}
