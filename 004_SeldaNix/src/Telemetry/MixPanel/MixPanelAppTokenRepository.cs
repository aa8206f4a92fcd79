namespace SeldaNix.Telemetry.MixPanel
{
    /// <summary>
    /// Holds the project tokens passed to MixPanelEvent, which requires a non-empty app token.
    /// </summary>
    public class MixPanelAppTokenRepository
    {
        // Test project token.
        public const string TestToken = "YOUR_MIXPANEL_TEST_TOKEN";

        // Production project token.
        public const string AppToken = "YOUR_MIXPANEL_APP_TOKEN";
    }
}
