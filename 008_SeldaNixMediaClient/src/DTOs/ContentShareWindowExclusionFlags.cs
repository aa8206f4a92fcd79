/*
 * Bit flags over uint for keeping windows out of a share; for example, ApplicationWindow |
 * ExcludeFromCapture equals 0x3.
 */
using System;

namespace SeldaNix.MediaClient.DTOs
{
    [Flags]
    public enum ContentShareWindowExclusionFlags:uint
    {
        None = 0x00000000,
        ApplicationWindow = 0x00000001,
        ExcludeFromCapture = 0x00000002,
        ExcludeWhenAudioShare = 0x00000004,
        FallbackToGrayWhenCannotExclude = 0x00000008,
    }
}
