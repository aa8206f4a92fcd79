 using System;
using SeldaNix.Protocol.DTOs;
using SeldaNix.Protocol.Exceptions;
using SeldaNix.Protocol.Utilities;
using SeldaNix.Windows.Common.Base32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeldaNix.Protocol.Builders
{
    public class MeetingProtocolBuilder
    {
        #region Constants

        private const string ProtocolCommand = "seldador://meeting";

        #endregion

        #region Constructors

        #endregion

        #region Properties

        /// <summary>
        /// Null until one of the setters runs. Build still works then, because Context substitutes
        /// a fresh MeetingContext.
        /// </summary>
        private MeetingContext meetingContext;

        public MeetingContext Context
        {
            // Returns a shallow copy, so reassigning properties on the returned object does not
            // change the context the builder will encode.
            get { return meetingContext?.ShallowCopy() ?? new MeetingContext(); }
        }

        #endregion

        #region Methods

        public void SetMeetingContext(MeetingContext value)
        {
            // Keeps the caller's instance itself, so later edits the caller makes to that object
            // show up in the next Build.
            meetingContext = value ?? new MeetingContext();
        }
        public MeetingProtocolBuilder WithMeetingContext(MeetingContext value)
        {
            SetMeetingContext( value );
            return this;
        }
        public void SetJObject(JObject value)
        {
            if( value == null )
            {
                return;
            }

            try
            {
                // Replaces the whole context instead of merging into it. If the conversion throws,
                // the exception is swallowed and the previous context stays.
                meetingContext = value.ToObject<MeetingContext>();
            }
            catch { }
        }
        public MeetingProtocolBuilder WithObject(JObject value)
        {
            SetJObject( value );
            return this;
        }
        public Uri Build()
        {
            return Build( true );
        }
        public Uri Build(bool withSecurityContext)
        {
            return Build( withSecurityContext, -1 );
        }
        public Uri Build(bool withSecurityContext, int timeoutInSeconds)
        {
            try
            {
                var jsonObject = JsonConvert.SerializeObject( Context ?? new MeetingContext() );
                // The JSON text is encoded before it goes into the URL, and the encoded result is
                // used directly as the final path segment.
                var encodedString = Crockford.Encode( jsonObject );
                var url = $"{ProtocolCommand}/{encodedString}";
                return new Uri( ( withSecurityContext ? url.AddSecurityContext( timeoutInSeconds ) : url ) );
            }
            catch(Exception ex)
            {
                // Serialization, encoding and Uri parse failures all surface as this exception,
                // with the cause as the inner exception.
                throw new CustomProtocolBuilderException( "Failed to build the meeting protocol url", ex );
            }
        }
        #endregion
    }
}
