/*
 * Makes PNG thumbnails of a WPF control or of a media stream's current frame and hands them out by
 * token. Each Take method renders a bitmap and encodes it as BMP, and ScaleAndConvert decodes it
 * shrunk to the frame size and re-encodes it as PNG. The PNG stream is kept in the shared Streams
 * list, and its hash code is returned as the token. SaveToFile or Upload later redeem a token
 * through ExtractStream, which removes the stream, so each token works once. ClearAllToken
 * disposes whatever was never redeemed, and every access to Streams is locked.
 */
namespace WelvoNor.Utilities {
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.IO;
  using System.Linq;
  using System.Net;
  using System.Threading.Tasks;
  using System.Windows.Controls;
  using System.Windows.Media;
  using System.Windows.Media.Imaging;

  using SeldaNix.MediaClient.Interfaces;
  using SeldaNix.MediaClient.WPF.Utilities;

  using Microsoft.Win32.SafeHandles;

  internal static class SnapshotHelper {
    /// <summary>
    /// Width-to-height cutoff that ShouldKeepWidth uses to decide which side is fitted to the
    /// frame.
    /// </summary>
    private const double AspectRatio = 16.0 / 9.0; // AC 1

    private const int DefaultDpi = 96;

    private static readonly List<MemoryStream> Streams = new List<MemoryStream>(); // FB 17

    /// <summary>
    /// Uses a default frame of 69 by 39 pixels.
    /// </summary>
    internal static async Task<int> TakeControlThumbnailAsync(Control control) {
      var frame = new Size(
        width: 69,
        height: 39);

      return await TakeControlThumbnailAsync(
        control: control,
        frameSize: frame);
    }

    internal static async Task<int> TakeControlThumbnailAsync(
      Control control,
      Size frameSize) {
      // The BMP buffer lives only until the dispatcher work completes; ScaleAndConvert reads it
      // fully, so the returned PNG stream does not depend on it.
      using (MemoryStream memory = new MemoryStream()) {
        // A WPF visual has to be rendered on the control's own dispatcher thread.
        return await control.Dispatcher.InvokeAsync(() => {
          var visual = new DrawingVisual();
          DrawingContext context = visual.RenderOpen();
          var brush = new VisualBrush(control);
          context.DrawRectangle(brush, null, VisualTreeHelper.GetDescendantBounds(control));
          context.Close();

          // The bitmap's pixel size is the control's ActualWidth and ActualHeight truncated to
          // integers, at a fixed 96 DPI.
          var bitmap = new RenderTargetBitmap(
            pixelWidth: (int)control.ActualWidth,
            pixelHeight: (int)control.ActualHeight,
            dpiX: DefaultDpi,
            dpiY: DefaultDpi,
            pixelFormat: PixelFormats.Pbgra32);
          /* Initial bitmap will not be correct size if a monitor is either set at
           * 100% scale or a monitor is scaled at 150% and high density
           * display mode is not enabled.
           *
           * Initial bitmap will correct in size if a monitor is scaled at
           * 100% and high density mode is enabled.
           */
          bitmap.Render(visual);

          var encoder = new BmpBitmapEncoder();
          encoder.Frames.Add(BitmapFrame.Create(bitmap));
          encoder.Save(memory);

          MemoryStream frameStream = ScaleAndConvert(
            imageSize: new Size {
              Width = (int)control.ActualWidth,
              Height = (int)control.ActualHeight,
            },
            frameSize: frameSize,
            imageSource: memory);
          lock (Streams) {
            Streams.Add(frameStream);
          }

          return frameStream.GetHashCode();
        });
      }
    }

    internal static async Task<int> TakeStreamThumbnailAsync(IMediaStream mediaStream) {
      var frame = new Size(
        width: 69,
        height: 39);

      return await TakeStreamThumbnailAsync(
        mediaStream: mediaStream,
        frameSize: frame);
    }

    internal static async Task<int> TakeStreamThumbnailAsync(IMediaStream mediaStream, Size frameSize) {
      if (mediaStream == null) throw new ArgumentNullException(nameof(mediaStream));

      // The snapshot and encoding run on a thread-pool thread; a null snapshot surfaces as an
      // InvalidOperationException from the awaited task.
      return await Task.Run(() => {
        var snapshotHelper = new VideoSnapshotManager(mediaStream);
        BitmapSource snapshot = snapshotHelper.TakeSnapShot();
        snapshotHelper = null;

        if (snapshot == null) throw new InvalidOperationException("Cannot take snapshot.");

        using (var memory = new MemoryStream()) {
          var encoder = new BmpBitmapEncoder();
          encoder.Frames.Add(BitmapFrame.Create(snapshot));
          encoder.Save(memory);

          MemoryStream frameStream = ScaleAndConvert(
            imageSize: new Size {
              Width = (int)snapshot.Width,
              Height = (int)snapshot.Height,
            },
            frameSize: frameSize,
            imageSource: memory);
          lock (Streams) {
            Streams.Add(frameStream);
          }

          return frameStream.GetHashCode();
        }
      });
    }

