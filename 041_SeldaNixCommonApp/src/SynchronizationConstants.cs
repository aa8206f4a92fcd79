/*
 * Holds two fixed GUID strings as constants, so every reference uses identical values.
 */
namespace SeldaNix.Common.App
{
    public static class SynchronizationConstants
    {
        public const string AsyncStorageLockMutex = "986CAE46-F47F-4C93-9375-EB7DB4C1D149";
        public const string AudioShareLockHandle = "E260E2E6-1B56-4835-A202-F69A51FF8E09";
    }
}
