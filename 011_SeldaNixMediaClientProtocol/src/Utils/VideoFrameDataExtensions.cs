using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Protocol.Utils
{
    using DTOs;
    using SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// Packed image quality options.
    /// </summary>
    public enum PackedQuality
    {
        Original = 0,   // Same as original image.
        Low = 25,       // Low-quality, low-bandwidth, smaller image.
        Medium = 50,    // Medium-quality, medium-bandwidth, medium-size image.
        High = 75       // High-quality, high-bandwidth, larger image.
    };

    /// <summary>
    /// Packed image resolution options.
    /// </summary>
    public enum PackedResolution
    {
        Original = 0,   // Same as original image.
        Low = 90,       // Low-res, height at most 90.
        Medium = 180,   // Medium-res, height at most 180.
        High = 360      // High-res, height at most 360.
    };

    /// <summary>
    /// Convert video frame into smaller, packed form to reduce bandwidth usage.
    ///
    /// Note: Changes format and resolution of the output image.
    /// </summary>
    public static class VideoFrameDataExtensions
    {
        /// <summary>
        /// Packs video frame into a smaller jpeg image.
        /// </summary>
        /// <param name="videoFrameData">Input video frame data.</param>
        /// <param name="maxResolution">Desirable output image resolution.</param>
        /// <param name="quality">Desirable quality of output image.</param>
        /// <returns>Packed video frame.</returns>
        public static PackedVideoFrameData Pack(this VideoFrameData videoFrameData, PackedResolution maxResolution = PackedResolution.Medium, PackedQuality quality = PackedQuality.Medium)
        {
            if (videoFrameData == null) throw new ArgumentNullException("videoFrameData");

            byte[] contents = Convert.FromBase64String(videoFrameData.Contents);
            String encodedImage = String.Empty;

            using (MemoryStream memoryStream = new MemoryStream(contents))
            using (Image srcImage = Image.FromStream(memoryStream))
            {
                // A zero resolution keeps the source height; otherwise the height is capped but
                // never raised, so a 120-pixel-high frame packed at Medium (180) keeps its 120
                // rows.
                int height = (int) maxResolution == 0 ? srcImage.Height : Math.Min((int) maxResolution, srcImage.Height);
                // Width follows the aspect ratio with integer division, so 1280x720 capped at 180
                // gives 1280*180/720 = 320; odd ratios round down.
                int width = srcImage.Width * height / srcImage.Height;

                // Packed images are always jpeg.
                string mimeType = "image/jpeg";

                // Resizing is skipped when the size is unchanged, but the frame is still
                // re-encoded as JPEG at the requested quality.
                if (width != srcImage.Width || height != srcImage.Height)
                {
                    using (Image dstImage = ResizeImage(srcImage, width, height))
                    {
                        encodedImage = EncodeImage(dstImage, quality, mimeType);
                    }
                }
                else
                {
                    encodedImage = EncodeImage(srcImage, quality, mimeType);
                }

                // The original width, height and source format are kept so Unpack can restore
                // them; the format comes from the decoder matching the decoded image, and First
                // throws if none matches.
                PackedVideoFrameData packedVideoFrameData = new PackedVideoFrameData
                {
                    VideoFrameData = new VideoFrameData(videoFrameData)
                    {
                        Contents = encodedImage,
                        Width = width,
                        Height = height
                    },
                    OriginalWidth = videoFrameData.Width,
                    OriginalHeight = videoFrameData.Height,
                    OriginalMimeType = ImageCodecInfo.GetImageDecoders().First(val => val.FormatID == srcImage.RawFormat.Guid).MimeType
                };

                return packedVideoFrameData;
            }
        }

        /// <summary>
        /// Packs video frame into a smaller jpeg image on a background task.
        /// </summary>
        /// <param name="videoFrameData">Input video frame data.</param>
        /// <param name="resolution">Desirable output image resolution.</param>
        /// <param name="quality">Desirable quality of output image.</param>
        /// <returns>Packed video frame.</returns>
        public static async Task<PackedVideoFrameData> PackAsync(this VideoFrameData videoFrameData, PackedResolution resolution = PackedResolution.Medium, PackedQuality quality = PackedQuality.Medium)
        {
            // Decoding and encoding are CPU-bound, so they run on the thread pool, and
            // ConfigureAwait(false) keeps the continuation off the caller's context.
            return await Task.Run(() => Pack(videoFrameData, resolution, quality)).ConfigureAwait(false);
        }

        /// <summary>
        /// Unpacks video frame into original form, before it was packed.
        ///
        /// Note: Changes format and resolution of the output image.
        /// </summary>
        /// <param name="packedVideoFrameData">Packed video frame.</param>
        /// <returns>Raw unpacked video frame.</returns>
        public static VideoFrameData Unpack(this PackedVideoFrameData packedVideoFrameData)
        {
            if (packedVideoFrameData == null) throw new ArgumentNullException("packedVideoFrameData");

            VideoFrameData packedFrameData = packedVideoFrameData.VideoFrameData;

            byte[] contents = Convert.FromBase64String(packedFrameData.Contents);
            String encodedImage = String.Empty;

            using (MemoryStream memoryStream = new MemoryStream(contents))
            using (Image srcImage = Image.FromStream(memoryStream))
            {
                // The restored size comes from the stored originals, not from the packed frame, so
                // detail lost in downscaling and JPEG encoding is not recovered.
                int width = packedVideoFrameData.OriginalWidth;
                int height = packedVideoFrameData.OriginalHeight;

                if (width != srcImage.Width || height != srcImage.Height)
                {
                    using (Image dstImage = ResizeImage(srcImage, width, height))
                    {
                        // Original quality maps to 100 in EncodeImage; the image is re-encoded in
                        // the stored original MIME type, which must have a matching encoder.
                        encodedImage = EncodeImage(dstImage, PackedQuality.Original, packedVideoFrameData.OriginalMimeType);
                    }
                }
                else
                {
                    encodedImage = EncodeImage(srcImage, PackedQuality.Original, packedVideoFrameData.OriginalMimeType);
                }

                return new VideoFrameData(packedFrameData)
                {
                    Contents = encodedImage,
                    Width = width,
                    Height = height
                };
            }

        }

        /// <summary>
        /// Unpacks video frame into original form, before it was packed.
        ///
        /// Note: Changes format and resolution of the output image.
        /// </summary>
        /// <param name="packedVideoFrameData">Packed video frame.</param>
        /// <returns>Raw unpacked video frame.</returns>
        public static async Task<VideoFrameData> UnpackAsync(this PackedVideoFrameData packedVideoFrameData)
        {
            // Runs the decode, resize and re-encode on the thread pool for the same reason as
            // PackAsync.
            return await Task.Run(() => Unpack(packedVideoFrameData)).ConfigureAwait(false);
        }

        /// <summary>
        /// Encodes input image into output buffer.
        /// </summary>
        /// <param name="image">Input image.</param>
        /// <param name="quality">Jpeg encoding quality.</param>
        /// <param name="mimeType">Image encoding mime type.</param>
        private static string EncodeImage(Image image, PackedQuality quality, string mimeType)
        {
            using (EncoderParameters encoderParameters = new EncoderParameters())
            {
                // Original (0) is sent to the encoder as 100, its highest quality, and the other
                // enum values pass through unchanged as 25, 50 or 75.
                long encodingQuality = (int) quality == 0 ? 100L : (int) quality;
                encoderParameters.Param = new[] { new EncoderParameter(Encoder.Quality, encodingQuality) };

                // First throws when no installed GDI+ encoder has this MIME type.
                var encoder = ImageCodecInfo.GetImageEncoders().First(val => val.MimeType == mimeType);

                string encodedImage = string.Empty;
                
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    image.Save(memoryStream, encoder, encoderParameters);
                    // The result is Base64 so it fits the string Contents field, which Pack and
                    // Unpack both decode with FromBase64String.
                    encodedImage = System.Convert.ToBase64String(memoryStream.ToArray());
                }

                return encodedImage;
            }
        }

        /// <summary>
        /// Resizes input image to specified size.
        /// </summary>
        /// <param name="image">Input image.</param>
        /// <param name="width">Output image width.</param>
        /// <param name="height">Output image height.</param>
        /// <returns>Resized image.</returns>
        private static Image ResizeImage(Image image, int width, int height)
        {
            // The caller owns and must dispose the returned bitmap; Pack and Unpack do so with
            // using blocks.
            var bitmap = new Bitmap(width, height);
            bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (var graphics = Graphics.FromImage(bitmap))
            {
                // These settings favour speed over smoothness, since the frames are shrunk for
                // bandwidth rather than display quality.
                graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Low;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;

                using (var wrapMode = new ImageAttributes())
                {
                    // Mirrored wrapping stops pixels beyond the source edge from being blended in,
                    // which would otherwise leave a faint border along the edges.
                    wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    Rectangle destRect = new Rectangle(0, 0, width, height);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                    return bitmap;
                }
            }
        }
    }
}
