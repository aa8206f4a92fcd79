namespace SeldaNix.MediaClient.DTOs
{
    using System;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// Defines the <see cref="DCPSettings"/>
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class DCPSettings: IEquatable<DCPSettings>, ICopyable<DCPSettings>
    {
        /// <summary>
        /// Gets or sets the SipPort
        /// </summary>
        public uint SipPort
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the CallGuid
        /// </summary>
        public string CallGuid
        {
            get;
            set;
        } = string.Empty;

        /// <summary>
        /// Gets or sets the SerialNumber
        /// </summary>
        public string SerialNumber
        {
            get;
            set;
        } = string.Empty;

        /// <summary>
        /// Gets or sets the IpAddress
        /// </summary>
        public string IpAddress
        {
            get;
            set;
        } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="DCPSettings"/> class.
        /// </summary>
        public DCPSettings()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DCPSettings"/> class.
        /// </summary>
        /// <param name="original">The <see cref="DCPSettings"/></param>
        public DCPSettings(DCPSettings original)
        {
            // A null source leaves the empty-string defaults in place; null strings in the source
            // also become empty here, so a copy never holds null strings.
            if (original == null) { return; }
            CallGuid = original.CallGuid ?? string.Empty;
            IpAddress = original.IpAddress ?? string.Empty;
            SerialNumber = original.SerialNumber ?? string.Empty;
            SipPort = original.SipPort;
        }

        /// <summary>
        /// The DeepCopy
        /// </summary>
        /// <returns>The <see cref="DCPSettings"/></returns>
        public DCPSettings DeepCopy()
        {
            return new DCPSettings(this);
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="other">The <see cref="DCPSettings"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public bool Equals(DCPSettings other)
        {
            if (ReferenceEquals(other, null)) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            // string.Equals here is ordinal and case-sensitive, so an IpAddress or CallGuid that
            // differs only in case makes the settings unequal.
            if (!string.Equals(CallGuid, other.CallGuid)) { return false; }
            if (!string.Equals(SerialNumber, other.SerialNumber)) { return false; }
            if (!string.Equals(IpAddress, other.IpAddress)) { return false; }
            return SipPort == other.SipPort;
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="obj">The <see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as DCPSettings);
        }

        /// <summary>
        /// The GetHashCode
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = CallGuid != null ? CallGuid.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (SerialNumber != null ? SerialNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (IpAddress != null ? IpAddress.GetHashCode() : 0);
                // A SipPort above int.MaxValue wraps to a negative int inside unchecked instead of
                // throwing; for example 4294967295 becomes -1.
                hashCode = (hashCode * 397) ^ (int)SipPort;
                return hashCode;
            }
        }

        /// <summary>
        /// The ==
        /// </summary>
        /// <param name="left">The <see cref="DCPSettings"/></param>
        /// <param name="right">The <see cref="DCPSettings"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator ==(DCPSettings left, DCPSettings right)
        {
            if (ReferenceEquals(left, right)) { return true; }
            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        /// <summary>
        /// The !=
        /// </summary>
        /// <param name="left">The <see cref="DCPSettings"/></param>
        /// <param name="right">The <see cref="DCPSettings"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator !=(DCPSettings left, DCPSettings right)
        {
            return !(left == right);
        }

        /// <summary>
        /// The ToString
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public override string ToString()
        {
            return
                $"{nameof(CallGuid)} = {CallGuid}, {nameof(SerialNumber)} = {SerialNumber}, {nameof(IpAddress)} = {IpAddress}, {nameof(SipPort)} = {SipPort}";
        }

        /// <summary>
        /// The IsValidationSuccess
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        public bool IsValidationSuccess()
        {
            // SipPort is not checked, so a port of 0 still passes as long as all three strings are
            // non-empty.
            return !string.IsNullOrEmpty(SerialNumber) && !string.IsNullOrEmpty(IpAddress) &&
                   !string.IsNullOrEmpty(CallGuid);
        }
    }
}
