using System;
using System.Collections.Generic;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Configuration
{
    /// <summary>
    /// Where a media facade module is found: its name, type and assembly reference.
    /// </summary>
    public sealed class ModuleInfo : IModuleInfo
    {
        public string ModuleName { get; set; }

        public string ModuleType { get; set; }

        public string ModuleReference { get; set; }

        public ModuleState ModuleState { get; set; }

        public ModuleInfo(string moduleName, string moduleType, string moduleReference)
        {
            ModuleName = moduleName;
            ModuleType = moduleType;
            ModuleReference = moduleReference;
        }
    }

    /// <summary>
    /// A media facade that the configuration names, with the module that holds it.
    /// </summary>
    public sealed class MediaFacadeProvider : IEquatable<MediaFacadeProvider>
    {
        public string Name { get; }

        public IModuleInfo ModuleInfo { get; }

        public MediaFacadeProvider(string name, IModuleInfo moduleInfo)
        {
            Name = name;
            ModuleInfo = moduleInfo;
        }

        public bool Equals(MediaFacadeProvider other)
        {
            return !ReferenceEquals(other, null) && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj) => Equals(obj as MediaFacadeProvider);

        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Name ?? string.Empty);

        public override string ToString() => Name;
    }

    /// <summary>
    /// The media facades of the configuration, each name once.
    /// </summary>
    public sealed class MediaFacadeProviderSet : HashSet<MediaFacadeProvider>
    {
    }
}
