// Stand-in for Unity's textures (Texture, Texture2D with real pixels, row 0 at the bottom),
// ImageConversion and WWW (a local file). PNG goes through the StbImageSharp and
// StbImageWriteSharp packages. ReadPixels reads a blank screen: there is no renderer.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat { RGB24, RGBA32 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public TextureFormat format { get; }

        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = true)
        {
            this.format = format;
            Resize(width, height);
        }

        internal void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }

        public Color GetPixel(int x, int y) =>
            pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        public Color[] GetPixels(int miplevel = 0) => (Color[])pixels.Clone();

        public void SetPixels(Color[] colors, int miplevel = 0)
        {
            colors.CopyTo(pixels, 0);
        }

        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)MathF.Floor(x), y0 = (int)MathF.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color bottom = GetPixel(x0, y0) * (1 - fx) + GetPixel(x0 + 1, y0) * fx;
            Color top = GetPixel(x0, y0 + 1) * (1 - fx) + GetPixel(x0 + 1, y0 + 1) * fx;
            return bottom * (1 - fy) + top * fy;
        }

        public void Apply() { }

        /// <summary>Copies the screen's rect here; the stand-in screen is a blank black frame.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                for (int x = 0; x < (int)source.width && destX + x < width; x++)
                    SetPixel(destX + x, destY + y, Color.black);
        }

        public byte[] EncodeToPNG()
        {
            byte[] data = new byte[width * height * 4];
            for (int i = 0; i < pixels.Length; i++)
            {
                Color c = pixels[(height - 1 - i / width) * width + i % width];
                data[i * 4] = ToByte(c.r);
                data[i * 4 + 1] = ToByte(c.g);
                data[i * 4 + 2] = ToByte(c.b);
                data[i * 4 + 3] = ToByte(c.a);
            }
            MemoryStream png = new MemoryStream();
            new ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }

        private static byte ToByte(float f) => (byte)Math.Clamp(MathF.Round(f * 255), 0, 255);
    }

    public static class ImageConversion
    {
        public static bool LoadImage(Texture2D tex, byte[] data)
        {
            ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            tex.Resize(image.Width, image.Height);
            for (int i = 0; i < image.Width * image.Height; i++)
            {
                byte[] d = image.Data;
                tex.SetPixel(i % image.Width, image.Height - 1 - i / image.Width,
                    new Color(d[i * 4] / 255f, d[i * 4 + 1] / 255f, d[i * 4 + 2] / 255f, d[i * 4 + 3] / 255f));
            }
            // Always true; Unity returns false when the data cannot be read as an image.
            return true;
        }
    }

    /// <summary>Reads a file path or file:// address at once.</summary>
    public class WWW : IDisposable
    {
        private readonly string path;

        public WWW(string url)
        {
            path = url.StartsWith("file://") ? url.Substring(7) : url;
        }

        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(1, 1);
                ImageConversion.LoadImage(tex, File.ReadAllBytes(path));
                return tex;
            }
        }

        public void Dispose() { }
    }
}
