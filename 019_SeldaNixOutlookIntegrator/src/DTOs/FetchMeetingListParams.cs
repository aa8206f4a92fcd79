/*
 * Carries the options for a meeting-list fetch, serialized as camel-case JSON, and offers three
 * ways to duplicate them: the copy constructor, ShallowCopy and DeepCopy.
 */
using Newtonsoft.Json;
using System;

namespace SeldaNix.OutlookIntegrator.DTOs {
    [Serializable]
    public sealed class FetchMeetingListParams {

        public FetchMeetingListParams ( ) {
        }

        public FetchMeetingListParams ( FetchMeetingListParams source ) {
            // A null source leaves the defaults in place: MaxDaysToFetch 0, and MaxResults and
            // Timeout -1.
            if ( source == null )
                return;
            MaxDaysToFetch = source.MaxDaysToFetch;
            MaxResults = source.MaxResults;
        }

        public FetchMeetingListParams ShallowCopy ( ) {
            return ( FetchMeetingListParams ) MemberwiseClone ( );
        }

        public FetchMeetingListParams DeepCopy ( ) {
            // MemberwiseClone already copies every property, Timeout included; all of them are
            // ints, so the copy shares no state with the original.
            var other = ( FetchMeetingListParams ) MemberwiseClone ( );
            other.MaxDaysToFetch = MaxDaysToFetch;
            other.MaxResults = MaxResults;
            return other;
        }

        public override String ToString ( ) {
            return String.Format ( "FetchMeetingListParams [{0}]: MaxResults: {1}, Timeout: {2}, MaxDaysToFetch: {3}", GetHashCode ( ), MaxResults, Timeout, MaxDaysToFetch );
        }

        [JsonProperty ("maxDaysToFetch")]
        public int MaxDaysToFetch { set; get; }

        [JsonProperty ("maxResults")]
        public int MaxResults { set; get; } = -1;

        [JsonProperty ("timeout")]
        public int Timeout { set; get; } = -1;

    }
}
