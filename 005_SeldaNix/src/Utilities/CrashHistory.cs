using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using SeldaNix.Common.App.Config;
using SeldaNix.Common.App.Utilities;
using SeldaNix.DTOs;

using Newtonsoft.Json;

namespace SeldaNix.Utilities
{
    /// <summary>
    /// Describes a crash history that persists between app sessions.
    /// </summary>
    public class CrashHistory : SavableList<CrashEntry>
    {
        /// <summary>
        /// Relative to ApplicationConstants.BaseDataPath, in the same Crash folder as the hang
        /// history.
        /// </summary>
        private const string CrashHistoryFilePath = @"Crash\crash.history";

        public CrashHistory()
            : base(Path.Combine(ApplicationConstants.BaseDataPath, CrashHistoryFilePath))
        {
        }
    }

    /// <summary>
    /// Represents a list that can be saved to and loaded from a specified file.
    /// </summary>
    /// <typeparam name="T">The element type of the persisted list.</typeparam>
    public class SavableList<T> : List<T>
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="SavableList{T}"/> class that loads and saves elements from/to a specified file.
        /// </summary>
        /// <param name="file">The file path that contains the elements of this list.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="file"/> is invalid.
        /// </exception>
        public SavableList(string file)
        {
            // Only the path text is checked here. The file is not read or created until Load or
            // Save is called.
            if (!FileUtilities2.IsValidPath(file))
            {
                throw new ArgumentException(@"Invalid file name: '" + file + @"'");
            }

            this.sourceFile = file;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills this list's element collection from the file that this 
        /// list is associated with.
        /// </summary>
        public void Load()
        {
            // A missing file leaves the list unchanged, so a first session starts with an empty
            // list.
            if (File.Exists(this.sourceFile))
            {
                // Load appends to the current contents without clearing them, so calling it twice
                // duplicates every entry.
                foreach (var line in File.ReadAllLines(this.sourceFile))
                {
                    try
                    {
                        // Each line holds one JSON object. A line that fails to deserialize is
                        // dropped and the remaining lines still load.
                        this.Add(JsonConvert.DeserializeObject<T>(line));
                    }
                    catch (Exception)
                    {
                        // Fail, continue with the next.
                    }
                }
            }
        }

        /// <summary>
        /// Saves this list's element collection to the file that this 
        /// list is associated with.
        /// </summary>
        public void Save()
        {
            var directory = Path.GetDirectoryName(this.sourceFile);

            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // Rewrites the whole file. Each entry must serialize to a single line, which holds
            // with the default unindented formatting; indented output would split entries across
            // lines and Load would drop them.
            File.WriteAllLines(
                this.sourceFile,
                this.Select(entry => JsonConvert.SerializeObject(entry)));
        }

        #endregion

        #region Fields

        private readonly string sourceFile;

        #endregion
    }

    /// <summary>
    /// Describes a hang history that persists between app sessions.
    /// </summary>
    public class HangHistory : SavableList<HangEntry>
    {
        private const string HangHistoryFilePath = @"Crash\hang.history";

        public HangHistory()
            : base(Path.Combine(ApplicationConstants.BaseDataPath, HangHistoryFilePath))
        {
        }
    }
}
