/*
 * Loads and saves the branding settings as indented JSON in a Branding subfolder of the per-user
 * base data path, and can delete that subfolder. Loading, saving and clearing catch their own
 * exceptions and log them. Failure comes back as false, or as a new default BrandingData when
 * loading. The full path is rebuilt from ApplicationConstants.BaseDataPath on each access and is
 * not stored.
 */
namespace SeldaNix.Common.App.Branding
{
    using System;
    using System.IO;
    using SeldaNix.Logging;
    using SeldaNix.Logging.Interfaces;
    using Config;
    using Newtonsoft.Json;
    using Utilities;

    public static class BrandingLoader
    {
        /// <summary>
        /// Relative to the base data path, written with a Windows backslash separator.
        /// </summary>
        public const string BrandingFilePath = @"Branding\branding.json";

        public static string BrandingFullPath => GetFullPath();
        public static string BrandingDirectory => Path.GetDirectoryName(BrandingFullPath);

        private static readonly ILogger Logger = new LazyLogger("BrandingLoader");

        private static string GetFullPath()
        {
            return Path.Combine(ApplicationConstants.BaseDataPath, BrandingFilePath);
        }

        #region Public API(s)

        public static BrandingData LoadBrandingData()
        {
            try
            {
                // If branding file exists, then read it
                if (IsBrandingFileExists())
                {
                    // A read or parse error goes to the catch block and ends with a default
                    // BrandingData, just as a missing file does.
                    return JsonConvert.DeserializeObject<BrandingData>(File.ReadAllText(BrandingFullPath));
                }
                else
                {
                    Logger.Info($"No branding data found at branding location [{ObfuscationHelper.ObfuscateSensitiveValues(BrandingFullPath)}].");
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Failed to load branding data - {e}");
            }

            return new BrandingData();
        }

        public static bool SaveBrandingData(BrandingData branding)
        {
            if (null == branding)
            {
                Logger.Error("Failed to save branding data - No branding data specified");
                return false;
            }

            try
            {
                var baseDataPath = ApplicationConstants.BaseDataPath;
                // Only the Branding subfolder is created here; the base directory must already
                // exist, for example from ApplicationConstants.Initialize.
                if (false == Directory.Exists(baseDataPath))
                {
                    Logger.Error($"Failed to save branding data - Directory [{baseDataPath}] does not exist");
                    return false;
                }
                var branding_SubDir = Path.GetDirectoryName(BrandingFilePath);
                // CreateDirectory does nothing when the folder already exists, so repeated saves
                // do not fail at this step.
                _ = Directory.CreateDirectory(Path.Combine(baseDataPath, branding_SubDir)); // just ensure directory exists
                var jsonString = JsonConvert.SerializeObject(branding, Formatting.Indented);
                // Overwrites any existing branding.json completely.
                File.WriteAllText(BrandingFullPath, jsonString);
            }
            catch (Exception e)
            {
                Logger.Error($"Failed to save branding data - {e}");
                return false;
            }

            return true;
        }

        public static bool ClearFolder()
        {
            try
            {
                if (Directory.Exists(BrandingDirectory))
                {
                    // The delete is recursive, so it removes branding.json and everything else in
                    // the Branding folder.
                    Directory.Delete(BrandingDirectory, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error while removing {BrandingDirectory}: {ex}");
                return false;
            }

            return true;
        }

        public static bool IsBrandingFileExists()
        {
            return File.Exists(BrandingFullPath);
        }

        #endregion // Public API(s)
    }
}
