using System;
using System.Windows;
using System.Windows.Media;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.WPF.Extensions;

namespace SeldaNix.MediaClient.WPF.Utilities
{
   public static class SoftwareBitmapFactory
   {
      /// <summary>
      /// Given a specified width and height in pixels, and a specified color, an instance of a SoftwareBitmap is 
      /// constructed and returned.
      /// </summary>
      /// <param name="width">Width of the image in pixels</param>
      /// <param name="height">Height of the image in pixels</param>
      /// <param name="color">Color of the image</param>
      /// <returns>Instance of constructed SoftwareBitmap</returns>
      public static SoftwareBitmap FromColor(int width, int height, HexColor color)
      {
         // The null check covers a factory that may refuse the input; a null here gives a null
         // bitmap rather than an exception.
         SolidColorFrameReference solidColorFrame = SolidColorFrameReferenceFactory.FromColor(width, height, color);

         if (null != solidColorFrame)
         {
            return new SoftwareBitmap(solidColorFrame);
         }
         else
         {
            return null;
         }
      }

      /// <summary>
      /// Given an Uri of an image that is accessible, we try and construct a SoftwareBitmap from the Uri by wrapping
      /// the image in a BitmapFrameReference.
      /// </summary>
      /// <param name="uri">Uniform Resource Identifier of the image</param>
      /// <returns>Instance of a constructed SoftwareBitmap, if successful; otherwise null</returns>
      public static SoftwareBitmap FromUri(Uri uri)
      {
         // Returns null when the image at the URI cannot be turned into a frame reference, so
         // callers must check the result.
         BitmapFrameReference reference = BitmapFrameReferenceFactory.FromUri(uri);

         if (null == reference)
         {
            return null;
         }

         return new SoftwareBitmap(reference);
      }

      /// <summary>
      /// Given a base64 encoded image represented as a string, we will convert the string back into an Image instance, and wrap
      /// it into a SoftwareBitmap.
      /// </summary>
      /// <param name="base64Image">The base64 encoded image to convert</param>
      /// <returns>An instance of a SoftwareBitmap, if successful, null otherwise</returns>
      public static SoftwareBitmap FromBase64Image(string base64Image)
      {
         // Null or unreadable Base64 yields null, never an exception, because the reference
         // factory swallows decoding errors.
         BitmapFrameReference reference = BitmapFrameReferenceFactory.FromBase64Image(base64Image);

         if (null == reference)
         {
            return null;
         }

         return new SoftwareBitmap(reference);
      }
   }
}
