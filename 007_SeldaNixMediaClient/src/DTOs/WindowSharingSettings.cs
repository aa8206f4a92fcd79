/*
 * Describes which window to share, by native handle and title, and whether to leave the title bar
 * out of capture, with value equality over all three. Newtonsoft builds it through the JSON
 * constructor, and DeepCopy uses the copy constructor; both turn a null title into an empty
 * string.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// This member is not intended to be called outside of this namespace, and will be
    /// changing soon.
    /// </summary>
    /// <remarks>Window Sharing Settings.
    /// </remarks>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class WindowSharingSettings 
        : IEquatable<WindowSharingSettings>, ICopyable<WindowSharingSettings>
    {
        #region Constructors

        public WindowSharingSettings()
        {
        }

        /// <summary>
        /// Parameter names match the camelCase JSON keys so Newtonsoft can bind them.
        /// </summary>
        [JsonConstructor]
        public WindowSharingSettings(UInt64 windowHandle, string windowTitle, bool excludeTitleBarFromCapture)
        {
            WindowHandle = windowHandle;
            WindowTitle = windowTitle ?? string.Empty;
            ExcludeTitleBarFromCapture = excludeTitleBarFromCapture;
        }

        public WindowSharingSettings(WindowSharingSettings original)
        {
            // A null source leaves handle 0, an empty title and false.
            if (original == null) return;
            WindowHandle = original.WindowHandle;
            WindowTitle = (original.WindowTitle != null) ? string.Copy(original.WindowTitle) : string.Empty;
            ExcludeTitleBarFromCapture = original.ExcludeTitleBarFromCapture;
        }

        #endregion

        #region Properties

        public UInt64 WindowHandle { get; set; }

        /// <summary>
        /// The setter accepts null, unlike the two argument-taking constructors, so WindowTitle can
        /// still become null after construction.
        /// </summary>
        public string WindowTitle { get; set; } = String.Empty;

        public bool ExcludeTitleBarFromCapture { get; set; }

        #endregion

        #region Methods

        public WindowSharingSettings DeepCopy()
        {
            return new WindowSharingSettings(this);
        }

        #endregion

        #region IEquatable<T> Members

        /// <summary>
        /// Compares the handle, then the title with ordinal equality, then the flag, stopping at
        /// the first difference.
        /// </summary>
        public bool Equals(WindowSharingSettings other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            if (!WindowHandle.Equals(other.WindowHandle)) return false;
            if (!String.Equals(WindowTitle, other.WindowTitle)) return false;
            return ExcludeTitleBarFromCapture == other.ExcludeTitleBarFromCapture;
        }

        #endregion

        #region Public Object Methods

        public override bool Equals(object obj)
        {
            return Equals(obj as WindowSharingSettings);
        }

        /// <summary>
        /// Combines the three fields with multiply-by-397 and XOR in unchecked arithmetic. Every
        /// property is writable and changing one alters the hash, so instances should not be
        /// changed while in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = WindowHandle.GetHashCode();
                hashCode = (hashCode*397) ^ (WindowTitle != null ? WindowTitle.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ ExcludeTitleBarFromCapture.GetHashCode();

                return hashCode;
            }
        }

        #endregion

        #region Operators

        public static bool operator ==(WindowSharingSettings left, WindowSharingSettings right)
        {
            if (ReferenceEquals(left, right)) return true;
            // The object cast keeps this from calling the operator again; a null left gives false
            // unless right is null too.
            return ((object)left != null) && left.Equals(right);
        }

        public static bool operator !=(WindowSharingSettings left, WindowSharingSettings right)
        {
            return !(left == right);
        }

        #endregion

        public override string ToString()
        {
            // For example, handle 1234, title Notes and the flag set print as "WindowHandle =
            // 1234, WindowTitle = Notes, ExcludeTitleBarFromCapture = True".
            return $@"{nameof(WindowHandle)} = {WindowHandle}, {nameof(WindowTitle)} = {WindowTitle}, {nameof(ExcludeTitleBarFromCapture)} = {ExcludeTitleBarFromCapture}";
        }
    }
}
