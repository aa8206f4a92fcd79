 /*
  * Defines the meeting data carried in a meeting protocol URL, with snake_case JSON names and a
  * "ctxver" version field. Null strings are left out of the JSON by the object-level null
  * handling. The two integer ids are written only when positive, through Json.NET's
  * ShouldSerialize naming convention. ShallowCopy gives the builders a copy they can hand out.
  */
 using Newtonsoft.Json;

namespace SeldaNix.Protocol.DTOs
{
    [JsonObject( ItemNullValueHandling = NullValueHandling.Ignore )]
    public class MeetingContext
    {
        #region Properties
        [JsonProperty( "meeting_api" )]
        public string MeetingApi { get; set; }
        [JsonProperty( "meeting_id" )]
        public string MeetingId { get; set; }
        [JsonProperty( "meeting_title" )]
        public string MeetingTitle { get; set; }
        [JsonProperty( "role_passcode" )]
        public string RolePasscode { get; set; }
        [JsonProperty( "participant_passcode" )]
        public string ParticipantPasscode { get; set; }
        [JsonProperty( "source" )]
        public string Source { get; set; }
        [JsonProperty( "user_full_name" )]
        public string UserFullName { get; set; }
        [JsonProperty( "user_locale" )]
        public string UserLocale { get; set; }
        [JsonProperty( "meeting_access_token" )]
        public string MeetingAccessToken { get; set; }
        [JsonProperty( "user_token" )]
        public string UserToken { get; set; }
        [JsonProperty( "mixpanel_connection_id" )]
        public string MixpanelConnectionId { get; set; }
        [JsonProperty( "enterprise_id" )]
        public int EnterpriseId { get; set; }
        [JsonProperty( "seldanix_distinct_id" )]
        public int SeldanixDistinctId { get; set; }
        /// <summary>
        /// Every new instance starts at "1.0.0", so the "ctxver" field is present unless someone
        /// sets it to null.
        /// </summary>
        [JsonProperty( "ctxver" )]
        public string Version { get; set; } = "1.0.0";
        #endregion

        #region Methods
        /// <summary>
        /// All members are strings or ints, so the copy can be reassigned freely without touching
        /// the original.
        /// </summary>
        public MeetingContext ShallowCopy()
        {
            return (MeetingContext)MemberwiseClone();
        }
        /// <summary>
        /// Json.NET finds this method by its name pattern. EnterpriseId 0 omits "enterprise_id"; 42
        /// writes it.
        /// </summary>
        public bool ShouldSerializeEnterpriseId()
        {
            return EnterpriseId > 0;
        }
        public bool ShouldSerializeSeldanixDistinctId()
        {
            return SeldanixDistinctId > 0;
        }
        #endregion
    }
}
