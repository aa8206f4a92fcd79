/*
 * Builds VideoFrame instances from base64-encoded images or solid colors. Each path first creates
 * a SoftwareBitmap through SoftwareBitmapFactory, then pairs it with a format of matching size and
 * a source-kind label. Null input data, or an image that fails to decode, yields null. A null
 * source kind becomes an empty string.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.WPF.Extensions;

namespace SeldaNix.MediaClient.WPF.Utilities
{
   public static class VideoFrameFactory
   {
      public static VideoFrame FromVideoFrameData(VideoFrameData videoFrameData)
      {
         if (videoFrameData != null)
         {
            // The data's Contents string is treated as the base64 image, with the default "Other"
            // source kind.
            return VideoFrameFactory.FromBase64Image(videoFrameData.Contents);
         }
         else
         {
            return null;
         }
      }

      public static VideoFrame FromVideoFrameData(VideoFrameData videoFrameData, string sourceKind)
      {
         if (videoFrameData != null)
         {
            // A null kind becomes an empty label here, unlike the single-argument overload, which
            // uses "Other".
            return VideoFrameFactory.FromBase64Image(videoFrameData.Contents, sourceKind ?? string.Empty);
         }
         else
         {
            return null;
         }
      }

      public static VideoFrame FromBase64Image(string base64Image)
      {
         return VideoFrameFactory.FromBase64Image(base64Image, "Other");
      }

      public static VideoFrame FromBase64Image(string base64Image, string sourceKind)
      {
         SoftwareBitmap softwareBitmap = SoftwareBitmapFactory.FromBase64Image(base64Image);

         // Covers both a failed decode, where the factory returned null, and a bitmap that carries
         // no frame.
         if (softwareBitmap?.BitmapFrame is null)
         {
            return null;
         }

         // The format comes from the decoded frame's own Width and Height, not from any
         // caller-supplied size.
         VideoFrameFormat videoFrameFormat = new VideoFrameFormat(softwareBitmap.BitmapFrame.Width, softwareBitmap.BitmapFrame.Height);

         return new VideoFrame(softwareBitmap, videoFrameFormat, sourceKind ?? string.Empty);
      }

      public static VideoFrame FromColor(int width, int height, HexColor color)
      {
         return VideoFrameFactory.FromColor(width, height, color, "Other");
      }

      public static VideoFrame FromColor(int width, int height, HexColor color, string sourceKind)
      {
         SoftwareBitmap softwareBitmap = SoftwareBitmapFactory.FromColor(width, height, color);

         if (softwareBitmap is null)
         {
            return null;
         }

         // Here the format takes the requested width and height directly, because nothing is
         // decoded.
         VideoFrameFormat videoFrameFormat = new VideoFrameFormat(width, height);

         return new VideoFrame(softwareBitmap, videoFrameFormat, sourceKind ?? string.Empty);
      }
   }
}
