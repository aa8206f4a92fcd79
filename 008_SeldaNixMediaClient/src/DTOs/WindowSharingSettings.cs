/*
 * Describes a window chosen for sharing, by handle and title, and whether its title bar is left
 * out of capture, as a value that serializes to JSON with camelCase names. The JSON constructor
 * and the copy constructor turn a null title into an empty string. DeepCopy goes through the copy
 * constructor. Equals, GetHashCode and the operators all compare the same three fields.
 */
using System;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class WindowSharingSettings : IEquatable<WindowSharingSettings>, ICopyable<WindowSharingSettings>
    {
        #region Public Properties

        public ulong WindowHandle { get; set; }

        public string WindowTitle { get; set; } = string.Empty;

        public bool ExcludeTitleBarFromCapture { get; set; }

        #endregion

        #region Construction and Destruction

        public WindowSharingSettings()
        {
        }

        [JsonConstructor]
        public WindowSharingSettings(ulong windowHandle, string windowTitle, bool excludeTitleBarFromCapture)
        {
            WindowHandle = windowHandle;
            // A null title becomes empty, so string operations on WindowTitle need no null check
            // unless the setter was given null.
            WindowTitle = windowTitle ?? string.Empty;
            ExcludeTitleBarFromCapture = excludeTitleBarFromCapture;
        }

        #endregion

        #region Public Methods

        public WindowSharingSettings(WindowSharingSettings original)
        {
            // A null original leaves handle 0, an empty title and false.
            if (original == null)
                return;

            WindowHandle = original.WindowHandle;
            WindowTitle = original.WindowTitle ?? string.Empty;
            ExcludeTitleBarFromCapture = original.ExcludeTitleBarFromCapture;
        }

        public WindowSharingSettings DeepCopy()
        {
            return new WindowSharingSettings(this);
        }

        public bool Equals(WindowSharingSettings other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (WindowHandle != other.WindowHandle) return false;
            // The title comparison is ordinal and case-sensitive.
            if (!string.Equals(WindowTitle, other.WindowTitle)) return false;
            if (ExcludeTitleBarFromCapture != other.ExcludeTitleBarFromCapture) return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            var item = obj as WindowSharingSettings;
            // Objects of other types become null through as, and the typed Equals then returns
            // false.
            return Equals(item);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // ulong.GetHashCode XORs the low and high 32 bits, so handle 0x1_0000_0001 hashes
                // to 1 ^ 1 = 0.
                int hash = WindowHandle.GetHashCode();
                hash = (hash * 397) ^ (WindowTitle != null ? WindowTitle.GetHashCode() : 0);
                // The bool adds 1 for true and 0 for false after the multiply by 397.
                hash = (hash * 397) ^ ExcludeTitleBarFromCapture.GetHashCode();
                return hash;
            }
        }

        public static bool operator ==(WindowSharingSettings left, WindowSharingSettings right)
        {
            if (ReferenceEquals(left, right)) return true;
            var left_obj = left as object;
            // Returns false when only left is null, rather than calling Equals on null.
            return left_obj != null && left.Equals(right);
        }

        public static bool operator !=(WindowSharingSettings left, WindowSharingSettings right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return
                $"{nameof(WindowHandle)} = {WindowHandle}, {nameof(WindowTitle)} = {WindowTitle}, {nameof(ExcludeTitleBarFromCapture)} = {ExcludeTitleBarFromCapture}";
        }

        #endregion
    }
}
