/*
 * Static helpers that maintain a Squirrel-installed app on Windows: telling per-user from
 * per-machine installs by the running executable's path, uninstalling an older MSI product found
 * in the machine-wide installer registry, rewriting desktop and Start Menu shortcuts, and editing
 * the per-user Add/Remove Programs entry. Shortcut and ARP methods read the static Settings, so
 * SetSettings must be called before them. The ARP methods find their entry by matching
 * Settings.AppUpgradeCode against each uninstall key's BundleUpgradeCode values and stop at the
 * first match. UpdateShortcut, UpdateArp and UpdateArpIcon log and swallow exceptions; the other
 * methods let them propagate.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Updater.DTOs;
using IWshRuntimeLibrary;
using Microsoft.Win32;
using Squirrel;
using Squirrel.Shell;
using System;
using System.Collections.Generic;
using System.Diagnostics;

using AppShell = IWshRuntimeLibrary.WshShell;
using ConfigFile = System.IO.File;
using SystemPath = System.IO.Path;

namespace SeldaNix.Updater.Utilities
{
    /// <summary>
    /// Class InstallUpdateUtilities.
    /// </summary>
    public static class InstallUpdateUtilities
    {
        /// <summary>
        /// The product name of the old bundle
        /// </summary>
        public const string CarmelProductName = "SeldaNix";

        /// <summary>
        /// Logger instance
        /// </summary>
        private static readonly ILogger Logger = new LazyLogger("InstallerUpdater");
        /// <summary>
        ///     Gets install update settings invocation implementation.
        /// </summary>
        public static InstallUpdateSettings Settings { get; private set; }

        /// <summary>
        ///     Sets install update settings invocation implementation.
        /// </summary>
        /// <param name="settings">
        ///     The settings.
        /// </param>
        public static void SetSettings(InstallUpdateSettings settings)
        {
            // Settings is static, so the value stays for the process lifetime and is shared by
            // every caller; a later call replaces it.
            Settings = settings ??
                throw new ArgumentNullException(nameof(settings), "Failed to set installer/updater settings");
        }

        /// <summary>
        /// Check whether installed to program files
        /// </summary>
        public static bool IsInstalledPerMachine()
        {
            try
            {
                // Plain substring test on the executable path: "C:\Program
                // Files\SeldaNix\SeldaNix.exe" contains "C:\Program Files" and counts as
                // per-machine, while a path under LocalAppData does not.
                return Process.GetCurrentProcess().MainModule.FileName.Contains(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
            }
            catch(Exception ex)
            {
                Logger.Error($"An exception occurred while getting application parameters - {ex.Message}");
                // Logs only the message, then rethrows so callers such as
                // UpdateManagerModule.update handle the failure.
                throw;
            }
        }

        /// <summary>
        /// Remove old Carmel bundle
        /// </summary>
        public static void UninstallCarmel()
        {
            Logger.Info("Uninstalling Carmel Started...");
            // Walks UserData\<user key>\Products\<product>\InstallProperties under HKLM; any key
            // missing along the way is skipped by the null checks.
            using (RegistryKey userdata = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Installer\UserData"))
            {
                if (null != userdata)
                {
                    foreach (var userKeyName in userdata.GetSubKeyNames())
                    {
                        using (RegistryKey products = userdata.OpenSubKey(userKeyName + "\\Products"))
                        {
                            if (null != products)
                            {
                                foreach (var productKeyName in products.GetSubKeyNames())
                                {
                                    using (RegistryKey uninstallProperties = products.OpenSubKey(productKeyName + "\\InstallProperties"))
                                    {
                                        if (null != uninstallProperties)
                                        {
                                            var displayName = uninstallProperties.GetValue("DisplayName") as string;
                                            // Exact, case-sensitive match against
                                            // CarmelProductName; every matching product is
                                            // uninstalled, since the loops do not stop after a
                                            // match.
                                            if (!string.IsNullOrEmpty(displayName)
                                                    && displayName.Equals(CarmelProductName))
                                            {
                                                string uninstallString = uninstallProperties.GetValue("UninstallString") as string;
                                                if (!string.IsNullOrEmpty(uninstallString))
                                                {
                                                    // Appends the quiet-mode switch, then drops the
                                                    // first twelve characters of the string and passes
                                                    // the rest as msiexec's arguments.
                                                    uninstallString += " /q";
                                                    // Process.Start does not wait for msiexec to finish,
                                                    // so the uninstall may still be running when the
                                                    // completion message is logged.
                                                    var proc = Process.Start("msiexec.exe", uninstallString.Remove(0, 12));
                                                    Logger.Info($"Uninstall carmel Command {uninstallString}, PID: {proc?.Id}");
                                                }
                                                else
                                                {
                                                    Logger.Error("Cannot get carmel Uninstall String from registry");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            Logger.Info("Uninstall Carmel has completed");
        }

        /// <summary>
        ///     Updates shortcuts
        /// </summary>
        /// <param name="updateManager">
        ///     Squirrel.Update manager
        /// </param>
        public static void UpdateShortcut(UpdateManager updateManager)
        {
            // Touches only shortcuts that already exist, because SaveShortcut is called in its
            // default update-only mode.
            try
            {
                Logger.Info("Update shortcut(s).");
                // Only the Desktop location is requested, so the dictionary holds at most that one
                // link.
                Dictionary<ShortcutLocation, ShellLink> shortcuts =
                    updateManager.GetShortcutsForExecutable(Settings.AppName, ShortcutLocation.Desktop, null);
                if(shortcuts.Count > 0)
                {
                    var enumerator = shortcuts.GetEnumerator();
                    // The first entry's link serves as the template for both the desktop and Start
                    // Menu files, with its description and working directory cleared.
                    enumerator.MoveNext();
                    ShellLink shellLink = enumerator.Current.Value;
                    shellLink.Description = string.Empty;
                    shellLink.WorkingDirectory = string.Empty;
                    SaveShortcut(shellLink, ShortcutLocation.Desktop);
                    SaveShortcut(shellLink, ShortcutLocation.StartMenu);
                }
                else
                {
                    Logger.Error($"Skip update shortcuts, reason: cannot obtain shortcut's info for {Settings.AppName}");
                }
            }
            catch(Exception e)
            {
                Logger.Error($"Cannot update shortcut(s): {e}");
            }
        }

        /// <summary>
        ///     Update shortcut's icon to valid location
        /// </summary>
        /// <param name="iconPath">The icon path.</param>
        public static void UpdateShortcuts(string iconPath)
        {
            // Desktop first, then Start Menu; a location without its shortcut file is skipped.
            ChangeShortcutIcon(ShortcutLocation.Desktop, iconPath);
            ChangeShortcutIcon(ShortcutLocation.StartMenu, iconPath);
        }

        /// <summary>
        ///     Change the icon of the shortcut at the given <seealso cref="ShortcutLocation"/>
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="iconPath">The icon path.</param>
        private static void ChangeShortcutIcon(ShortcutLocation location, string iconPath)
        {
            Logger.Info($"Starting shortcuts update for extended branding on icon: {iconPath}");
            var path = GetFullPathTo(location);
            // Missing shortcut files are left alone; this method never creates one.
            if(!ConfigFile.Exists(path))
            {
                return;
            }

            AppShell shell = new AppShell();
            // CreateShortcut on an existing path loads that shortcut, so only its icon changes
            // when it is saved.
            IWshShortcut shortcut = shell.CreateShortcut(path) as IWshShortcut;

            if(shortcut != null)
            {
                Logger.Info($"Found shortcut for {location}. Full path: {path}. Will update on new icon");
                // The path is stored as given, without the ",0" icon index that the ARP methods
                // append.
                shortcut.IconLocation = iconPath;
                shortcut.Save();
            }
        }

        /// <summary>
        ///     Update ARP entry created by Updater
        /// </summary>
        /// <param name="version">
        ///     version to update
        /// </param>
        /// <param name="changeAppIcon">
        ///     should update icon to actual version
        /// </param>
        public static void UpdateArp(string version, bool changeAppIcon)
        {
            try
            {
                Logger.Info("Updating Add/Remove Program (ARP) entry");
                // Only the current user's uninstall entries, under HKCU, are searched.
                using (RegistryKey uninstallKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\"))
                {
                    foreach (var keyName in uninstallKey?.GetSubKeyNames())
                    {
                        // Reopened writable by full path because the enumeration key above is
                        // opened read-only.
                        using (RegistryKey productKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + keyName, true))
                        {
                            // BundleUpgradeCode is read as a multi-string value, and entries
                            // without it are skipped; a value of another type makes the cast
                            // throw, which the catch below logs, ending the search.
                            string[] bundleUpgradeCodes = (string[])productKey?.GetValue("BundleUpgradeCode");
                            if(bundleUpgradeCodes == null)
                            {
                                continue;
                            }

                            foreach(string upgradeCode in bundleUpgradeCodes)
                            {
                                // Substring match, so an entry whose upgrade code merely contains
                                // Settings.AppUpgradeCode also qualifies.
                                if(upgradeCode.Contains(Settings.AppUpgradeCode))
                                {
                                    Logger.Info("ARP entry was found, update version: " + version);
                                    // DisplayVersion is the version Add/Remove Programs shows,
                                    // e.g. "1.3.0".
                                    productKey.SetValue("DisplayVersion", version);
                                    string appPath = Settings.AppPath;

                                    // The icon is rewritten only when changeAppIcon is set and
                                    // AppPath is known.
                                    if (!string.IsNullOrEmpty(appPath) & changeAppIcon)
                                    {
                                        Logger.Info("ARP entry was found, update icon to: " + appPath + ",0");
                                        // The ",0" suffix selects the first icon in the file, e.g.
                                        // "C:\app\SeldaNix.exe,0".
                                        productKey.SetValue("DisplayIcon", appPath + ",0");

                                    }
                                    else
                                    {
                                        Logger.Error("App path was not obtained, ARP Icon has not been changed.");
                                    }

                                    // Only the first matching entry is updated; the search ends
                                    // here.
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // Any exception, including from registry access, is logged and not rethrown.
                Logger.Error($"Cannot update ARP entry(s): {e}");
            }
        }

        /// <summary>
        ///     Update ARP icon to specified path
        /// </summary>
        /// <param name="iconPath">
        ///     The icon Path.
        /// </param>
        public static void UpdateArpIcon(string iconPath)
        {
            if(string.IsNullOrEmpty(iconPath))
            {
                Logger.Error("Cannot change ARP icon because icon path is null");
                return;
            }

            try
            {
                Logger.Info("Updating Add/Remove Program (ARP) entry");
                using(RegistryKey uninstallKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\"))
                {
                    foreach(var keyName in uninstallKey?.GetSubKeyNames())
                    {
                        using(RegistryKey productKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + keyName, true))
                        {
                            // Same lookup as UpdateArp, but only DisplayIcon is written and the
                            // version is left unchanged.
                            var bundleUpgradeCodes = (string[])productKey?.GetValue("BundleUpgradeCode");
                            if(bundleUpgradeCodes == null)
                            {
                                continue;
                            }

                            foreach(var upgradeCode in bundleUpgradeCodes)
                            {
                                if(upgradeCode.Contains(Settings.AppUpgradeCode))
                                {
                                    Logger.Info($"ARP entry was found, update icon to: {iconPath},0");
                                    // Appends ",0" so the first icon in the file is used, e.g.
                                    // "C:\icons\app.ico,0".
                                    productKey.SetValue("DisplayIcon", iconPath + ",0");
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Logger.Error($"Cannot update ARP entry(s): {e}");
            }
        }

        /// <summary>
        /// Save core shortcut
        /// </summary>
        /// <param name="shortcut">Shortcut with core's info</param>
        /// <param name="location">App location</param>
        /// <param name="update">Update only</param>
        private static void SaveShortcut(ShellLink shortcut, ShortcutLocation location, bool update = true)
        {
            var path = GetFullPathTo(location);
            // An empty path is only logged; in update mode the existence check below then returns,
            // since no file exists at an empty path.
            if(string.IsNullOrEmpty(path))
            {
                Logger.Error($"Cannot get absolute path to {location}, shortcut not created...");
            }

            // With update true, the default and the only mode used here, existing shortcuts are
            // overwritten and new ones are never created.
            if(update && !ConfigFile.Exists(path))
            {
                Logger.Debug("Shortcut does not exists, updateOnly mode detected - exit");
                return;
            }

            Logger.Info($"Updating shortcut {path}...");
            shortcut.Save(path);
        }

        /// <summary>
        /// Get absolute path to <see cref="ShortcutLocation"/>
        /// </summary>
        /// <param name="location">location to provide path</param>
        private static string GetFullPathTo(ShortcutLocation location)
        {
            switch (location)
            {
                // For example, AppShortcut "SeldaNix.lnk" yields "<Desktop>\SeldaNix.lnk".
                case ShortcutLocation.Desktop: return SystemPath.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), Settings.AppShortcut);
                // Start Menu shortcuts live in its Programs subfolder: "<Start
                // Menu>\Programs\<AppShortcut>".
                case ShortcutLocation.StartMenu: return SystemPath.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "Programs", Settings.AppShortcut);
                case ShortcutLocation.Startup: return SystemPath.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), Settings.AppShortcut);
            }
            // Any other location yields an empty string, which SaveShortcut logs and
            // ChangeShortcutIcon treats as a missing file.
            return string.Empty;
        }
    }
}
