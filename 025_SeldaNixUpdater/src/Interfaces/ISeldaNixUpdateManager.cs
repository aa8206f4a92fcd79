/*
 * Lets callers check the install state, run updates that report progress through a callback taking
 * a string and an integer, and request a restart.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.Updater.DTOs;

namespace SeldaNix.Updater.Interfaces
{
    public interface ISeldaNixUpdateManager
    {
        bool IsUpdateServiceInstalled { get; }

        Task<UpdateResult> UpdateAsync(UpdateSettings updateSettings, Action<string, int> progressCallback);
        Task UpdateVirtualBackgroundModuleAsync(UpdateSettings updateSettings);
        Task RestartAsync();
        bool IsInstalledAsUser();
        void CheckUpdateVideoEffectsModule();
    }
}
