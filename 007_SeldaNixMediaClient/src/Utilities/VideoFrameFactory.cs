/*
 * Builds VideoFrame objects either from base64-encoded image data or from a single solid color at
 * a given size. Both paths end the same way: the pixels of a WPF bitmap are copied into a byte
 * buffer, that buffer fills a SoftwareBitmap with the same format, size and palette, and the
 * result is wrapped in a VideoFrame of the bitmap's dimensions. FromVideoFrameData forwards the
 * frame's Contents to the base64 path. Exceptions inside either builder are swallowed and null is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Utilities
{
    public static class VideoFrameFactory
    {
        public static VideoFrame FromVideoFrameData( VideoFrameData videoFrameData )
        {
            if( videoFrameData != null )
            {
                return VideoFrameFactory.FromBase64Image( videoFrameData.Contents );
            }
            return null;
        }

        public static VideoFrame FromBase64Image( string base64Image )
        {
            try
            {
                // Null, empty or whitespace-only input skips decoding and falls through to return
                // null.
                if( !string.IsNullOrWhiteSpace( base64Image ) )
                {
                    // Malformed base64 throws here, and the catch below turns that into a null
                    // result.
                    var imageBytes = Convert.FromBase64String( base64Image );
                    if( imageBytes.Length > 0 )
                    {
                        var bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        bitmapImage.StreamSource = new MemoryStream( imageBytes );
                        bitmapImage.EndInit();

                        // copy the bitmap to a buffer
                        var stride = ( bitmapImage.PixelWidth * bitmapImage.Format.BitsPerPixel + 7 ) / 8;
                        // Stride is the bytes per row rounded up to whole bytes: a 10-pixel-wide
                        // 32-bit image gives (10*32+7)/8 = 40, so the buffer holds 40 times the
                        // pixel height.
                        var buffer = new byte[ stride * bitmapImage.PixelHeight ];
                        bitmapImage.CopyPixels( buffer, stride, 0 );

                        // fill a managed bitmap with the pixels
                        var managedBitmap = new SoftwareBitmap( bitmapImage.Format, bitmapImage.PixelWidth, bitmapImage.PixelHeight, bitmapImage.Palette );
                        managedBitmap.CopyFromBuffer( buffer );

                        return new VideoFrame( managedBitmap, new VideoFrameFormat( bitmapImage.PixelWidth, bitmapImage.PixelHeight ), "Other" );
                    }
                }
            }
            catch
            {
                // we just return null
            }
            return null;
        }

        public static VideoFrame FromColor( System.Windows.Media.Color color, int width, int height )
        {
            try
            {
                var pixelFormat = PixelFormats.Indexed1;
                // Indexed1 uses one bit per pixel, so width 10 gives (10+7)/8 = 2 bytes per row.
                var stride = ( width + 7 ) / 8;

                // create an array of all 0s (i.e. all opaque)
                var buffer = new byte[ height * stride ];

                // setup the color
                var colors = new List<System.Windows.Media.Color> { color };
                // The palette has only one entry, so every zero bit indexes this color and the
                // frame comes out solid.
                var palette = new BitmapPalette( colors );

                // create the bitmap image
                var bitmap = BitmapSource.Create( width, height, 96.0, 96.0, pixelFormat, palette, buffer, stride );

                // copy the bitmap to a buffer
                stride = ( bitmap.PixelWidth * bitmap.Format.BitsPerPixel + 7 ) / 8;
                // The stride is recomputed from the created bitmap's own format and width before
                // its pixels are copied out.
                buffer = new byte[ stride * bitmap.PixelHeight ];
                bitmap.CopyPixels( buffer, stride, 0 );

                // fill a managed bitmap with the pixels
                var managedBitmap = new SoftwareBitmap( bitmap.Format, bitmap.PixelWidth, bitmap.PixelHeight, bitmap.Palette );
                managedBitmap.CopyFromBuffer( buffer );

                return new VideoFrame( managedBitmap, new VideoFrameFormat( bitmap.PixelWidth, bitmap.PixelHeight ), "Other" );
            }
            catch
            {
                // we just return null
            }
            return null;
        }
    }
}
