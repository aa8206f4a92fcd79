/*
 * Declares blacklist entries added from an item or from JSON text, then applied to one device or a
 * whole collection.
 */
using SeldaNix.MediaClient.DTOs;


namespace SeldaNix.MediaClient.Interfaces
{
    public interface IBlacklistSelectionStrategy
    {
        void AddBlacklistDevice(BlacklistItem item);
        void AddBlacklistDevice(string jsonData);
        void Apply(MediaDeviceCollection mediaDeviceCollection);
        void Apply(MediaDevice source);
    }
}
