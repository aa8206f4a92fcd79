/*
 * Carries one meeting feature switch, remote desktop control, as a JSON object with camelCase
 * names, and gives it value semantics. Copies go through the copy constructor, and Equals,
 * GetHashCode and the operators all compare that single flag.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class MeetingCapabilities : IEquatable<MeetingCapabilities>, ICopyable<MeetingCapabilities>
    {
        #region Get/Set Properties

        /// <summary>
        /// Flag to enable/disable the capability of taking remote control over a meeting member's desktop share.
        /// Can transmit keyboard events to the other end user, for example, clicking on the screen area to take
        /// system mouse and keyboard's control in other participant's machine.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableRemoteDesktopControl { get; set; } = true;

        #endregion

        #region MeetingCapabilities Constructors

        public MeetingCapabilities()
        {
        }

        /// <summary>
        /// Copies the flag from another instance; a null source leaves the default of true in place
        /// instead of throwing.
        /// </summary>
        public MeetingCapabilities(MeetingCapabilities original)
        {
            if (original == null)
            {
                return;
            }

            EnableRemoteDesktopControl = original.EnableRemoteDesktopControl;
        }


        #endregion

        #region From Interface ICopyable<MeetingCapabilities>

        /// <summary>
        /// DeepCopy goes through the copy constructor, so any new property must be copied there to
        /// reach DeepCopy as well.
        /// </summary>
        public MeetingCapabilities DeepCopy()
        {
            return new MeetingCapabilities(this);
        }

        #endregion

        #region From Class IEquatable<MeetingCapabilities>

        public bool Equals(MeetingCapabilities other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Only the flag is compared, so two separately built instances with the same setting
            // are equal.
            return EnableRemoteDesktopControl == other.EnableRemoteDesktopControl;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MeetingCapabilities);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A boolean hashes to 1 for true and 0 for false, so instances that are equal by
                // Equals always share a hash.
                return EnableRemoteDesktopControl.GetHashCode();
            }
        }

        public static bool operator ==(MeetingCapabilities left, MeetingCapabilities right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            // This is reached only when the references differ: a null left with a non-null right
            // gives false, and otherwise Equals handles a null right by returning false.
            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        public static bool operator !=(MeetingCapabilities left, MeetingCapabilities right)
        {
            return !(left == right);
        }

        #endregion

        public override string ToString()
        {
            return $"{nameof(EnableRemoteDesktopControl)} = {EnableRemoteDesktopControl}";
        }
    }
}
