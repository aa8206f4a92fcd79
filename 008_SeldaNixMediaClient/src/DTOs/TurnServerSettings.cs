/*
 * Bundles the ForceTurn flag with a TurnServerCollection for JSON transport with camelCase names.
 * The copy constructor and DeepCopy build a fresh collection of deep-copied servers. Equals and
 * GetHashCode combine the flag with the collection's order-free set equality and hash.
 */
using System;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class TurnServerSettings : IEquatable<TurnServerSettings>, ICopyable<TurnServerSettings>
    {
        #region Get/Set Properties

        public bool ForceTurn { get; set; }

        /// <summary>
        /// The field starts as an empty collection and the setter never stores null, so readers and
        /// GetHashCode get an empty set instead of null.
        /// </summary>
        private TurnServerCollection turnServers = new TurnServerCollection();
        public TurnServerCollection TurnServers
        {
            get
            {
                return turnServers;
            }
            set
            {
                // Null clears the current collection in place instead of replacing it. Any other
                // value is stored as the same instance, not a copy, so changes made through either
                // reference are shared.
                if (value == null)
                {
                    turnServers.Clear();
                    return;
                }

                turnServers = value;
            }
        }

        #endregion

        #region TurnServerSettings Constructors

        public TurnServerSettings()
        {
        }

        public TurnServerSettings(TurnServerSettings original)
        {
            if (original == null)
            {
                return;
            }

            ForceTurn = original.ForceTurn;
            // Goes through the collection's copy constructor, so the new settings own deep copies
            // of every server.
            TurnServers = new TurnServerCollection(original.TurnServers);
        }

        #endregion


        #region From Interface ICopyable<TurnServerSettings>

        public TurnServerSettings DeepCopy()
        {
            return new TurnServerSettings(this);
        }

        #endregion

        private const int bigPrimeNumberForComputingHashCode = 397;

        #region From Class IEquatable<TurnServerSettings>

        public bool Equals(TurnServerSettings other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (ForceTurn != other.ForceTurn)
            {
                return false;
            }

            // Uses the collection's == operator, which compares contents with SetEquals rather
            // than references.
            return TurnServers == other.TurnServers;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TurnServerSettings);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // For an empty collection (hash 793) with ForceTurn true, this gives (793 * 397) ^
                // 1 = 314821 ^ 1 = 314820.
                return ((turnServers != null ? turnServers.GetHashCode() : 0) * bigPrimeNumberForComputingHashCode) ^ ForceTurn.GetHashCode();
            }
        }

        public static bool operator ==(TurnServerSettings left, TurnServerSettings right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        public static bool operator !=(TurnServerSettings left, TurnServerSettings right)
        {
            return !(left == right);
        }

        #endregion

        public override string ToString()
        {
            return $"{nameof(ForceTurn)} = {ForceTurn}, {nameof(TurnServers)} = [{TurnServers}]";
        }
    }
}
