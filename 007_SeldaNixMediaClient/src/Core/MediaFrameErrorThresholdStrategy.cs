/*
 * Throttles notifications about repeated media frame errors. Each reported error's running count
 * is checked under a lock, and the callback fires at thinning intervals: every 10th error up to
 * 100, every 100th up to 1000, then every 2000th. The callback always receives true as its flag.
 */
using System;
using SeldaNix.MediaClient.DTOs;
namespace SeldaNix.MediaClient.Core
{
    public sealed class MediaFrameErrorThresholdStrategy
    {
        /// <summary>
        /// Upper bound of the first band, in which every 10th error notifies.
        /// </summary>
        private const int MediaErrorThresholdCount = 100;
        private const int MediaErrorThresholdCount2 = 1000;

        private readonly Action<MediaFrameError, bool> mediaErrorThresholdAction;
        private readonly object locker = new object ();

        public MediaFrameErrorThresholdStrategy (Action<MediaFrameError, bool> mediaErrorThresholdAction)
        {
            this.mediaErrorThresholdAction = mediaErrorThresholdAction;
        }

        public void SetLastError (MediaFrameError mediaFrameError)
        {
            if (mediaFrameError == null)
            {
                return;
            }

            // The callback runs inside the lock, so notifications from concurrent callers never
            // overlap.
            lock (locker)
            {
                switch (mediaFrameError.ErrorCount)
                {
                    // A first error is always silent.
                    case 1:
                        break;
                    case uint i when i <= MediaErrorThresholdCount:
                        if (i % 10 == 0)
                        {
                            mediaErrorThresholdAction?.Invoke(mediaFrameError, true);
                        }
                        break;
                    // Example: 250 is skipped and 300 notifies; 1000 itself still belongs to this
                    // band.
                    case uint i when i <= MediaErrorThresholdCount2:
                        if (i % 100 == 0)
                        {
                            mediaErrorThresholdAction?.Invoke(mediaFrameError, true);
                        }
                        break;
                    // Above 1000 only multiples of 2000 notify, so 1100 and 3000 are silent.
                    default:
                        if (mediaFrameError.ErrorCount % 2000 == 0)
                        {
                            mediaErrorThresholdAction?.Invoke(mediaFrameError, true);
                        }
                        break;
                }
            }
        }
    }
}
