/*
 * Serves the UI's localizable strings from the assembly's embedded resources through one shared
 * ResourceManager. Each string property looks its own name up again on every read, for the culture
 * held in Culture, so nothing is cached here and a change of Culture shows on the next read.
 */
using System.Globalization;
using System.Resources;

namespace SeldaNix.AppUI.Properties
{
    /// <summary>
    /// The UI's localizable strings, read from Resources.resx.
    /// </summary>
    public static class Resources
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// Created on first use, under the resource base name "SeldaNix.AppUI.Properties.Resources"
        /// in this class's assembly; every later call returns the same instance.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("SeldaNix.AppUI.Properties.Resources", typeof(Resources).Assembly));

        /// <summary>
        /// Gets or sets the culture the strings are read for; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property passes its own name through nameof, so the property name must match the
        /// resource key exactly; renaming one without the other makes the lookup find nothing.
        /// </summary>
        public static string AnnotationTextItemPlaceholderText => Get(nameof(AnnotationTextItemPlaceholderText));

        public static string AnnotationEndToolbarButtonText => Get(nameof(AnnotationEndToolbarButtonText));

        public static string AnnotationShareScreenIndicatorText => Get(nameof(AnnotationShareScreenIndicatorText));

        public static string AnnotationYouAreSharingText => Get(nameof(AnnotationYouAreSharingText));

        public static string ContentShareOverlayWindow_ClickHereToStartSharingText => Get(nameof(ContentShareOverlayWindow_ClickHereToStartSharingText));

        public static string ContentShareOverlayWindow_FooterText => Get(nameof(ContentShareOverlayWindow_FooterText));

        public static string ContentShareOverlay_AppList_Title => Get(nameof(ContentShareOverlay_AppList_Title));

        public static string ContentShareOverlay_ActiveSharing_AppList_Title => Get(nameof(ContentShareOverlay_ActiveSharing_AppList_Title));

        public static string ContentShare_InfoBar_StopSharing => Get(nameof(ContentShare_InfoBar_StopSharing));

        public static string ContentShare_InfoBar_SharingThisScreen => Get(nameof(ContentShare_InfoBar_SharingThisScreen));

        public static string ContentShare_InfoBar_SharingApplication => Get(nameof(ContentShare_InfoBar_SharingApplication));

        public static string ContentShare_InfoBar_SharingWindow => Get(nameof(ContentShare_InfoBar_SharingWindow));

        public static string ContentShare_InfoBar_PauseSharing => Get(nameof(ContentShare_InfoBar_PauseSharing));

        public static string ContentShare_InfoBar_ResumeSharing => Get(nameof(ContentShare_InfoBar_ResumeSharing));

        public static string TeleHealthWindow_StartSharingButtonText => Get(nameof(TeleHealthWindow_StartSharingButtonText));

        public static string TeleHealthWindow_StartSharingButtonText_VDI => Get(nameof(TeleHealthWindow_StartSharingButtonText_VDI));

        public static string TeleHealthWindow_StartSharingConfirmation => Get(nameof(TeleHealthWindow_StartSharingConfirmation));

        /// <summary>
        /// With Culture null, GetString falls back to the thread's current UI culture. A name with
        /// no resource yields null rather than an exception.
        /// </summary>
        private static string Get(string name) => ResourceManager.GetString(name, Culture);
    }
}
