/*
 * Declares how blacklist entries are added, either as a BlacklistItem or as a JSON string, and how
 * they are applied to a whole MediaDeviceCollection or to a single MediaDevice.
 */
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Strategy.Interfaces
{
    public interface IBlacklistSelectionStrategy
    {
        void AddBlacklistDevice(BlacklistItem item);

        void AddBlacklistDevice(string jsonData);

        void Apply(MediaDeviceCollection mediaDeviceCollection);

        void Apply(MediaDevice source);
    }
}
