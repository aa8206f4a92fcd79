using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.WPF.Extensions;

namespace SeldaNix.MediaClient.WPF.Utilities
{
   public static class BitmapFrameReferenceFactory
   {
      /// <summary>
      /// Given an Uri to a file that is accessible through the network, we construct a BitmapFrameReference from the
      /// BitmapImage.
      /// </summary>
      /// <param name="uri">Uniform Resource Identifier</param>
      /// <returns>
      /// An instance of a BitmapFrameReference, if successful; otherwise null
      /// </returns>
      public static BitmapFrameReference FromUri(System.Uri uri)
      {
         return BitmapFrameReferenceExtensions.FromUri(uri);
      }

      /// <summary>
      /// Convert a string that contains the contents of a BitmapImage that has been
      /// base64 encoded back into a BitmapFrameReference.
      /// </summary>
      /// <param name="base64Image">The base64 encoded image</param>
      /// <returns>Instance of a BitmapFrameReference if success; otherwise null</returns>
      public static BitmapFrameReference FromBase64Image(string base64Image)
      {
         // Empty or whitespace input returns null before decoding is attempted.
         if (string.IsNullOrWhiteSpace(base64Image))
         {
            return null;
         }

         try
         {
            // Invalid Base64 throws a FormatException here, which the catch turns into a null
            // result.
            byte[] bytes = Convert.FromBase64String(base64Image);

            BitmapImage image = new BitmapImage();

            image.BeginInit();
            // The image reads the stream only during EndInit because no cache option is set, so
            // the memory stream must stay open until then.
            image.StreamSource = new MemoryStream(bytes);
            image.EndInit();

            return image.FromBitmapSource();
         }
         catch
         {
         }

         return null;
      }
   }
}
