namespace SeldaNix.MediaClient.DTOs.Extensions
{
    /// <summary>
    /// A common set of video frame cache settings extensions
    /// </summary>
    public static class VideoFrameCacheSettingsExtensions
    {
        #region Profiles Extensions

        /// <summary>
        /// Check if it's none profile
        /// </summary>
        /// <param name="streamTypes">the collection of media stream types</param>
        /// <returns>true on yes, false otherwise</returns>
        public static bool IsNoneProfile(this VideoFrameCacheFilterCollection streamTypes)
        {
            // Null is not the none profile: only an existing, empty collection counts as none.
            if (streamTypes == null)
            {
                return false;
            }

            return streamTypes.Count == 0;
        }

        /// <summary>
        /// Check if it's local only profile
        /// </summary>
        /// <param name="streamTypes">the collection of media stream types</param>
        /// <returns>true on yes, false otherwise</returns>
        public static bool IsLocalOnlyProfile(this VideoFrameCacheFilterCollection streamTypes)
        {
            if (streamTypes == null)
            {
                return false;
            }

            // The count check keeps a match exact: a collection holding Local and something else
            // is not local-only.
            return streamTypes.Count == 1 && streamTypes.Contains(MediaStreamType.Local);
        }

        /// <summary>
        /// Check if it's remote only profile
        /// </summary>
        /// <param name="streamTypes">the collection of media stream types</param>
        /// <returns>true on yes, false otherwise</returns>
        public static bool IsRemoteOnlyProfile(this VideoFrameCacheFilterCollection streamTypes)
        {
            if (streamTypes == null)
            {
                return false;
            }

            return streamTypes.Count == 1 && streamTypes.Contains(MediaStreamType.Remote);
        }

        /// <summary>
        /// Check if it's remote-content profile
        /// </summary>
        /// <param name="streamTypes">the collection of media stream types</param>
        /// <returns>true on yes, false otherwise</returns>
        public static bool IsRemoteContentProfile(this VideoFrameCacheFilterCollection streamTypes)
        {
            if (streamTypes == null)
            {
                return false;
            }

            // Count plus two Contains checks requires exactly this pair; with three types present
            // this is false.
            return streamTypes.Count == 2 && streamTypes.Contains(MediaStreamType.Remote) && streamTypes.Contains(MediaStreamType.Content);
        }

        /// <summary>
        /// Check if it's local-remote profile
        /// </summary>
        /// <param name="streamTypes">the collection of media stream types</param>
        /// <returns>true on yes, false otherwise</returns>
        public static bool IsLocalRemoteProfile(this VideoFrameCacheFilterCollection streamTypes)
        {
            if (streamTypes == null)
            {
                return false;
            }

            return streamTypes.Count == 2 && streamTypes.Contains(MediaStreamType.Local) && streamTypes.Contains(MediaStreamType.Remote);
        }

        /// <summary>
        /// Check if it's local-remote-content profile
        /// </summary>
        /// <param name="streamTypes">the collection of media stream types</param>
        /// <returns>true on yes, false otherwise</returns>
        public static bool IsLocalRemoteContentProfile(this VideoFrameCacheFilterCollection streamTypes)
        {
            if (streamTypes == null)
            {
                return false;
            }

            // This is the full set of all three stream types; with more than three entries it
            // becomes custom.
            return streamTypes.Count == 3 && streamTypes.Contains(MediaStreamType.Local) && streamTypes.Contains(MediaStreamType.Remote) && streamTypes.Contains(MediaStreamType.Content);
        }

        /// <summary>
        /// Check if it's custom profile
        /// </summary>
        /// <param name="streamTypes">the collection of media stream types</param>
        /// <returns>true on yes, false otherwise</returns>
        public static bool IsCustomProfile(this VideoFrameCacheFilterCollection streamTypes)
        {
            if (streamTypes == null)
            {
                return false;
            }

            // Custom is whatever is non-empty and matches none of the named profiles, for example
            // Local and Content together.
            return streamTypes.Count > 0 && !streamTypes.IsLocalOnlyProfile() && !streamTypes.IsRemoteOnlyProfile() && !streamTypes.IsRemoteContentProfile() && !streamTypes.IsLocalRemoteProfile() && !streamTypes.IsLocalRemoteContentProfile();
        }

