using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Linq;
namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Represents a TURN server for use with WebRTC-based connections.
    /// </summary>
    /// <remarks>
    /// This type is serializable.
    /// The property names are changed per the naming convention defined by the Media team's REST design.
    /// </remarks>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class TurnServer : IEquatable<TurnServer>, ICopyable<TurnServer>
    {
        /// <summary>
        /// Creates a new empty <see cref="TurnServer"/> instance.
        /// </summary>
        /// <remarks>
        /// This default constructor exists to support the use of JSON serialization using only public properties.
        /// </remarks>
        public TurnServer()
        {
            // See remarks above.
        }

        /// <summary>
        /// Creates a new <see cref="TurnServer"/> instance as a copy of the provided instance.
        /// </summary>
        /// <param name="original">The original instance to copy from.</param>
        public TurnServer(TurnServer original)
        {
            // A null original leaves every string empty and every number zero.
            if (original == null) return;

            // Null strings in the original become empty strings in the copy, so a copy never holds
            // null strings. Because Equals treats null and empty as different, a copy of an
            // instance whose string properties were set to null will not compare equal to it.
            Protocol = original.Protocol ?? string.Empty;
            Address = original.Address ?? string.Empty;
            Username = original.Username ?? string.Empty;
            Password = original.Password ?? string.Empty;
            Hostname = original.Hostname ?? string.Empty;

            // The numeric properties are value types and are copied as they are.
            Port = original.Port;
            Priority = original.Priority;
            Bandwidth = original.Bandwidth;
        }

        #region ICopyable Implementation
        /// <inheritdoc />
        public TurnServer DeepCopy()
        {
            // Strings are immutable, so sharing their references still yields an independent copy.
            return new TurnServer(this);
        }

        #endregion ICopyable Implementation

        /// <summary>
        /// The protocol over which to speak to the server.
        /// </summary>
        /// <remarks>
        /// Typically &quot;udp&quot;, &quot;tcp&quot;.
        /// </remarks>
        public string Protocol { get; set; } = string.Empty;

        /// <summary>
        /// The network address (IP or hostname) of the server.
        /// </summary>
        /// <remarks>
        /// The remote IP address the <see cref="Port"/> will be on.
        /// </remarks>
        public string Address { get; set; } = string.Empty;

        /// <summary>
        /// The network port to connect to the server.
        /// </summary>
        public uint Port { get; set; }

        /// <summary>
        /// The username to use for authorization to the server.
        /// </summary>
        public string Username { get; set; } = string.Empty;

        /// <summary>
        /// The password to use for authorization to the server.
        /// </summary>
        public string Password { get; set; } = string.Empty;

        /// <summary>
        /// The TURN hostname.
        /// </summary>
        /// <remarks>
        /// This should be the TURN hostname and port without the scheme prefix.
        /// </remarks>
        public string Hostname { get; set; } = string.Empty;

        /// <summary>
        /// The relative priority of the server.
        /// </summary>
        /// <remarks>
        /// 1 = Highest, 50 = Lowest
        /// </remarks>
        public uint Priority { get; set; }

        /// <summary>
        /// The relative bandwidth of the server.
        /// </summary>
        /// <remarks>
        /// Larger values are higher numbers on the scale.
        /// </remarks>
        public uint Bandwidth { get; set; }

        #region IEquatable Implementation

        /// <inheritdoc />
        public bool Equals(TurnServer other)
        {
            // A null argument is never equal. This also covers Equals(object) when the argument is
            // not a TurnServer.
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;

            // string.Equals is an ordinal, case-sensitive comparison, so "UDP" and "udp" are
            // different protocols here. Two nulls compare equal.
            if (!string.Equals(Protocol, other.Protocol)) return false;
            if (!string.Equals(Address, other.Address)) return false;
            if (Port != other.Port) return false;
            if (!string.Equals(Username, other.Username)) return false;
            if (!string.Equals(Password, other.Password)) return false;
            if (!string.Equals(Hostname, other.Hostname)) return false;
            if (Priority != other.Priority) return false;

            // All eight properties take part. This set must stay in step with GetHashCode so that
            // equal instances hash alike.
            return Bandwidth == other.Bandwidth;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return Equals(obj as TurnServer);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Overflow from the repeated multiplication by 397 is allowed to wrap instead of
            // throwing.
            unchecked
            {
                // A null string hashes as 0, which agrees with Equals treating two nulls as equal.
                // An empty string hashes differently from null, just as it compares differently.
                var hashCode = Protocol != null ? Protocol.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (Address != null ? Address.GetHashCode() : 0);
                // Port, Priority and Bandwidth are uint values and are hashed directly. A Port of
                // 0 contributes 0 before being mixed by the next multiply.
                hashCode = (hashCode * 397) ^ Port.GetHashCode();
                hashCode = (hashCode * 397) ^ (Username != null ? Username.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Password != null ? Password.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Hostname != null ? Hostname.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Priority.GetHashCode();
                hashCode = (hashCode * 397) ^ Bandwidth.GetHashCode();
                return hashCode;
            }
        }

        /// <inheritdoc />
        public static bool operator ==(TurnServer left, TurnServer right)
        {
            // Two nulls compare equal here. This check also skips the field comparison when both
            // sides are the same instance.
            if (ReferenceEquals(left, right)) return true;
            // Only the left side can be null at this point, and the right side is not, so the
            // result is false. A null right side is handled inside Equals.
            if (ReferenceEquals(left, null)) return false;
            return left.Equals(right);
        }

        /// <inheritdoc />
        public static bool operator !=(TurnServer left, TurnServer right)
        {
            // Defined as the exact negation of == so the two operators can never disagree.
            return !(left == right);
        }

        #endregion IEquatable Implementation

        #region Object Overrides
        /// <inheritdoc />
        public override string ToString()
        {
            return $"{nameof(Protocol)} = {Protocol}, {nameof(Address)} = {Address}, {nameof(Port)} = {Port}, {nameof(Username)} = {Username}, " +
                   $"{nameof(Password)} = {Password}, {nameof(Hostname)} = {Hostname}, {nameof(Priority)} = {Priority}, {nameof(Bandwidth)} = {Bandwidth}";
        }
        #endregion Object Overrides

    }
}
