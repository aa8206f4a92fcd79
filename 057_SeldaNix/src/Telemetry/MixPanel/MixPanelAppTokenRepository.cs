/*
 * Holds two MixPanel token strings, one for testing, one for the app.
 */
namespace SeldaNix.Telemetry.MixPanel
{
  public class MixPanelAppTokenRepository
  {
    public const string TestToken  = "YOUR_MIXPANEL_TEST_TOKEN";
    public const string AppToken = "YOUR_MIXPANEL_APP_TOKEN";
  }
}