        /// <summary>
        /// Convert the collection of cacheable stream types to a video frame cache filter profile
        /// </summary>
        /// <param name="streamTypes">the collection of media stream types</param>
        /// <returns>the video frame cache filter profile on success, none otherwise</returns>
        public static VideoFrameCacheFilterProfile ToVideoFrameCacheFilterProfile(this VideoFrameCacheFilterCollection streamTypes)
        {
            // Null and empty both give None here, although IsNoneProfile returns false for null.
            if (streamTypes == null || streamTypes.Count == 0)
            {
                return VideoFrameCacheFilterProfile.None;
            }

            // The order of these checks does not matter, because each one demands an exact count,
            // so at most one can match.
            if (streamTypes.IsLocalOnlyProfile())
            {
                return VideoFrameCacheFilterProfile.LocalOnly;
            }

            if (streamTypes.IsRemoteOnlyProfile())
            {
                return VideoFrameCacheFilterProfile.RemoteOnly;
            }

            if (streamTypes.IsRemoteContentProfile())
            {
                return VideoFrameCacheFilterProfile.RemoteContent;
            }

            if (streamTypes.IsLocalRemoteProfile())
            {
                return VideoFrameCacheFilterProfile.LocalRemote;
            }

            if (streamTypes.IsLocalRemoteContentProfile())
            {
                return VideoFrameCacheFilterProfile.LocalRemoteContent;
            }

            return VideoFrameCacheFilterProfile.Custom;
        }

        /// <summary>
        /// Convert the video frame cacheable filter profile to a collection of cacheable stream types
        /// </summary>
        /// <param name="videoFrameCacheFilterProfile">the video frame cache filter profile to convert</param>
        /// <returns>the collection of cacheable stream types</returns>
        public static VideoFrameCacheFilterCollection ToVideoFrameCacheFilterCollection(this VideoFrameCacheFilterProfile videoFrameCacheFilterProfile)
        {
            switch (videoFrameCacheFilterProfile)
            {
                case VideoFrameCacheFilterProfile.LocalOnly:
                    {
                        return new VideoFrameCacheFilterCollection()
                        {
                            MediaStreamType.Local,
                        };
                    }

                case VideoFrameCacheFilterProfile.RemoteOnly:
                    {
                        return new VideoFrameCacheFilterCollection()
                        {
                            MediaStreamType.Remote,
                        };
                    }

                case VideoFrameCacheFilterProfile.RemoteContent:
                    {
                        return new VideoFrameCacheFilterCollection()
                        {
                            MediaStreamType.Remote,
                            MediaStreamType.Content,
                        };
                    }

                case VideoFrameCacheFilterProfile.LocalRemote:
                    {
                        return new VideoFrameCacheFilterCollection()
                        {
                            MediaStreamType.Local,
                            MediaStreamType.Remote,
                        };
                    }

                case VideoFrameCacheFilterProfile.LocalRemoteContent:
                    {
                        return new VideoFrameCacheFilterCollection()
                        {
                            MediaStreamType.Local,
                            MediaStreamType.Remote,
                            MediaStreamType.Content,
                        };
                    }

                // None and Custom both give an empty collection, so Custom cannot round-trip:
                // converting it back returns None.
                default: // None, Custom
                    {
                        return new VideoFrameCacheFilterCollection();
                    }
            }
        }

        /// <summary>
        /// Check whether the profile is identical to the collection
        /// </summary>
        /// <param name="streamTypes">the collection of media stream types</param>
        /// <param name="videoFrameCacheFilterProfile">the video frame cache filter profile to compare against</param>
        /// <returns>true on yes, false otherwise</returns>
        public static bool IsEquals(this VideoFrameCacheFilterCollection streamTypes, VideoFrameCacheFilterProfile videoFrameCacheFilterProfile)
        {
            if (streamTypes == null)
            {
                return false;
            }

            switch (videoFrameCacheFilterProfile)
            {
                // Unlike IsNoneProfile, this tests the count directly, though the null case has
                // already returned false above.
                case VideoFrameCacheFilterProfile.None:
                    return streamTypes.Count == 0;
                case VideoFrameCacheFilterProfile.LocalOnly:
                    return streamTypes.IsLocalOnlyProfile();
                case VideoFrameCacheFilterProfile.RemoteOnly:
                    return streamTypes.IsRemoteOnlyProfile();
                case VideoFrameCacheFilterProfile.RemoteContent:
                    return streamTypes.IsRemoteContentProfile();
                case VideoFrameCacheFilterProfile.LocalRemote:
                    return streamTypes.IsLocalRemoteProfile();
                case VideoFrameCacheFilterProfile.LocalRemoteContent:
                    return streamTypes.IsLocalRemoteContentProfile();
                // Custom accepts any non-null collection, including an empty one or one that
                // matches a named profile.
                case VideoFrameCacheFilterProfile.Custom:
                    return true;
                // Values outside the defined profiles never match.
                default:
                    return false;
            }
        }

        #endregion
    }
}
