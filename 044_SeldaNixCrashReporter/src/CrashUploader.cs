/*
 * Uploads the newest crash dump from a folder as a two-entry JSON crash report. UploadMiniDump is
 * the entry point: it waits briefly, base64-encodes the latest .dmp file, then hands the result to
 * CreatePayload. CreatePayload fills a fixed JSON template with a fresh error id, timestamps,
 * assembly version and registry-derived device and OS details. CallUloadCrashApi then POSTs the
 * payload to the configured URL. The registry helpers all go through one read-only HKLM lookup
 * that turns any failure into null, so a missing value only leaves the template's defaults in
 * place.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;

namespace SeldaNix.CrashReporter
{
    internal class CrashUploader
    {
        /// <summary>
        /// Read from application settings on every access, so a changed setting applies to the next
        /// upload without a restart.
        /// </summary>
        private static string __ApiUrl => Properties.Settings.Default.CrashUploadUrl;
        /// <summary>
        /// Sent unchanged as the install-id header on every upload.
        /// </summary>
        private const string __InstallId = "00000000-0000-0000-0000-000000000001";
        private const string __ProcessName = "SeldaNix";

        /// <summary>
        /// The template uses single-quoted JSON, which Json.NET accepts when parsing. Entry 0 is
        /// the error and entry 1 is the dump attachment. CreatePayload overwrites the per-crash
        /// fields; every other value is sent exactly as written here.
        /// </summary>
        private const string __JsonTemplate = @"{
  'logs': [
    {
      'type': 'managedError',
      'id': '70D280D4-2343-400D-BE4C-301BB2B39EC5',
      'processId': 9448,
      'processName': 'process.exe',
      'fatal': true,
      'timestamp': '2021-06-10T05:12:41.3579377Z',
      'appLaunchTimestamp': '2021-06-10T05:10:41.3579377Z',
      'architecture': 'X64',
      'sid': 'd4608adf-83b9-4f69-90ad-8bb0234080a7',
      'device': {
        'sdkName': 'appcenter.custom',
        'sdkVersion': '2.4.1-SNAPSHOT',
        'model': 'Unknown model',
        'oemName': 'Unknown oem name',
        'osName': 'WINDOWS',
        'osVersion': '10.0.19042',
        'osBuild': '10.0.19042.418',
        'locale': 'en-US',
        'timeZoneOffset': -300,
        'screenSize': '4608x2470',
        'appVersion': '1.0',
        'appBuild': '1',
        'appNamespace': 'MediaClient.NS',
        'carrierCountry': 'us',
        'wrapperSdkName': 'custom.ndk'
      },
      'exception': {
        'type': 'minidump',
        'wrapperSdkName': 'custom.ndk'
      }
    },
    {
      'contentType': 'application/octet-stream',
      'errorId': '70D280D4-2343-400D-BE4C-301BB2B39EC5',
      'fileName': 'minidump.dmp',
      'id': '7b975468-5656-40a5-8242-c1907b26fc33',
      'sid': '03693776-cdd4-46b8-bbda-12af457f1734',
      'timestamp': '2021-06-10T05:12:41.3579377Z',
      'type': 'errorAttachment',
      'device': {
        'sdkName': 'appcenter.custom',
        'sdkVersion': '2.4.1-SNAPSHOT',
        'model': 'Unknown model',
        'oemName': 'Unknown oem name',
        'osName': 'WINDOWS',
        'osVersion': '10.0.19042',
        'osBuild': '10.0.19042.418',
        'locale': 'en-US',
        'timeZoneOffset': -300,
        'screenSize': '4608x2470',
        'appVersion': '1.0',
        'appBuild': '1',
        'appNamespace': 'MediaClient.NS',
        'carrierCountry': 'us',
        'wrapperSdkName': 'custom.ndk'
      },
      'data': '<base64>'
    }
  ]
}";

        /// <summary>
        /// Picks the dump by newest LastWriteTime, not by name. Returns null if the folder holds no
        /// .dmp file. A missing folder throws from GetFiles rather than returning null.
        /// </summary>
        protected string DumpFileToBase64(string dumpFolder)
        {
            var di = new DirectoryInfo(dumpFolder);
            var latestDumpFile = di.GetFiles("*.dmp")
                .OrderByDescending(f => f.LastWriteTime)
                .FirstOrDefault();

            if (latestDumpFile == null)
            {
                return null;
            }

            var rawDumpBytes = File.ReadAllBytes(latestDumpFile.FullName);
            return Convert.ToBase64String(rawDumpBytes);
        }

        /// <summary>
        /// Opens the key read-only and swallows every exception. A missing key, a missing value or
        /// an access error all come back as null, so callers only need to handle null.
        /// </summary>
        protected object GetLHKLMRegistryValueByName(string regSubKey, string regName)
        {
            try
            {
                using (var rkey = Registry.LocalMachine.OpenSubKey(regSubKey, false))
                {
                    return rkey?.GetValue(regName);
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Returns true only when both BIOS strings are present and not blank. Even on false,
        /// either out value may still hold a string.
        /// </summary>
        protected bool GetSystemInfo(out string model, out string oemName)
        {
            model = null;
            oemName = null;

            try
            {
                // Model name
                model = GetLHKLMRegistryValueByName(@"HARDWARE\DESCRIPTION\System\BIOS", @"SystemProductName") as string;

                // OEM name
                oemName = GetLHKLMRegistryValueByName(@"HARDWARE\DESCRIPTION\System\BIOS", @"SystemManufacturer") as string;

                return !string.IsNullOrWhiteSpace(model)
                       && !string.IsNullOrWhiteSpace(oemName);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns 0 when CurrentBuild is missing or not numeric, e.g. "abc" gives 0. Callers treat
        /// 0 as unknown.
        /// </summary>
        protected int GetCurrentWindowsBuild()
        {
            var strBuild = GetLHKLMRegistryValueByName(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", @"CurrentBuild") as string;
            if (int.TryParse(strBuild, out int intBuild))
            {
                return intBuild;
            }

            return 0;
        }

        /// <summary>
        /// Uses ToString rather than a string cast because the value may be stored as a number,
        /// e.g. int 3803 becomes "3803" and parses to 3803. Returns 0 when absent.
        /// </summary>
        protected long GetWindowsBuildNumber()
        {
            try
            {
                // the UBR might not be available on some machine
                var ubrValue = GetLHKLMRegistryValueByName(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", @"UBR");
                if (ubrValue != null &&
                    long.TryParse(ubrValue.ToString(), out long ubrBuildNumber))
                {
                    return ubrBuildNumber;
                }
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Case-insensitive prefix check on ProductName, so "windows 10 Pro" also matches. A
        /// missing or blank name gives false.
        /// </summary>
        protected bool IsWindows10()
        {
            var strProductName = GetLHKLMRegistryValueByName(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", @"ProductName") as string;

            if (string.IsNullOrWhiteSpace(strProductName))
            {
                return false;
            }

            return strProductName.StartsWith(@"Windows 10", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Always returns true. The Environment values are defaults that stay in place unless the
        /// registry confirms Windows 10 with a positive build. Example: CurrentBuild "19045" with
        /// UBR 3803 gives osVersion "10.0.19045" and osBuild "10.0.19045.3803". Without UBR the
        /// result is "10.0.19045.0".
        /// </summary>
        protected bool GetOsInfo(out string osName, out string osVersion, out string osBuild)
        {
            // Get the default values
            osName = "WINDOWS";
            osVersion = Environment.OSVersion.Version.ToString();
            osBuild = Environment.OSVersion.Version.Build.ToString();

            try
            {
                var intBuild = GetCurrentWindowsBuild();
                var ubrBuildNumber = GetWindowsBuildNumber();
                var isWin10 = IsWindows10();
                if (isWin10 && intBuild > 0)
                {
                    osVersion = $"10.0.{intBuild}";
                    osBuild = $"10.0.{intBuild}.{ubrBuildNumber}";
                }
            }
            catch
            {
            }

            return true;
        }

        /// <summary>
        /// Both log entries get the same timestamp and share errorId, which ties the attachment to
        /// its error. The attachment also gets its own fresh id and sid.
        /// </summary>
        protected string CreatePayload(string dumpFileAsBase64)
        {
            // start date is now
            var startDate = DateTime.UtcNow;

            // app launch date is 1 minute ago
            var launchDate = startDate - TimeSpan.FromSeconds(1 * 60);

            // Format the date / time in ISO 8601 format
            var startDateStr = startDate.ToString("O", CultureInfo.CreateSpecificCulture("en-US"));
            // The "O" round-trip format keeps the UTC marker, so the strings end in Z.
            var launchDateStr = launchDate.ToString("O", CultureInfo.CreateSpecificCulture("en-US"));

            // random GUIDs
            var errorId = Guid.NewGuid().ToString();

            // Get the assembly version info
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            // version.ToString() keeps all four components.
            string appVersion = version.ToString();             // 1.0.0.2
            string appBuild = version.Build.ToString();         // 2

            // Parse template Json
            dynamic root = JsonConvert.DeserializeObject(__JsonTemplate);

            // Log[0] = managedError
            root["logs"][0]["id"] = errorId;
            root["logs"][0]["processName"] = __ProcessName;
            // When the BIOS values are incomplete, both entries keep the template's model and OEM
            // placeholders.
            if (GetSystemInfo(out string model, out string oemName))
            {
                root["logs"][0]["device"]["model"] = model;
                root["logs"][0]["device"]["oemName"] = oemName;
                root["logs"][1]["device"]["model"] = model;
                root["logs"][1]["device"]["oemName"] = oemName;
            }

            // GetOsInfo always returns true, so this block always runs and the OS fields are
            // always overwritten.
            if (GetOsInfo(out string osName, out string osVersion, out string osBuild))
            {
                root["logs"][0]["device"]["osName"] = osName;
                root["logs"][0]["device"]["osVersion"] = osVersion;
                root["logs"][0]["device"]["osBuild"] = osBuild;
                root["logs"][1]["device"]["osName"] = osName;
                root["logs"][1]["device"]["osVersion"] = osVersion;
                root["logs"][1]["device"]["osBuild"] = osBuild;
            }

            // reflect the actual app's dll version
            root["logs"][0]["device"]["appVersion"] = appVersion;
            root["logs"][0]["device"]["appBuild"] = appBuild;
            root["logs"][1]["device"]["appVersion"] = appVersion;
            root["logs"][1]["device"]["appBuild"] = appBuild;

            root["logs"][0]["timestamp"] = startDateStr;
            root["logs"][0]["appLaunchTimestamp"] = launchDateStr;

            // Log[1] = minidump
            root["logs"][1]["timestamp"] = startDateStr;
            root["logs"][1]["errorId"] = errorId;
            root["logs"][1]["id"] = Guid.NewGuid().ToString();
            root["logs"][1]["sid"] = Guid.NewGuid().ToString();
            // The whole dump is embedded inline as base64, so the payload grows by roughly four
            // thirds of the dump size.
            root["logs"][1]["data"] = dumpFileAsBase64;

            // Format as Json string
            return JsonConvert.SerializeObject(root, Formatting.Indented);
        }

        /// <summary>
        /// Returns false for a blank payload without sending anything. Any 2xx status gives true
        /// and any other status gives false. Network errors surface as exceptions from Result
        /// instead of returning false.
        /// </summary>
        protected bool CallUloadCrashApi(string payload, string appSecret)
        {
            if (string.IsNullOrWhiteSpace(payload))
            {
                return false;
            }

            using (var hc = new HttpClient())
            {
                // BaseAddress and the PostAsync target are the same absolute URL from settings.
                hc.BaseAddress = new Uri(__ApiUrl);
                hc.DefaultRequestHeaders.Accept.Add(
                    new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));  //ACCEPT header

                var request = new StringContent(payload, System.Text.Encoding.UTF8, "application/json");        //CONTENT-TYPE header
                // app-secret and install-id are added to the content headers, not the client's
                // default headers, so they travel only with this request.
                request.Headers.Add("app-secret", appSecret);
                request.Headers.Add("install-id", __InstallId);

                // Result blocks the calling thread until the server responds.
                var response = hc.PostAsync(__ApiUrl, request).Result;
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false when no dump is found or the dump file is empty, because an empty file
        /// encodes to "" and fails the blank check. Otherwise the result is whatever the upload
        /// call reports.
        /// </summary>
        public bool UploadMiniDump(string pathToDumpFolder, string appSecret)
        {
            // 1. It's possible that the minidump file has not landed there quite yet.
            Thread.Sleep(1000);

            // 2. Find the latest dmp file, and save the content as base64 string
            var dumpFileAsBase64 = DumpFileToBase64(pathToDumpFolder);
            // A null result from DumpFileToBase64 also lands here, so a folder without dumps never
            // reaches the network.
            if (string.IsNullOrWhiteSpace(dumpFileAsBase64))
            {
                return false;
            }

            // 3. Create a payload to match the a crash schema (ios hacks)
            var payload = CreatePayload(dumpFileAsBase64);

            // The appSecret is passed through untouched and only checked by the server.
            return CallUloadCrashApi(payload, appSecret);
        }
    }
}
