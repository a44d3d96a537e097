// Stand-in for the game engine's Texture, Texture2D and TextureFormat (UnityEngine), written from
// this project's callers. The pixels are kept (row 0 at the bottom, as in the engine), never drawn.
namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Texture : Object
	{
		public virtual int width
		{
			get { return 0; }
		}

		public virtual int height
		{
			get { return 0; }
		}
	}

	public class Texture2D : Texture
	{
		readonly int _width;
		readonly int _height;
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			_width = width;
			_height = height;
			pixels = new Color[width * height];
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
		{
		}

		public override int width
		{
			get { return _width; }
		}

		public override int height
		{
			get { return _height; }
		}

		public Color GetPixel(int x, int y)
		{
			return pixels[y * _width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			pixels[y * _width + x] = color;
		}

		/// <summary>The block from (x, y) upwards, row by row from its bottom.</summary>
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					block[j * blockWidth + i] = pixels[(y + j) * _width + x + i];
			return block;
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					pixels[(y + j) * _width + x + i] = colors[j * blockWidth + i];
		}

		/// <summary>Would upload the pixels to the graphics card; here they are already in use.</summary>
		public void Apply()
		{
		}

		protected internal override Object Copy()
		{
			Texture2D t = (Texture2D)base.Copy();
			t.pixels = (Color[])pixels.Clone();
			return t;
		}
	}

	public class Font : Object
	{
	}
}
