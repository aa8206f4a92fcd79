using System.Windows;
using System.Windows.Media;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.WPF.Extensions;

namespace SeldaNix.MediaClient.WPF.Utilities
{
   public static class SolidColorFrameReferenceFactory
   {
      /// <summary>
      /// Given a specified width and height in pixels, and a specified color, an instance of an SolidColorFrameReference is 
      /// constructed and returned.
      /// </summary>
      /// <param name="width">Width of the image in pixels</param>
      /// <param name="height">Height of the image in pixels</param>
      /// <param name="color">Color of the image</param>
      /// <returns>Instance of constructed SolidColorFrameReference</returns>
      public static SolidColorFrameReference FromColor(int width, int height, HexColor color)
      {
         // Arguments are passed through unchecked; any validation of width, height or colour is
         // left to the reference type.
         return new SolidColorFrameReference(width, height, color);
      }
   }
}
