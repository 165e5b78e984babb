// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.HighLevel.GameEngine2D.Base), written from the game's calls, not Sony's code.
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public struct Vector2i
	{
		public int X;
		public int Y;

		public Vector2i(int x, int y)
		{
			X = x;
			Y = y;
		}

		public bool Equals(Vector2i v)
		{
			return X == v.X && Y == v.Y;
		}
	}

	public struct Bounds2
	{
		public Vector2 Min;
		public Vector2 Max;

		public Bounds2(Vector2 min, Vector2 max)
		{
			Min = min;
			Max = max;
		}

		public bool IsInside(Vector2 p)
		{
			return p.X >= Min.X && p.X <= Max.X && p.Y >= Min.Y && p.Y <= Max.Y;
		}
	}

	public class TextureInfo : IDisposable
	{
		public Vector2i NumTiles;

		internal Texture2D Texture { get; private set; }

		public TextureInfo(string filename) : this(new Texture2D(filename, false), new Vector2i(1, 1))
		{
		}

		public TextureInfo(Texture2D texture, Vector2i numTiles)
		{
			Texture = texture;
			NumTiles = numTiles;
		}

		public Vector2 TextureSizef
		{
			get { return new Vector2(Texture.Width, Texture.Height); }
		}

		public Vector2 TileSizeInPixelsf
		{
			get { return new Vector2((float)Texture.Width / NumTiles.X, (float)Texture.Height / NumTiles.Y); }
		}

		/// <summary>
		/// Leaves the texture alive in this stub, whereas the SDK's TextureInfo disposes its
		/// texture.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class FontMap
	{
		public Texture2D Texture;
		public float CharPixelHeight;

		public FontMap(Font font, int fontmapWidth = 512)
		{
			Texture = new Texture2D(fontmapWidth, fontmapWidth);
			CharPixelHeight = font.Size;
		}
	}

	public static class Math
	{
		public static float Pi
		{
			get { return (float)System.Math.PI; }
		}

		public static float Linear(float x)
		{
			return x;
		}
	}

	public interface ICamera
	{
		void SetViewFromViewport();
	}

	internal class Camera2D : ICamera
	{
		/// <summary>
		/// Sets no view in this stub; the SDK's camera fits its view to the current viewport.
		/// </summary>
		public void SetViewFromViewport()
		{
		}
	}

	public class GraphicsContextAlpha
	{
		public GraphicsContext Context { get; private set; }

		internal GraphicsContextAlpha(GraphicsContext context)
		{
			Context = context;
		}
	}
}
