// Stand-in for Mono.Android's Android.Graphics.Bitmap: ARGB pixels in memory; Compress writes a PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace Android.Graphics
{
	public sealed class Bitmap : Java.Lang.Object
	{
		private int[] mPixels;

		private Bitmap(int width, int height)
		{
			if (width <= 0 || height <= 0)
			{
				throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
			}
			Width = width;
			Height = height;
			mPixels = new int[width * height];
		}

		public int Width { get; }

		public int Height { get; }

		public bool IsRecycled => mPixels == null;

		/// <summary>
		/// The config is ignored: every bitmap holds 32-bit ARGB ints, whereas Android allocates
		/// the pixel format the config names.
		/// </summary>
		public static Bitmap CreateBitmap(int width, int height, Config config)
		{
			return new Bitmap(width, height);
		}

		public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
		{
			if (x < 0 || y < 0 || x + width > source.Width || y + height > source.Height)
			{
				throw new Java.Lang.IllegalArgumentException("the region must lie inside the source bitmap");
			}
			var bitmap = new Bitmap(width, height);
			for (int row = 0; row < height; row++)
			{
				Array.Copy(source.Pixels, (y + row) * source.Width + x, bitmap.mPixels, row * width, width);
			}
			return bitmap;
		}

		public int GetPixel(int x, int y) => Pixels[y * Width + x];

		public void SetPixel(int x, int y, int color) => Pixels[y * Width + x] = color;

		internal int[] Pixels => mPixels ?? throw new Java.Lang.IllegalStateException("Can't use a recycled bitmap");

		public void Recycle()
		{
			mPixels = null;
		}

		/// <summary>Writes the pixels as a PNG (8-bit RGBA, quality is ignored as on Android).</summary>
		public bool Compress(CompressFormat format, int quality, Stream stream)
		{
			// The format argument is ignored and a PNG is always written, unlike Android, which
			// encodes JPEG or WEBP when those formats are asked for.
			var pixels = Pixels;
			var raw = new MemoryStream();
			using (var zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				var line = new byte[1 + Width * 4];
				for (int y = 0; y < Height; y++)
				{
					for (int x = 0; x < Width; x++)
					{
						int argb = pixels[y * Width + x];
						line[1 + x * 4] = (byte)(argb >> 16);
						line[2 + x * 4] = (byte)(argb >> 8);
						line[3 + x * 4] = (byte)argb;
						line[4 + x * 4] = (byte)(argb >> 24);
					}
					zlib.Write(line, 0, line.Length);
				}
			}
			stream.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			var header = new byte[13];
			WriteInt(header, 0, Width);
			WriteInt(header, 4, Height);
			header[8] = 8;
			header[9] = 6;
			WriteChunk(stream, "IHDR", header);
			WriteChunk(stream, "IDAT", raw.ToArray());
			WriteChunk(stream, "IEND", new byte[0]);
			return true;
		}

		private static void WriteInt(byte[] buffer, int offset, int value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		private static void WriteChunk(Stream stream, string type, byte[] data)
		{
			var chunk = new byte[8 + data.Length];
			WriteInt(chunk, 0, data.Length);
			for (int i = 0; i < 4; i++)
			{
				chunk[4 + i] = (byte)type[i];
			}
			Array.Copy(data, 0, chunk, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < chunk.Length; i++)
			{
				crc ^= chunk[i];
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			stream.Write(chunk, 0, chunk.Length);
			var tail = new byte[4];
			WriteInt(tail, 0, (int)~crc);
			stream.Write(tail, 0, 4);
		}

		public sealed class Config : Java.Lang.Enum
		{
			private Config(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static Config Argb8888 { get; } = new Config("ARGB_8888", 5);
		}

		public sealed class CompressFormat : Java.Lang.Enum
		{
			private CompressFormat(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static CompressFormat Png { get; } = new CompressFormat("PNG", 1);
		}
	}
}
