/*
 * Wraps one video frame held as a solid color, a bitmap or an unmanaged buffer reference. Each
 * constructor requires its own non-null reference and leaves the others null. Update adds or
 * refreshes the unmanaged reference in place. ToString reports the first non-null reference in the
 * order color, bitmap, unmanaged.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;


namespace SeldaNix.MediaClient.DTOs
{

    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class SoftwareBitmap
    {
        #region Constants 
        /// <summary>
        /// VideoFrame stores this text as its VideoDataType tag and matches it case-insensitively.
        /// </summary>
        public const string SoftwareBitmapVideoDataType = "SoftwareBitmap";
        #endregion


        #region Properties
        public SolidColorFrameReference ColorFrame { get; private set; }
        public BitmapFrameReference BitmapFrame { get; private set; }
        public UnmanagedFrameReference UnmanagedFrame { get; private set; }
        #endregion 


        #region Constructors
        public SoftwareBitmap(SolidColorFrameReference colorFrame)
        {
            ColorFrame = colorFrame ?? throw new ArgumentNullException("colorFrame");
        }

        public SoftwareBitmap(BitmapFrameReference bitmapFrame)
        {
            BitmapFrame = bitmapFrame ?? throw new ArgumentNullException("bitmapFrame");
        }

        public SoftwareBitmap(UnmanagedFrameReference unmanagedFrame)
        {
            UnmanagedFrame = unmanagedFrame ?? throw new ArgumentNullException("unmanagedFrame");
        }
        #endregion


        #region Public API
        /// <summary>
        /// Without an unmanaged reference one is created, otherwise the existing one is updated in
        /// place; the color and bitmap references are left alone, so an instance built from a color
        /// frame can then hold both.
        /// </summary>
        public void Update(int width, int height, IntPtr buffer, int bufferSize)
        {
            if (UnmanagedFrame == null)
            {
                UnmanagedFrame = new UnmanagedFrameReference(width, height, buffer, bufferSize);
            }
            else
            {
                UnmanagedFrame.Update(width, height, buffer, bufferSize);
            }
        }

        public override string ToString()
        {
            if (ColorFrame != null)
            {
                return ColorFrame.ToString();
            }
            else if (BitmapFrame != null)
            {
                return BitmapFrame.ToString();
            }
            else if (UnmanagedFrame != null)
            {
                return UnmanagedFrame.ToString();
            }
            // Reached only when all three references are null.
            return "<Empty>";
        }
        #endregion
    }

}