    /// <summary>
    /// Redeems the token, writes the whole PNG to fileName (File.Create overwrites an existing
    /// file) and disposes the stream.
    /// </summary>
    internal static async Task SaveToFile(string token, string fileName) {
      await Task.Run(() => {
        using (MemoryStream ms = ExtractStream(token)) {
          ms.Seek(0, SeekOrigin.Begin);
          using (Stream fs = File.Create(fileName))  {
            ms.WriteTo(fs);
          }
        }
      });
    }

    /// <summary>
    /// Redeems the token and sends the PNG with an HTTP PUT through the system proxy using the
    /// default network credentials, then returns the response status; HttpWebRequest reports error
    /// statuses by throwing WebException instead of returning them.
    /// </summary>
    internal static async Task<HttpStatusCode> Upload(string token, Uri uri) {
      using (MemoryStream ms = ExtractStream(token)) {
        ms.Seek(0, SeekOrigin.Begin);
        var request = (HttpWebRequest)WebRequest.Create(uri);
        request.Proxy = WebRequest.GetSystemWebProxy();
        request.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;

        // AC 6
        request.UserAgent = "BlueApp Doof/2";
        request.Method = "PUT";
        request.ContentType = "image/png";
        request.ContentLength = ms.Length;

        using (Stream stream = request.GetRequestStream()) {
          await ms.CopyToAsync(stream);
          stream.Close();
          using (var response = (HttpWebResponse)await request.GetResponseAsync()) {
            return response.StatusCode;
          }
        }
      }
    }

    /// <summary>
    /// Disposes and forgets every stream not yet redeemed, so any token still outstanding fails in
    /// ExtractStream afterwards.
    /// </summary>
    internal static void ClearAllToken() {
      lock (Streams) {
        Streams.ForEach(s => s.Dispose());
        Streams.Clear();
      }
    }

    /// <summary>
    /// Example: 1280x720 gives exactly 16/9 and keeps the width; 640x480 gives 1.33 and fits the
    /// height instead.
    /// </summary>
    private static bool ShouldKeepWidth(Size size) {
      double aspectRatio = size.Width / (double)size.Height;
      return aspectRatio >= AspectRatio;
    }

    private static MemoryStream ScaleAndConvert(Size imageSize, Size frameSize, MemoryStream imageSource) {
      imageSource.Seek(0, SeekOrigin.Begin);

      var bitmap = new BitmapImage();
      bitmap.BeginInit();
      // OnLoad reads the whole source during EndInit, so the caller may dispose imageSource
      // afterwards.
      bitmap.CacheOption = BitmapCacheOption.OnLoad;
      bitmap.StreamSource = imageSource;
      // Setting only one decode dimension keeps the aspect ratio: with a 69x39 frame, a 1280x720
      // image decodes at width 69, and a 640x480 image decodes at height 39 with a width of about
      // 52.
      if (ShouldKeepWidth(imageSize)) {
        bitmap.DecodePixelWidth = frameSize.Width;
      } else {
        bitmap.DecodePixelHeight = frameSize.Height;
      }

      bitmap.EndInit();
      bitmap.Freeze();

      var encoder = new PngBitmapEncoder();
      encoder.Frames.Add(BitmapFrame.Create(bitmap));

      var outputStream = new MemoryStream();
      encoder.Save(outputStream);

      return outputStream;
    }

    /// <summary>
    /// A token that is not an integer throws FormatException from int.Parse, and an unknown token
    /// throws ArgumentOutOfRangeException. The stream is removed under the lock, so the caller
    /// takes ownership and must dispose it.
    /// </summary>
    private static MemoryStream ExtractStream(string token) {
      var hash = int.Parse(token);
      MemoryStream result;
      lock (Streams) {
        result = Streams.FirstOrDefault(s => s.GetHashCode() == hash);

        if (result == null) {
          throw new ArgumentOutOfRangeException($"Token: {token} does not exist.");
        }

        Streams.Remove(result);
      }

      return result;
    }
  }
}
