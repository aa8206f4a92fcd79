/*
 * Holds the tray detector's process-wide state in static members and refreshes it from the main
 * app's persisted storage files. ReadStateFromAsyncStorage resolves the per-version storage folder
 * from the main executable's version info and hands it to GetCurrentState. Under a named system
 * mutex, GetCurrentState reads the user file, then the cluster file, then recent meetings, each
 * through StorageManager. A change of user id or cluster forces a refetch of scheduled meetings.
 * When no folder is found, the same mutex decides between asking the running app for user details
 * and giving up. The cluster helpers map a cluster name to site and API base addresses.
 */
using SeldaNix.Common.App.Managers;
using SeldaNix.Logging;
using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Protocol.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace SeldaNix.Detector.TrayMenu
{
    public static class AppState
    {
        private static readonly ILogger Logger = new LazyLogger("Application State");

        public static string UserId { get; set; }

        public static string PersonalMeetingId { get; set; }

        public static string UserToken { get; set; }

        public static string UserRefreshToken { get; set; }

        public static string Cluster { get; set; }

        public static bool OptedIntoOutlookCalendar { get; set; }

        public static JToken ScheduledMeetingsResponse { get; set; }

        /// <summary>
        /// Starts as "Default" rather than null, so readers see a value before any response sets
        /// it.
        /// </summary>
        public static string Etag { get; set; } = "Default";

        /// <summary>
        /// GetStateFromUserData fills only GoogleAccess; nothing in this class assigns the fields
        /// of O365Access.
        /// </summary>
        public static readonly CalendarAccessInfo GoogleAccess = new CalendarAccessInfo();

        public static readonly CalendarAccessInfo O365Access = new CalendarAccessInfo();

        /// <summary>
        /// Get-only, so the header name cannot be changed at run time.
        /// </summary>
        public static string FastFailOverHeader { get; } = "cross-dc-routing";

        public static bool IsToastNotificationEnabled { get; set; } = false;

        public const string ShowMenuletSettingName = "ShowMenulet";

        /// <summary>
        /// Starts with a no-op handler, so the event is not null before the first subscriber is
        /// added.
        /// </summary>
        public static event EventHandler ToastNotificationHandler = (e, s) => { };

        /// <summary>
        /// Forwards add and remove to ToastNotificationHandler, so subscribers attached under
        /// either name are called by RaiseToastNotificationChanged.
        /// </summary>
        public static event EventHandler ToastNotificationChanged
        {
            add
            {
                ToastNotificationHandler += value;
            }
            remove
            {
                ToastNotificationHandler -= value;
            }
        }

        public static bool QuitMenuEnabled { get; set; } = true;

        /// <summary>
        /// Marking the list readonly fixes only the instance; its contents are still changed in
        /// place.
        /// </summary>
        public static readonly List<MeetingInfo> ScheduledMeetings = new List<MeetingInfo>();

        public static readonly List<MeetingInfo> RecentMeetings = new List<MeetingInfo>();

        public static void GetCurrentState(string folderPath)
        {
            bool obtainedLock = false;
            // An empty path means GetAsyncStoragePath found no storage folder, so the named mutex
            // is only used as a probe here.
            if (string.IsNullOrEmpty(folderPath))
            {
                try
                {
                    // obtainedLock is true only when this call creates the named mutex and so owns
                    // it. False means another process already has the mutex open, and that case is
                    // treated as the main app running.
                    using (Mutex mutex = new Mutex(true, "986CAE46-F47F-4C93-9375-EB7DB4C1D149", out obtainedLock))
                    {
                        if (!obtainedLock)
                        {
                            // Instead of reading files, this asks the running app for user details
                            // through a command URI wrapped by AddSecurityContext.
                            Utils.LaunchApplication(ProtocolUtilities.AddSecurityContext("seldador://command/get_user_details"));
                        }
                        else
                        {
                            Logger.Warn("Neither storage exists nor application runs, nowhere get user data from");
                            // Gives up the ownership taken at creation before the using block
                            // disposes the mutex.
                            mutex.ReleaseMutex();
                        }

                        // Both branches return, so no file is read without a folder.
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error($"An exception occurred while working with mutex - {ex.Message}");
                }
            }

            Logger.Info($"Get Current State from AsyncStorage, folderPath: {folderPath}");

            bool userDataFileChanged = false;
            bool clusterFileChanged = false;

            try
            {
                // If another process has the mutex, nothing is read in this call.
                using (Mutex mutex = new Mutex(true, "986CAE46-F47F-4C93-9375-EB7DB4C1D149", out obtainedLock))
                {
                    if (!obtainedLock)
                    {
                        return;
                    }

                    // Handles paths with or without the AsyncStorage segment. For example,
                    // C:\d\1.0 becomes C:\d\1.0\AsyncStorage\reduxPersist{col}user.data, while a
                    // path already ending in AsyncStorage gets only the file name. The doubled
                    // braces yield a literal {col}.
                    string userDataFile = folderPath + (folderPath.EndsWith("AsyncStorage") ? $"\\reduxPersist{{col}}user.data" : $"\\AsyncStorage\\reduxPersist{{col}}user.data");
                    userDataFileChanged = GetStateFromUserData(userDataFile);
                    // Releasing the mutex and then retrying with WaitOne(0) leaves a gap between
                    // files in which another process can take it. If one does, the zero timeout
                    // returns false at once and the later files are skipped.
                    mutex.ReleaseMutex();

                    if (!mutex.WaitOne(0))
                    {
                        return;
                    }

                    string clusterDataFile = folderPath + (folderPath.EndsWith("AsyncStorage") ? $"\\reduxPersist{{col}}cluster.data" : $"\\AsyncStorage\\reduxPersist{{col}}cluster.data");
                    clusterFileChanged = GetStateFromClusterData(clusterDataFile);
                    mutex.ReleaseMutex();

                    if (!mutex.WaitOne(0))
                    {
                        return;
                    }

                    string scheduledMeetingFile = folderPath + (folderPath.EndsWith("AsyncStorage") ? $"\\reduxPersist{{col}}scheduledMeeting.data" : $"\\AsyncStorage\\reduxPersist{{col}}scheduledMeeting.data");
                    // Recent meetings are read only once a non-empty user id is known, so a user
                    // file without userId skips them.
                    if (!string.IsNullOrEmpty(UserId))
                    {
                        GetRecentMeetingsFromAsyncStore(scheduledMeetingFile);
                    }
                    mutex.ReleaseMutex();
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to get current state - An exception occurred while working with mutex - {ex.Message}");
            }
            finally
            {
                // Runs even after the early returns above, so a user or cluster change that was
                // already read still forces the refetch. It also runs after an exception.
                if (userDataFileChanged || clusterFileChanged)
                {
                    Logger.Info($"User's data changed: refetch scheduled meetings");
                    // Force refresh the scheduled meetings
                    ScheduledMeetingsListener.GetScheduledMeetings(force: true);
                }
            }
        }

        /// <summary>
        /// Copies fields from the user JSON into the static properties. Missing keys become empty
        /// strings or 0, and optedInToOutlookCalendar counts only as the exact string "yes". Only a
        /// UserId change sets the result: if UserId starts as null and the file has no userId, the
        /// empty string differs from null, so this counts as a change. If a cast throws, the error
        /// is logged, fields set before it keep their new values, and the result so far is
        /// returned.
        /// </summary>
        private static bool GetStateFromUserData(string filePath)
        {
            bool userChanged = false;
            try
            {
                JObject obj = StorageManager.GetFileContent(filePath);
                if (obj == null)
                {
                    Logger.Error("Failed to get state from user data!");
                    return false;
                }

                string receivedUserId = obj["userId"] != null ? (string)obj.Property("userId").Value : string.Empty;
                if (receivedUserId != UserId)
                {
                    Logger.Verbose($"User has changed form <{UserId}> to <{receivedUserId}>");
                    userChanged = true;
                    UserId = receivedUserId;
                }
                PersonalMeetingId = obj["personalMeetingId"] != null ? (string)obj.Property("personalMeetingId").Value : string.Empty;
                UserToken = obj["userToken"] != null ? (string)obj.Property("userToken").Value : string.Empty;
                GoogleAccess.AccessToken = obj["googleAccessToken"] != null ? (string)obj.Property("googleAccessToken").Value : string.Empty;
                GoogleAccess.ExpiresIn = obj["googleExpiresIn"] != null ? (long)obj.Property("googleExpiresIn").Value : (long)0;
                GoogleAccess.LastRefreshTime = obj["googleLastRefreshTime"] != null ? (long)obj.Property("googleLastRefreshTime").Value : (long)0;
                GoogleAccess.RefreshToken = obj["googleRefreshToken"] != null ? (string)obj.Property("googleRefreshToken").Value : string.Empty;
                GoogleAccess.TokenType = obj["googleTokenType"] != null ? (string)obj.Property("googleTokenType").Value : string.Empty;
                OptedIntoOutlookCalendar = obj["optedInToOutlookCalendar"] != null ? ((string)obj.Property("optedInToOutlookCalendar").Value) == "yes" : false;

            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to get state from user data - {ex.Message}");
            }

            return userChanged;
        }

        /// <summary>
        /// Follows the same pattern for the cluster file. A missing key becomes an empty string,
        /// and any difference from Cluster, including null to empty, updates Cluster and returns
        /// true.
        /// </summary>
        private static bool GetStateFromClusterData(string filePath)
        {
            bool clusterChanged = false;
            try
            {
                JObject obj = StorageManager.GetFileContent(filePath);
                if (obj == null)
                {
                    Logger.Error("Failed to get state from cluster data!");
                    return false;
                }

                string cluster = obj["cluster"] != null ? (string)obj.Property("cluster").Value : string.Empty;
                if (cluster != Cluster)
                {
                    Logger.Verbose($"Cluster has changed form <{Cluster}> to <{cluster}>");
                    clusterChanged = true;
                    Cluster = cluster;
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to get state from cluster data - An exception occurred while working with clusterData file - {ex.Message}");
            }

            return clusterChanged;
        }

        /// <summary>
        /// Passes each element of the recentMeetings array to
        /// ScheduledMeetingsListener.FillMeetingsInfo with the "recentMeetings" category. A missing
        /// key reads nothing, and a missing file is only logged.
        /// </summary>
        private static void GetRecentMeetingsFromAsyncStore(string filePath)
        {
            try
            {
                JObject obj = StorageManager.GetFileContent(filePath);
                if (obj == null)
                {
                    Logger.Error($"Failed to get recent meetings from async storage!");
                    return;
                }

                if (obj["recentMeetings"] != null)
                {
                    foreach (var recentMeeting in obj["recentMeetings"].Children())
                        ScheduledMeetingsListener.FillMeetingsInfo(recentMeeting, "recentMeetings");
                }

            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to get recent meetings from async storage - An exception occurred while working with scheduledMeetings file - {ex.Message}");
            }
        }

        /// <summary>
        /// Maps a cluster name to the site base address, matching known names without regard to
        /// case through ToLower. Null or empty gives the same address as production, and any other
        /// name is used as the host itself after an https prefix.
        /// </summary>
        public static string GetClusterURL(string cluster)
        {
            if (string.IsNullOrEmpty(cluster))
            {
                return "https://seldanix.com";
            }

            string clusterPath = string.Empty;
            switch (cluster.ToLower())
            {
                case "production":
                    clusterPath = "https://seldanix.com";
                    break;
                case "staging":
                    clusterPath = "https://a.seldanix.com";
                    break;
                case "eu-staging":
                    clusterPath = "https://eu.stage-seldanix.com";
                    break;
                case "local":
                    clusterPath = "https://localhost:3001";
                    break;
                default:
                    clusterPath = $"https://{cluster}";
                    break;
            }

            return clusterPath;
        }

        /// <summary>
        /// API counterpart of GetClusterURL, with the same name matching. Every result ends in a
        /// slash. Staging, eu-staging and unknown hosts get a seamapi path segment, while
        /// production and local do not.
        /// </summary>
        public static string GetClusterApiURL(string cluster)
        {
            if (string.IsNullOrEmpty(cluster))
            {
                return "https://api.seldanix.com/";
            }

            string clusterPath = string.Empty;
            switch (cluster.ToLower())
            {
                case "production":
                    clusterPath = "https://api.seldanix.com/";
                    break;
                case "staging":
                    clusterPath = "https://a.seldanix.com/seamapi/";
                    break;
                case "eu-staging":
                    clusterPath = "https://eu.stage-seldanix.com/seamapi/";
                    break;
                case "local":
                    clusterPath = "https://localhost:3001/";
                    break;
                default:
                    clusterPath = $"https://{cluster}/seamapi/";
                    break;
            }

            return clusterPath;
        }

        /// <summary>
        /// Chains the path lookup and the state read. An empty path from the lookup sends
        /// GetCurrentState into its mutex-probe branch.
        /// </summary>
        public static void ReadStateFromAsyncStorage()
        {
            Logger.Info("ReadStateFromAsyncStorage started");

            string folderPath = GetAsyncStoragePath();
            GetCurrentState(folderPath);
        }

        /// <summary>
        /// Builds LocalApplicationData\Company\Product\FileVersion from the main executable's
        /// version resource, using ProductName in place of an empty CompanyName. For example, an
        /// empty company, product P and version 1.2 give ...\P\P\1.2. Returns empty when the
        /// executable or that folder is missing.
        /// </summary>
        private static string GetAsyncStoragePath()
        {
            string mainAppPath = Utils.GetMainAppPath();
            if (!File.Exists(mainAppPath))
            {
                Logger.Warn($"Main app cannot be found by: {mainAppPath}");
                return string.Empty;
            }

            FileVersionInfo mainAppVersionInfo = FileVersionInfo.GetVersionInfo(mainAppPath);

            string versionDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                                   string.IsNullOrEmpty(mainAppVersionInfo.CompanyName) ? mainAppVersionInfo.ProductName : mainAppVersionInfo.CompanyName,
                                                   mainAppVersionInfo.ProductName,
                                                   mainAppVersionInfo.FileVersion);

            if (!Directory.Exists(versionDirectory))
            {
                Logger.Warn($"{versionDirectory} - does not exists");
                return string.Empty;
            }

            Logger.Trace($"Storage path: {versionDirectory}");

            return versionDirectory;
        }

        public static void RaiseToastNotificationChanged()
        {
            // Passes null for both sender and event args, so handlers must not rely on either.
            ToastNotificationHandler?.Invoke(null, null);
        }
    }
}
