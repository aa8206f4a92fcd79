namespace SeldaNix.MediaClient.DTOs
{   
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Defines the <see cref="SharingBorderSettings" />
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class SharingBorderSettings
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether ShowSharingBorder
        /// </summary>
        public bool ShowSharingBorder
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SharingBorderTitleText Text
        /// </summary>
        public string SharingBorderTitleText
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SharingBorderStopText Text
        /// </summary>
        public string SharingBorderStopText
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Desktop SharingIndicatorTitleFormat
        /// </summary>
        public string DesktopSharingTitleFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the App SharingIndicatorTitleFormat
        /// </summary>
        public string AppSharingTitleFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Win SharingIndicatorTitleFormat
        /// </summary>
        public string WinSharingTitleFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SharingBorderStopRdcText Text
        /// </summary>
        public string SharingBorderStopRdcText
        {
            get;
            set;
        }

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the SharingBorderSettings class.
        /// </summary>
        public SharingBorderSettings()
        {
            /* Empty Constructor */
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="original">The <see cref="SharingBorderSettings" /></param>
        public SharingBorderSettings(SharingBorderSettings original)
        {
            if (original == null)
            {
                return;
            }

            this.ShowSharingBorder = original.ShowSharingBorder;
            // A null source leaves all texts null, but copying from a real source turns null texts
            // into empty strings; the getters treat null and empty the same way.
            this.SharingBorderTitleText = original.SharingBorderTitleText ?? string.Empty;
            this.SharingBorderStopText = original.SharingBorderStopText ?? string.Empty;
            this.AppSharingTitleFormat = original.AppSharingTitleFormat ?? string.Empty;
            this.WinSharingTitleFormat = original.WinSharingTitleFormat ?? string.Empty;
            this.DesktopSharingTitleFormat = original.DesktopSharingTitleFormat ?? string.Empty;
            this.SharingBorderStopRdcText = original.SharingBorderStopRdcText ?? string.Empty;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The DeepCopy
        /// </summary>
        /// <returns>The <see cref="SharingBorderSettings"/></returns>
        public SharingBorderSettings DeepCopy()
        {
            return new SharingBorderSettings(this);
        }

        /// <summary>
        /// The GetDesktopSharingTitleText
        /// </summary>
        /// <param name="desktopName">The <see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public string GetDesktopSharingTitleText(string desktopName)
        {
            // IsNullOrWhiteSpace also covers null and empty, so one check is enough.
            if (!string.IsNullOrEmpty(this.SharingBorderTitleText) && !string.IsNullOrWhiteSpace(this.SharingBorderTitleText))
            {
                // SharingBorderTitleText is used for all three sharing kinds before their own
                // formats. It must be a valid composite format with at most a {0} placeholder, or
                // string.Format throws FormatException.
                return string.Format(this.SharingBorderTitleText, desktopName ?? string.Empty);
            }

            if (string.IsNullOrEmpty(this.DesktopSharingTitleFormat) || string.IsNullOrWhiteSpace(this.DesktopSharingTitleFormat))
            {
                // Unlike the app and window fallbacks, this built-in text does not include the
                // name.
                return "You are sharing this screen";
            }

            return string.Format(this.DesktopSharingTitleFormat, desktopName ?? string.Empty);
        }

        /// <summary>
        /// The GetAppSharingTitleText
        /// </summary>
        /// <param name="appName">The <see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public string GetAppSharingTitleText(string appName)
        {
            if (!string.IsNullOrEmpty(this.SharingBorderTitleText) && !string.IsNullOrWhiteSpace(this.SharingBorderTitleText))
            {
                return string.Format(this.SharingBorderTitleText, appName ?? string.Empty);
            }

            if (string.IsNullOrEmpty(this.AppSharingTitleFormat) || string.IsNullOrWhiteSpace(this.AppSharingTitleFormat))
            {
                // A null appName gives "You are sharing " with nothing after it; string
                // concatenation treats null as empty.
                return "You are sharing " + appName;
            }

            return string.Format(this.AppSharingTitleFormat, appName ?? string.Empty);
        }

        /// <summary>
        /// The GetWinSharingTitleText
        /// </summary>
        /// <param name="winTitle">The <see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public string GetWinSharingTitleText(string winTitle)
        {
            if (!string.IsNullOrEmpty(this.SharingBorderTitleText) && !string.IsNullOrWhiteSpace(this.SharingBorderTitleText))
            {
                return string.Format(this.SharingBorderTitleText, winTitle ?? string.Empty);
            }

            if (string.IsNullOrEmpty(this.WinSharingTitleFormat) || string.IsNullOrWhiteSpace(this.WinSharingTitleFormat))
            {
                return "You are sharing " + winTitle;
            }

            return string.Format(this.WinSharingTitleFormat, winTitle ?? string.Empty);
        }

        /// <summary>
        /// The GetStopSharingText
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public string GetStopSharingText()
        {
            // Whitespace-only text counts as unset, so "   " still gives the built-in "Stop
            // Sharing".
            if (!string.IsNullOrEmpty(this.SharingBorderStopText) && !string.IsNullOrWhiteSpace(this.SharingBorderStopText))
            {
                return this.SharingBorderStopText;
            }

            return "Stop Sharing";
        }

        /// <summary>
        /// The GetStopRdcSharingText
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public string GetStopRdcSharingText()
        {
            if (!string.IsNullOrEmpty(this.SharingBorderStopRdcText) && !string.IsNullOrWhiteSpace(this.SharingBorderStopRdcText))
            {
                return this.SharingBorderStopRdcText;
            }

            return "Stop Desktop Control";
        }
        #endregion
    }
}
