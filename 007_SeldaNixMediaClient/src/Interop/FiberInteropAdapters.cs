using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Interop
{
    internal static class FiberInteropAdapters
    {
        /// <summary>
        /// Copies the managed share settings into the interop struct handed to the native audio
        /// share call; only EnableLocalAudioPlayback is carried over.
        /// </summary>
        public static FiberInteropTypes.AudioContentShareSettingsInterop ToInteropType(this AudioContentShareSettings obj)
        {
            var iObj = new FiberInteropTypes.AudioContentShareSettingsInterop
            {
                EnableLocalAudioPlayback = obj.EnableLocalAudioPlayback
            };
            return iObj;
        }
    }
}
