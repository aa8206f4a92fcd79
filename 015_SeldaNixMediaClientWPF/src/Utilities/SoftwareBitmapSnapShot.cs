/*
 * Turns the software bitmap of a video frame into a WPF BitmapSource. It returns null when the
 * frame or its bitmap is missing. VideoSnapshotManager uses it for frames without a Direct3D
 * surface.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Extensions;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.WPF.Extensions;

namespace SeldaNix.MediaClient.WPF.Utilities
{
   internal class SoftwareBitmapSnapShot
   {
      public BitmapSource TakeSnapShot(VideoFrame videoFrame)
      {
         if (videoFrame is null)
         {
            return null;
         }

         SoftwareBitmap softwareBitmap = videoFrame.SoftwareBitmap;

         if (softwareBitmap is null)
         {
            return null;
         }

         return softwareBitmap.ToBitmap();
      }
   }
}
