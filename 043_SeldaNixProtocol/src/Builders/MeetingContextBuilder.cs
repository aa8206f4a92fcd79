/*
 * Fills a single MeetingContext, either field by field or by merging JSON into it. Each Set method
 * writes one property, and its With twin calls it and returns the builder for chaining.
 * SetJsonObject overlays whatever properties a JSON object names on top of the current values. The
 * order of calls therefore decides which value wins: a later setter overrides earlier JSON, and
 * later JSON overrides earlier setters. Build hands back the context it has been filling.
 */
using SeldaNix.Protocol.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeldaNix.Protocol.Builders
{
    public class MeetingContextBuilder
    {
        #region Fields

        /// <summary>
        /// Created once per builder and never replaced. Build returns this same instance rather
        /// than a copy, so setter calls made after Build still change the object a caller already
        /// holds.
        /// </summary>
        private readonly MeetingContext meetingContext = new MeetingContext();

        #endregion

        #region Methods

        /// <summary>
        /// Values are stored exactly as given, null included. The DTO's null handling drops null
        /// strings when the context is serialized.
        /// </summary>
        public void SetMeetingApi(string value)
        {
            meetingContext.MeetingApi = value;
        }
        public MeetingContextBuilder WithMeetingApi(string value)
        {
            SetMeetingApi( value );
            return this;
        }
        public void SetMeetingId(string value)
        {
            meetingContext.MeetingId = value;
        }
        public MeetingContextBuilder WithMeetingId(string value)
        {
            SetMeetingId( value );
            return this;
        }
        public void SetMeetingTitle(string value)
        {
            meetingContext.MeetingTitle = value;
        }
        public MeetingContextBuilder WithMeetingTitle(string value)
        {
            SetMeetingTitle( value );
            return this;
        }
        public void SetRolePasscode(string value)
        {
            meetingContext.RolePasscode = value;
        }
        public MeetingContextBuilder WithRolePasscode(string value)
        {
            SetRolePasscode( value );
            return this;
        }
        public void SetParticipantPasscode(string value)
        {
            meetingContext.ParticipantPasscode = value;
        }
        public MeetingContextBuilder WithParticipantPasscode(string value)
        {
            SetParticipantPasscode( value );
            return this;
        }
        public void SetSource(string value)
        {
            meetingContext.Source = value;
        }
        public MeetingContextBuilder WithSource(string value)
        {
            SetSource( value );
            return this;
        }
        public void SetUserFullName(string value)
        {
            meetingContext.UserFullName = value;
        }
        public MeetingContextBuilder WithUserFullName(string value)
        {
            SetUserFullName( value );
            return this;
        }
        public void SetUserLocale(string value)
        {
            meetingContext.UserLocale = value;
        }
        public MeetingContextBuilder WithUserLocale(string value)
        {
            SetUserLocale( value );
            return this;
        }
        public void SetMeetingAccessToken(string value)
        {
            meetingContext.MeetingAccessToken = value;
        }
        public MeetingContextBuilder WithMeetingAccessToken(string value)
        {
            SetMeetingAccessToken( value );
            return this;
        }
        public void SetUserToken(string value)
        {
            meetingContext.UserToken = value;
        }
        public MeetingContextBuilder WithUserToken(string value)
        {
            SetUserToken( value );
            return this;
        }
        public void SetMixPanelConnectionId(string value)
        {
            meetingContext.MixpanelConnectionId = value;
        }
        public MeetingContextBuilder WithMixPanelConnectionId(string value)
        {
            SetMixPanelConnectionId( value );
            return this;
        }
        /// <summary>
        /// Stored as given, but MeetingContext serializes the value only when it is above zero. A
        /// value of 0 or -5 leaves "enterprise_id" out of the JSON.
        /// </summary>
        public void SetEnterpriseId(int value)
        {
            meetingContext.EnterpriseId = value;
        }
        public MeetingContextBuilder WithEnterpriseId(int value)
        {
            SetEnterpriseId( value );
            return this;
        }
        /// <summary>
        /// Like the enterprise id, any value of 0 or less is omitted from the serialized
        /// "seldanix_distinct_id".
        /// </summary>
        public void SetSeldanixDistinctId(int value)
        {
            meetingContext.SeldanixDistinctId = value;
        }
        public MeetingContextBuilder WithSeldanixDistinctId(int value)
        {
            SetSeldanixDistinctId( value );
            return this;
        }
        /// <summary>
        /// A null object is ignored. Otherwise the JSON is written as compact text and merged into
        /// the existing context with PopulateObject. Only properties named in the JSON are
        /// overwritten, so {"meeting_id":"a"} replaces MeetingId and keeps every other value.
        /// </summary>
        public void SetJsonObject(JObject value)
        {
            if( value == null )
            {
                return;
            }
            try
            {
                var json = value.ToString( Formatting.None );
                // Matching uses the JsonProperty names of MeetingContext, such as "meeting_id",
                // not the C# property names.
                JsonConvert.PopulateObject( json, meetingContext );
            }
            catch
            {
                // Invalid json, ignoring the object silently...
            }
        }
        public MeetingContextBuilder WithJsonObject(JObject value)
        {
            SetJsonObject( value );
            return this;
        }
        /// <summary>
        /// Returns the live, shared instance described above.
        /// </summary>
        public MeetingContext Build()
        {
            return meetingContext;
        }

        #endregion
    }
}
