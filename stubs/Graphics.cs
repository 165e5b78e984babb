// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.Core.Graphics), written from the game's calls, not Sony's code.
// No rendering: a texture only knows its file and its size, read from the PNG header.
using System;
using System.IO;

namespace Sce.PlayStation.Core.Graphics
{
	public enum TextureFilterMode
	{
		Nearest,
		Linear
	}

	public class Texture2D : IDisposable
	{
		internal string FileName { get; private set; }

		public int Width { get; private set; }
		public int Height { get; private set; }

		public Texture2D(string fileName, bool mipmap)
		{
			// A missing file throws FileNotFoundException naming it, as on the device.
			byte[] header = new byte[24];
			using (FileStream s = File.OpenRead(fileName))
			{
				if (s.Read(header, 0, 24) < 24 || header[1] != 'P' || header[2] != 'N' || header[3] != 'G')
					throw new InvalidDataException("Not a PNG file: " + fileName);
			}
			FileName = fileName;
			Width = ReadInt(header, 16);
			Height = ReadInt(header, 20);
		}

		internal Texture2D(int width, int height)
		{
			FileName = "";
			Width = width;
			Height = height;
		}

		private static int ReadInt(byte[] b, int at)
		{
			return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
		}

		public void SetFilter(TextureFilterMode mode)
		{
		}

		public void Dispose()
		{
		}
	}

	public class FrameBuffer
	{
		public int Width { get; private set; }
		public int Height { get; private set; }

		internal FrameBuffer(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public class GraphicsContext
	{
		public FrameBuffer Screen { get; private set; }

		public GraphicsContext()
		{
			Screen = new FrameBuffer(960, 544);
		}

		public void SetClearColor(Vector4 color)
		{
		}
	}
}
