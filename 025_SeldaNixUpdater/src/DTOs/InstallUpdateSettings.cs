/*
 * Holds the install and update values that InstallUpdateUtilities reads to locate the
 * application's shortcuts, its executable and its Add/Remove Programs entry.
 */
namespace SeldaNix.Updater.DTOs
{
  public sealed class InstallUpdateSettings
  {
    public string AppPath { get; set; }
    public string AppName { get; set; }
    public string AppShortcut { get; set; }
    public string AppDataPath { get; set; }
    public string FeedUri { get; set; }
    public bool IsUpgradeRequired { get; set; }
    
    public string AppUpgradeCode { get; set; }
    public string AppProductCode { get; set; }
  }
}
