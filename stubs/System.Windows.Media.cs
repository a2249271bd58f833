// Stand-in of the Windows Phone 7.1 platform (Silverlight's System.Windows.Media) for running the
// app's code off the phone. A bitmap holds the encoded bytes it was given; nothing is decoded.
using System;
using System.IO;

namespace System.Windows.Media
{
    public readonly record struct Color(byte A, byte R, byte G, byte B)
    {
        public static Color FromArgb(byte a, byte r, byte g, byte b) { return new Color(a, r, g, b); }
    }

    public class SolidColorBrush
    {
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class ImageSource { }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapSource : ImageSource
    {
        /// <summary>The encoded image, as given to SetSource.</summary>
        internal byte[] Dane { get; set; } = new byte[0];
        public int PixelWidth { get; protected set; }
        public int PixelHeight { get; protected set; }

        public void SetSource(Stream streamSource)
        {
            MemoryStream kopia = new MemoryStream();
            streamSource.CopyTo(kopia);
            Dane = kopia.ToArray();
        }
    }

    public class BitmapImage : BitmapSource
    {
        public BitmapImage() { }
        /// <summary>The app's own images are resources of the phone build; none is read here.</summary>
        public BitmapImage(Uri uriSource) { }
    }

    public class WriteableBitmap : BitmapSource
    {
        public WriteableBitmap(BitmapSource source)
        {
            Dane = source.Dane;
            PixelWidth = source.PixelWidth;
            PixelHeight = source.PixelHeight;
        }
    }

    public static class Extensions
    {
        /// <summary>Writes the bitmap's encoded bytes out as they are.</summary>
        public static void SaveJpeg(this WriteableBitmap bitmap, Stream targetStream, int targetWidth, int targetHeight, int orientation, int quality)
        {
            targetStream.Write(bitmap.Dane, 0, bitmap.Dane.Length);
        }
    }
}
