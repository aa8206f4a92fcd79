/*
 * Captures the latest frame of a media frame source as a WPF BitmapSource, which can also be
 * returned as base64 text or written to a file. TakeSnapShot checks that the source is open and
 * acquires the newest frame. It then hands the frame to a Direct3D-surface copier or a
 * software-bitmap converter, depending on what the frame holds. Each copier is created on first
 * use and reused afterwards. A capture that fails, or a source that is unavailable, gives null,
 * which the wrappers turn into an empty string or false.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Extensions;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.WPF.Extensions;

namespace SeldaNix.MediaClient.WPF.Utilities
{
   public class VideoSnapshotManager
   {
      private readonly SeldaNix.MediaClient.Interfaces.IMediaFrameSource mediaFrameSource;
      /// <summary>
      /// Created on the first snapshot of a frame with a Direct3D surface, then kept, so the same
      /// D3DImage serves later snapshots.
      /// </summary>
      private D3DImageSnapShot d3dImageSnapShot;
      private SoftwareBitmapSnapShot softwareBitmapSnapShot;

      // -----------------------------------------------------------------------------------------------------------
      // Construction
      // -----------------------------------------------------------------------------------------------------------
      #region Construction
      public VideoSnapshotManager(SeldaNix.MediaClient.Interfaces.IMediaStream mediaStream)
      {
         // The stream must be non-null and not in a terminal state; snapshots then come from a new
         // frame source created from it.
         if (mediaStream is null)
         {
            throw new ArgumentNullException(nameof(mediaStream), "Media stream argument is required!");
         }

         if (mediaStream.IsTerminalState())
         {
            throw new ArgumentException("Media stream is already in a terminal state!", nameof(mediaStream));
         }

         this.mediaFrameSource = mediaStream.CreateMediaFrameSource();
      }

      public VideoSnapshotManager(SeldaNix.MediaClient.Interfaces.IMediaFrameSource mediaFrameSource)
      {
         // Takes an existing source as is, without the terminal-state check that the stream
         // constructor makes.
         this.mediaFrameSource = mediaFrameSource ?? throw new ArgumentNullException(nameof(mediaFrameSource), "Media frame source argument is required!");
      }
      #endregion

      public bool IsClosed()
      {
         // True when the source is missing, closing or closed, which is the inverse of
         // CheckSourceAvailability.
         return (this.mediaFrameSource is null || this.mediaFrameSource.IsClosing || this.mediaFrameSource.IsClosed) ? true : false;
      }

      public string TakeSnapShotToBase64()
      {
         BitmapSource bitmapSource = TakeSnapShot();

         if (bitmapSource is null)
         {
            // An empty string, not null, signals that no frame could be captured.
            return string.Empty;
         }

         return bitmapSource.ToBase64();
      }

      public bool TakeSnapShotToFile(FileSystemInfo outputFile)
      {
         BitmapSource bitmapSource = TakeSnapShot();

         if (bitmapSource is null)
         {
            return false;
         }

         // False when no frame was captured; otherwise the result of writing the image to the
         // given file.
         return bitmapSource.ToFile(outputFile);
      }

      public BitmapSource TakeSnapShot()
      {
         if (!CheckSourceAvailability())
         {
            return null;
         }

         try
         {
            // Only the most recent frame is taken. A null reference, a missing frame or an empty
            // frame ends the snapshot with null.
            VideoFrameReference videoFrameReference = mediaFrameSource.TryAcquireLatestFrame();

            if ((videoFrameReference?.VideoFrame is null) || (videoFrameReference.VideoFrame.IsEmpty()))
            {
               return null;
            }

            // The Direct3D surface takes priority, so a frame that carries both a surface and a
            // software bitmap goes through the D3DImage path.
            if (videoFrameReference.VideoFrame.HasDirect3DSurface())
            {
               if (null == d3dImageSnapShot)
               {
                  d3dImageSnapShot = new D3DImageSnapShot();
               }

               return d3dImageSnapShot.TakeSnapShot(videoFrameReference.VideoFrame);
            }
            else if (videoFrameReference.VideoFrame.HasSoftwareBitmap())
            {
               if (null == softwareBitmapSnapShot)
               {
                  softwareBitmapSnapShot = new SoftwareBitmapSnapShot();
               }

               return softwareBitmapSnapShot.TakeSnapShot(videoFrameReference.VideoFrame);
            }
         }
         catch
         {
         }

         // Reached when the frame holds neither a surface nor a software bitmap, or when any
         // capture step threw.
         return null;
      }

      /// <summary>
      /// Checks for availability of the underlaying frame source
      /// </summary>
      private bool CheckSourceAvailability()
      {
         if (this.mediaFrameSource is null)
         {
            return false;
         }

         if (this.mediaFrameSource.IsClosing || this.mediaFrameSource.IsClosed)
         {
            return false;
         }

         return true;
      }
   }
}
