/*
 * Copies a video frame's Direct3D surface into a WPF bitmap through a D3DImage back buffer. The
 * image is locked, the surface is attached as its back buffer, and that buffer is copied out. A
 * frame without a usable surface, or a lock that times out, gives null.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Extensions;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.WPF.Extensions;

namespace SeldaNix.MediaClient.WPF.Utilities
{
   internal class D3DImageSnapShot : D3DImage
   {
      /// <summary>
      /// Upper bound on how long TakeSnapShot waits for the image lock before giving up.
      /// </summary>
      private readonly Duration surfaceLockDuration = new Duration(TimeSpan.FromMilliseconds(250.0));

      public BitmapSource TakeSnapShot(VideoFrame videoFrame)
      {
         if (videoFrame?.Direct3DSurface is null)
         {
            return null;
         }

         if (videoFrame.Direct3DSurface.Surface == IntPtr.Zero)
         {
            return null;
         }

         try
         {
            bool isLocked = this.TryLock(surfaceLockDuration);

            if (!isLocked)
            {
               return null;
            }

            // Software fallback lets the back buffer still be used when hardware rendering is not
            // available.
            SetBackBuffer(D3DResourceType.IDirect3DSurface9, videoFrame.Direct3DSurface.Surface, enableSoftwareFallback: true);

            return CopyBackBuffer();
         }
         finally
         {
            Unlock();
         }
      }
   }
}
