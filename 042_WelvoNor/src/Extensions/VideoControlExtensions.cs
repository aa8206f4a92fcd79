namespace WelvoNor.Extensions
{
    using System.Windows;
    using ReactNative.UIManager;
    using SeldaNix.MediaClient.WPF.Controls;

    /// <summary>
    /// Names a video view in logs and events.
    /// </summary>
    public static class VideoControlExtensions
    {
        /// <summary>
        /// Gets the React tag of the view, or 0 when the host has not tagged it.
        /// </summary>
        public static int GetViewTag(this DependencyObject view)
        {
            return view != null && view.HasTag() ? view.GetTag() : 0;
        }

        /// <summary>
        /// Gets the control's name, or its tracking id when it has none.
        /// </summary>
        public static string GetName(this VideoControl view)
        {
            if (view == null)
            {
                return string.Empty;
            }

            return string.IsNullOrWhiteSpace(view.Name) ? view.TrackingID.ToString() : view.Name;
        }
    }
}
