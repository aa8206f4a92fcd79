using Newtonsoft.Json.Linq;
using SeldaNix.Common.App.Config;
using System.IO;

namespace SeldaNix.Common.App.Managers
{
    /// <summary>
    /// Reads the files of the app's async storage (one JSON object per file).
    /// </summary>
    public static class StorageManager
    {
        /// <summary>
        /// The folder of the app's async storage for this version, set by <see cref="Initialize"/>.
        /// </summary>
        public static string StoragePath { get; private set; }

        /// <summary>
        /// Makes sure this version's async storage folder exists. The folder lies under the user's
        /// local data, which 32- and 64-bit processes share, so <paramref name="prefer64Bit"/>
        /// leads to the same folder either way.
        /// </summary>
        public static void Initialize(bool prefer64Bit)
        {
            StoragePath = ApplicationConstants.StoragePath;
            Directory.CreateDirectory(StoragePath);
        }

        /// <summary>
        /// Returns the file's JSON object, or null when the file is missing or holds no object.
        /// Text that is not JSON throws.
        /// </summary>
        public static JObject GetFileContent(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return null;
            }

            return JToken.Parse(File.ReadAllText(filePath)) as JObject;
        }
    }
}
