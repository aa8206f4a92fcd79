/*
 * Maintains the application's desktop and Start Menu shortcuts and its Add/Remove Programs (ARP)
 * registry entry after install or update. Every method reads the static Settings, so SetSettings
 * must be called first. IsInstalledPerMachine decides the scope: per-machine installs use HKLM and
 * match the entry whose DisplayName contains "SeldaNix (All User)". Per-user installs use HKCU and
 * match on BundleUpgradeCode containing Settings.AppUpgradeCode. Shortcut changes only rewrite
 * files that already exist. The public ARP and Squirrel shortcut methods log exceptions and
 * swallow them, so an update run continues.
 */
using SeldaNix.Logging;
using SeldaNix.Updater.DTOs;
using Microsoft.Win32;
using Squirrel;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using SeldaNix.Logging.Interfaces;
using Shell = Squirrel.Shell;

namespace SeldaNix.Updater.Utilities
{
  public static class InstallUpdateUtilities
  {
    private static readonly ILogger Logger = new LazyLogger("InstallerUpdater");
    /// <summary>
    /// Process-wide state shared by all methods; null until SetSettings runs.
    /// </summary>
    public static InstallUpdateSettings Settings { get; private set; }

    public static void SetSettings(InstallUpdateSettings settings)
    {
      Settings = settings ?? throw new ArgumentNullException($"settings", $"Failed to set installer/updater settings");
    }

    public static bool IsInstalledPerMachine()
    {
      try
      {
          var programFilesFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
          var exeLocation = Process.GetCurrentProcess().MainModule.FileName;
          // A plain substring test: "C:\Program Files\SeldaNix\app.exe" contains "C:\Program
          // Files", so it counts as per-machine. The check is case-sensitive and is run again on
          // every registry open.
          return exeLocation.Contains(programFilesFolder);
      }
      catch(Exception e)
      {
        Logger.Error("An exception occurred while getting application parameters - " + e.Message);
        throw;
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
        Justification = "Errors should be ignored.")]
    public static void UpdateShortcut(UpdateManager updateManager)
    {
      try
      {
        Logger.Info($"Update shortcut(s).");
        // Squirrel returns the desktop shortcuts for the executable as a dictionary; only one is
        // needed as a template.
        var shortcuts = updateManager.GetShortcutsForExecutable(Settings.AppName, ShortcutLocation.Desktop, null);
        if (shortcuts.Count > 0)
        {
          // Count > 0 guarantees that MoveNext succeeds; "first" means the dictionary's
          // enumeration order.
          var enumerator = shortcuts.GetEnumerator();
          enumerator.MoveNext();
          var desktopShortcut = enumerator.Current.Value;
          desktopShortcut.Description = string.Empty;
          desktopShortcut.WorkingDirectory = string.Empty;
          // Update mode means the Desktop and Start Menu copies are overwritten only where a
          // shortcut file already exists there, and none are created.
          SaveShortcut(desktopShortcut, ShortcutLocation.Desktop, true);
          SaveShortcut(desktopShortcut, ShortcutLocation.StartMenu, true);
        }
        else
        {
          Logger.Error($"Skip update shortcuts, reason: cannot obtain shortcut's info for {Settings.AppName}");
        }
      }
      catch (Exception e)
      {
        Logger.Error($"Cannot update shortcut(s): {e}");
      }
    }

    public static void UpdateShortcuts(string iconPath)
    {
      ChangeShortcutIcon(ShortcutLocation.Desktop, iconPath);
      ChangeShortcutIcon(ShortcutLocation.StartMenu, iconPath);
    }

    private static void ChangeShortcutIcon(ShortcutLocation location, string iconPath)
    {
      Logger.Info($"Starting shortcuts update for extended branding on icon: {iconPath}");
      // The WSH CreateShortcut call loads an existing .lnk when the path exists, which is why
      // absence is checked first; Startup shortcuts are not touched.
      var destPath = GetFullPathTo(location);
      if (!File.Exists(destPath))
      {
        return;
      }
      var shell = new IWshRuntimeLibrary.WshShell();
      var shortcut = shell.CreateShortcut(destPath) as IWshRuntimeLibrary.IWshShortcut;
      if (shortcut != null)
      {
        Logger.Info($"Found shortcut for {location}. Full path: {destPath}. Will update on new icon");
        shortcut.IconLocation = iconPath;
        shortcut.Save();
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
        Justification = "Errors should be ignored.")]
    public static void UpdateArp(string version, bool applyShortcuts = true)
    {
      try
      {
        Logger.Info($"Updating Add/Remove Program (ARP) entry");

        // Picks the hive through OpenInstallationSpecificRegistry and the matching rule used to
        // find the ARP subkey.
        if (!IsInstalledPerMachine())
        {
          AttemptToUpdateArp(version, applyShortcuts, "BundleUpgradeCode", Settings.AppUpgradeCode);
        }
        else
        {
          AttemptToUpdateArp(version, applyShortcuts, "DisplayName", "SeldaNix (All User)");
        }
      }
      catch (Exception e)
      {
        Logger.Error($"Cannot update ARP entry(s): {e}");
      }
    }

