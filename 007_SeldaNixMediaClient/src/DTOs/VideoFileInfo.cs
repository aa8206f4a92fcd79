/*
 * Carries a video file's dimensions, bit rate and location as a copied-by-value struct; default
 * has zero numbers and a null File.
 */
using System;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    public struct VideoFileInfo
    {
        public int Width;
        public int Height;
        public int BitRate;
        public Uri File;
    }
}
