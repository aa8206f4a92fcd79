using System;

namespace SeldaNix.MediaClient.DTOs {
    /// <summary>
    /// Equality covers all nine properties, both window and view geometry as well as the three
    /// flags.
    /// </summary>
    public class ICAWindowGeometry : IEquatable<ICAWindowGeometry> {
        // Width of the native window the client will manage the client area of.
        // On a web browser this is of the window which contains the HTML5 video element.
        // This is NOT the window width on the user's computer. What we care about here
        // is the visual real estate that the client is using.
        public int WindowWidth { get; set; }

        // Height of the native window the client will manage the client area of.
        // On a web browser this is the height of the window which contains the HTML5 video element.
        // This is NOT the window height on the user's computer. What we care about here
        // is the visual real estate that the client is using.
        public int WindowHeight { get; set; }

        // Width of the visible region within the area of the full frame.
        public int ViewWidth { get; set; }

        // Height of the visible region within the area of the full frame.
        public int ViewHeight { get; set; }

        // X offset within the full frame where the view starts.
        public int ViewOffsetX { get; set; }

        // Y offset within the full frame where the view starts.
        public int ViewOffsetY { get; set; }

        // Flag to indicate whether the video is a seamless camera.
        public bool IsSeamless { get; set; }

        // Flag to indicate whether the current zoom level allows for panning.
        public bool IsPanning { get; set; }

        // Flag to indicate that matching of the video aspect ratio to the window aspect
        // ratio has changed the rescale settings of the underlying HTML5 video window.
        public bool IsScaling { get; set; }

        //
        // Override methods.
        //
        public bool Equals(ICAWindowGeometry other) {
            // With a null argument, == falls into its null branch and returns false before Equals
            // dereferences anything.
            if (other == null) {
                return false;
            }

            return WindowWidth == other.WindowWidth &&
                WindowHeight == other.WindowHeight &&
                ViewWidth == other.ViewWidth &&
                ViewHeight == other.ViewHeight &&
                ViewOffsetX == other.ViewOffsetX &&
                ViewOffsetY == other.ViewOffsetY &&
                IsSeamless == other.IsSeamless &&
                IsPanning == other.IsPanning &&
                IsScaling == other.IsScaling;
        }

        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }

            var other = obj as ICAWindowGeometry;
            return other != null && Equals(other);
        }

        public override int GetHashCode() {
            // unchecked is needed so overflow wraps even in builds compiled with overflow
            // checking, instead of throwing.
            unchecked {
                int hash = 17;
                hash = hash * 23 + WindowWidth.GetHashCode();
                hash = hash * 23 + WindowHeight.GetHashCode();
                hash = hash * 23 + ViewWidth.GetHashCode();
                hash = hash * 23 + ViewHeight.GetHashCode();
                hash = hash * 23 + ViewOffsetX.GetHashCode();
                hash = hash * 23 + ViewOffsetY.GetHashCode();
                hash = hash * 23 + IsSeamless.GetHashCode();
                hash = hash * 23 + IsPanning.GetHashCode();
                hash = hash * 23 + IsScaling.GetHashCode();

                return hash;
            }
        }

        public static bool operator ==(ICAWindowGeometry left, ICAWindowGeometry right) {
            // The object casts keep this null test from calling the overloaded == recursively.
            if ((object)left == null || (object)right == null) {
                return (object)left == (object)right;
            }

            return left.Equals(right);
        }

        public static bool operator !=(ICAWindowGeometry left, ICAWindowGeometry right) {
            if ((object)left == null || (object)right == null) {
                return (object)left != (object)right;
            }

            return !left.Equals(right);
        }
    }
}
