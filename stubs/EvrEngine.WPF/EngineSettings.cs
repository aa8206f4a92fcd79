// Stand-in for EvrEngine.WPF (the Spaces engine): the settings an adapter hands the engine. Plain.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using static EvrEngine.WPF.Core.EvrEngineAdapterTypes;

namespace EvrEngine.WPF.DTOs.EngineSettings
{
    public class EngineSettings
    {
        public bool AutoStartOnBind { get; set; }
        public string BaseLogPath { get; set; }
        public string BaseDataPath { get; set; }
        public string AppVersion { get; set; }
        /// <summary>Whether the view may release the engine when it unloads.</summary>
        public bool EnableControlUnload { get; set; } = true;
        public bool DoNotDisturbEnabled { get; set; }
        public bool PushToTalkEnabled { get; set; }
        public JObject UserInfo { get; set; }
        public InitialLocationType InitialLocation { get; set; }
        /// <summary>The folders, under the data path, where the engine keeps its cache.</summary>
        public IReadOnlyList<string> AppDataFolders { get; } = new[] { "EvrEngine" };
    }
}
