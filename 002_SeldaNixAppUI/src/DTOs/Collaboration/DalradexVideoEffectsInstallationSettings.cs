namespace SeldaNix.AppUI.DTOs.Collaboration
{
    using System;

    /// <summary>
    ///     Where the video effects library of the weather person mode is downloaded from, and its version.
    /// </summary>
    [Serializable]
    public class DalradexVideoEffectsInstallationSettings
    {
        public string VerizonLibraryUrl { get; set; }

        public string VerizonLibraryVersion { get; set; }
    }
}
