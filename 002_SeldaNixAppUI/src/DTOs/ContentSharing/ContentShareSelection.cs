/*
 * Holds one choice of content to share (a desktop on a given monitor, an application, a window or
 * a whiteboard) and moves it to and from JSON through Newtonsoft attributes. The share type goes
 * through ContentShareTypeConverter as a lowercase word. The copy constructor and DeepCopy build
 * instances with fresh strings and a new AppIcon, while ShallowCopy shares references. Equality
 * and hashing look only at the share type, monitor, application and window fields, so the icon and
 * the two sharing flags never change whether two selections compare equal.
 */
using System;
using SeldaNix.ApplicationCore.DTOs;
using Newtonsoft.Json;
using SeldaNix.AppUI.DTOs.ContentSharing.Converters;

namespace SeldaNix.AppUI.DTOs.ContentSharing
{
    public class ContentShareSelection
    {
        [JsonProperty("contentShareType")]
        [JsonConverter(typeof(ContentShareTypeConverter))]
        public UIContentShareType ShareType { get; set; }

        [JsonProperty("monitorId")]
        public string MonitorId { get; set; }
        [JsonProperty("monitorNumber")]
        public int MonitorNumber { get; set; }
        /// <summary>
        /// Kept out of JSON and out of equality and hashing.
        /// </summary>
        [JsonIgnore]
        public AppIcon Icon { get; set; }

        [JsonProperty("appId")]
        public int ApplicationId { get; set; }
        [JsonProperty("appName")]
        public string ApplicationName { get; set; }

        /// <summary>
        /// Written only for window shares; see ShouldSerializeWindowHandle.
        /// </summary>
        [JsonProperty("windowHandle")]
        public UInt64 WindowHandle { get; set; }
        [JsonProperty("windowTitle")]
        public string WindowTitle { get; set; }

        /// <summary>
        /// The monitor's device name, under the name the collaboration code uses: MonitorId.
        /// </summary>
        [JsonIgnore]
        public string DeviceName { get => MonitorId; set => MonitorId = value; }

        /// <summary>
        /// Whether the computer's sound is shared with the content.
        /// </summary>
        [JsonProperty("enableAudioSharing")]
        public bool EnableAudioSharing { get; set; }

        /// <summary>
        /// Whether the presenter is shown over the content (weather person mode).
        /// </summary>
        [JsonProperty("enableWeatherPersonMode")]
        public bool EnableWeatherPersonMode { get; set; }

        public ContentShareSelection() { }

        /// <summary>
        /// A null original returns at once and leaves every property at its default. Null strings
        /// in the original become empty strings here.
        /// </summary>
        public ContentShareSelection(ContentShareSelection original)
        {
            if (original == null)
                return;

            this.ShareType = original.ShareType;

            this.MonitorId = original.MonitorId != null ? string.Copy(original.MonitorId) : string.Empty;
            this.MonitorNumber = original.MonitorNumber;

            this.ApplicationId = original.ApplicationId;
            this.ApplicationName = original.ApplicationName != null ? string.Copy(original.ApplicationName) : string.Empty;

            this.WindowHandle = original.WindowHandle;
            this.WindowTitle = original.WindowTitle != null ? string.Copy(original.WindowTitle) : string.Empty;

            // Builds a new AppIcon from the original's icon rather than sharing that reference.
            this.Icon = new AppIcon(original.Icon);
        }

        #region - Equality helpers -
        public static bool operator ==(ContentShareSelection left, ContentShareSelection right)
        {
            // This check is true both when the two are the same instance and when both are null.
            if (object.ReferenceEquals(left, right)) return true;

            // The object cast makes the null test skip this operator, so it does not recurse.
            return ((object)left != null && left.Equals(right));
        }

        public static bool operator !=(ContentShareSelection left, ContentShareSelection right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            if (ReferenceEquals(this, obj)) return true;

            // Needs the exact runtime type, so a derived instance never equals a base one even
            // when their fields match.
            return ((obj.GetType() == GetType()) && IsEqual((ContentShareSelection)obj));
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Starts at 64819, then for each field multiplies by 397 and XORs in that field's
                // hash; unchecked lets the product wrap instead of throwing. Every hashed field is
                // also compared in IsEqual, so equal selections always hash equal.
                int hashcode = 64819;

                hashcode = (hashcode * 397) ^ this.ShareType.GetHashCode();
                hashcode = (hashcode * 397) ^ (this.MonitorId != null ? this.MonitorId.GetHashCode() : 0);
                hashcode = (hashcode * 397) ^ (this.ApplicationId.GetHashCode());
                hashcode = (hashcode * 397) ^ (this.ApplicationName != null ? this.ApplicationName.GetHashCode() : 0);
                hashcode = (hashcode * 397) ^ (this.WindowHandle.GetHashCode());
                hashcode = (hashcode * 397) ^ (this.WindowTitle != null ? this.WindowTitle.GetHashCode() : 0);

                return hashcode;
            }
        }
        #endregion

        #region - Copy methods -
        public ContentShareSelection ShallowCopy()
        {
            // The copy shares its string and Icon references with this instance.
            return (ContentShareSelection)this.MemberwiseClone();
        }

        public ContentShareSelection DeepCopy()
        {
            // MemberwiseClone carries over every field, the two sharing flags included; the lines
            // below then swap in new strings and a new icon.
            ContentShareSelection other = (ContentShareSelection)this.MemberwiseClone();

            other.ShareType = this.ShareType;
            other.MonitorId = this.MonitorId != null ? string.Copy(this.MonitorId) : string.Empty;
            other.MonitorNumber = this.MonitorNumber;
            other.ApplicationId = this.ApplicationId;
            other.ApplicationName = this.ApplicationName != null ? string.Copy(this.ApplicationName) : string.Empty;
            other.WindowHandle = this.WindowHandle;
            other.WindowTitle = this.WindowTitle != null ? string.Copy(this.WindowTitle) : string.Empty;
            other.Icon = new AppIcon(this.Icon);

            return other;
        }
        #endregion

        #region - JSON serialization helpers -
        // http://www.newtonsoft.com/json/help/html/conditionalproperties.htm#ConditionalPropertiesShouldXXMethodExamples

        public bool ShouldSerializeWindowHandle()
        {
            // Newtonsoft calls ShouldSerialize plus the property name before writing that
            // property, so windowHandle is left out for every type but Window.
            return this.ShareType == UIContentShareType.Window;
        }

        public bool ShouldSerializeWindowTitle()
        {
            // The title is written only for window shares, and only when it has text.
            return (this.ShareType == UIContentShareType.Window && !string.IsNullOrEmpty(this.WindowTitle));
        }
        #endregion

        #region - Private helpers -
        /// <summary>
        /// String == compares values ordinally, so a null string and an empty string count as
        /// different.
        /// </summary>
        private bool IsEqual(ContentShareSelection other)
        {
            return (
                this.ShareType == other.ShareType &&
                this.MonitorId == other.MonitorId &&
                this.MonitorNumber == other.MonitorNumber &&
                this.ApplicationId == other.ApplicationId &&
                this.ApplicationName == other.ApplicationName &&
                this.WindowHandle == other.WindowHandle &&
                this.WindowTitle == other.WindowTitle
            );
        }
        #endregion
    }
}