    private static void AttemptToUpdateArp(string version, bool changeAppIcon, string searchKey, string searchValue)
    {
      // Walks every uninstall subkey and reopens each one writable, so DisplayVersion and
      // DisplayIcon can be set on the match.
      using (var key = OpenInstallationSpecificRegistry(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\"))
      {
        foreach (var subKeyName in key?.GetSubKeyNames())
        {
          using (var subKey = OpenInstallationSpecificRegistry(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + subKeyName, true))
          {
            // The search value may be stored as REG_MULTI_SZ (string[]) or REG_SZ (string); a
            // single string is wrapped into an array so one loop handles both.
            if (!(subKey?.GetValue(searchKey) is string[] keyValue))
            {
              if (!(subKey?.GetValue(searchKey) is string stringKeyValue))
              {
                continue;
              }
              keyValue = new[] { stringKeyValue };
            }
            foreach (var value in keyValue)
            {
              // Substring match, and only the first matching subkey is changed because each branch
              // returns.
              if (value.Contains(searchValue))
              {
                Logger.Info($"ARP entry was found, update version: {version}");
                subKey.SetValue("DisplayVersion", version);
                var mainPath = Settings.AppPath;
                if (!string.IsNullOrEmpty(mainPath) && changeAppIcon)
                {
                  Logger.Info($"ARP entry was found, update icon to: {mainPath},0");
                  // The ",0" suffix selects icon index 0 inside the executable, e.g.
                  // "C:\App\app.exe,0".
                  subKey.SetValue("DisplayIcon", mainPath + ",0");
                  return;
                }
                Logger.Error($"App path was not obtained, ARP Icon has not been changed.");
                return;
              }
            }
          }
        }
      }
    }

    public static void UpdateArpIcon(string iconPath)
    {

      if (string.IsNullOrEmpty(iconPath))
      {
        Logger.Error($"Cannot change ARP icon because icon path is null");
      }
      try
      {
        if (!IsInstalledPerMachine())
        {
          AttemptToUpdateArpIcon(iconPath, "BundleUpgradeCode", Settings.AppUpgradeCode);
        }
        else
        {
          AttemptToUpdateArpIcon(iconPath, "DisplayName", "SeldaNix (All User)");
        }
      }
      catch (Exception e)
      {
        Logger.Error($"Cannot update ARP Icon entry(s): {e}");
      }
    }

    /// <summary>
    /// Uses the same subkey search as AttemptToUpdateArp but writes only DisplayIcon.
    /// </summary>
    private static void AttemptToUpdateArpIcon(string iconPath, string searchKey, string searchValue)
    {
      Logger.Info($"Updating Add/Remove Program (ARP) entry");
      using (var key = OpenInstallationSpecificRegistry(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\"))
      {
        foreach (var subKeyName in key?.GetSubKeyNames())
        {
          using (var subKey = OpenInstallationSpecificRegistry(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + subKeyName, true))
          {
            if (!(subKey?.GetValue(searchKey) is string[] keyValue))
            {
              if (!(subKey?.GetValue(searchKey) is string stringKeyValue))
              {
                continue;
              }
              keyValue = new[] { stringKeyValue };
            }
            foreach (var value in keyValue)
            {
              if (value.Contains(searchValue))
              {
                Logger.Info($"ARP entry was found, update icon to: {iconPath},0");
                subKey.SetValue("DisplayIcon", iconPath + ",0");
                return;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// HKLM for per-machine installs and HKCU otherwise; a missing key gives null.
    /// </summary>
    private static RegistryKey OpenInstallationSpecificRegistry(string name, bool writeable = false)
    {
      if (IsInstalledPerMachine())
      {
          return Registry.LocalMachine.OpenSubKey(name, writeable);
      }
      return Registry.CurrentUser.OpenSubKey(name, writeable);
    }

    private static void SaveShortcut(Shell.ShellLink shortcut, ShortcutLocation location, bool update = true)
    {
      var destPath = GetFullPathTo(location);
      if (string.IsNullOrEmpty(destPath))
      {
        Logger.Error($"Cannot get absolute path to {location}, shortcut not created...");
      }
      // With update true, a shortcut is written only over an existing file.
      if (update && !File.Exists(destPath))
      {
        Logger.Debug($"Shortcut does not exists, updateOnly mode detected - exit");
        return;
      }
      Logger.Info($"Updating shortcut {destPath}...");
      shortcut.Save(destPath);
    }

    private static string GetFullPathTo(ShortcutLocation location)
    {
      switch (location)
      {
        case ShortcutLocation.Desktop:
          // Each path is the special folder joined with Settings.AppShortcut, the shortcut's file
          // name.
          return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), Settings.AppShortcut);
        case ShortcutLocation.StartMenu:
          // Start Menu shortcuts live in the "Programs" subfolder.
          return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "Programs", Settings.AppShortcut);
        case ShortcutLocation.Startup:
          return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), Settings.AppShortcut);
        // Any other location yields an empty path, which File.Exists reports as absent.
        default:
          return string.Empty;
      }
    }
  }
}
