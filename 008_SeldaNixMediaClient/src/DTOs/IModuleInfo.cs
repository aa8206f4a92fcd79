/*
 * Defines module loading states, and an interface exposing a module's name, type, reference and
 * state, all of them settable.
 */
namespace SeldaNix.MediaClient.DTOs
{
    public enum ModuleState
    {
        NotLoaded = 0,
        Loading = 1,
        Loaded = 2
    }

    public interface IModuleInfo
    {
        string ModuleName { get; set; }
        string ModuleType { get; set; }
        string ModuleReference { get; set; }
        ModuleState ModuleState { get; set; }
    }
}
