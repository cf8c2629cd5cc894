// Stand-in for Unity's textures (Texture, Texture2D, RenderTexture) and their formats: they keep their size and format; their pixels are blank.
namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Depth = 1,
		ARGBHalf = 2,
		Default = 7,
	}

	public class Texture : Object
	{
		protected int m_Width;
		protected int m_Height;

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	public class Texture2D : Texture
	{
		private TextureFormat m_Format = TextureFormat.RGBA32;

		private Texture2D() { }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			m_Width = width;
			m_Height = height;
			m_Format = textureFormat;
		}

		public TextureFormat format { get { return m_Format; } }

		// Nothing is drawn, so there is nothing to read: the pixels stay blank.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }

		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

		// Takes the size of a PNG or JPEG image; the pixels stay blank.
		internal bool Load(byte[] data)
		{
			int w, h;
			if (!BlankImage.ReadSize(data, out w, out h)) return false;
			m_Width = w;
			m_Height = h;
			return true;
		}
	}

	public static class ImageConversion
	{
		public static byte[] EncodeToPNG(this Texture2D tex)
		{
			bool alpha = tex.format != TextureFormat.RGB24;
			return BlankImage.Png(tex.width, tex.height, alpha);
		}

		/// <summary>
		/// The quality argument is ignored in this stub, unlike Unity, which encodes at that
		/// quality; every quality gives the same bytes here.
		/// </summary>
		public static byte[] EncodeToJPG(this Texture2D tex, int quality = 75)
		{
			return BlankImage.Jpeg(tex.width, tex.height);
		}

	}

	public class RenderTexture : Texture
	{
		private int m_Depth;
		private RenderTextureFormat m_Format = RenderTextureFormat.ARGB32;
		private bool created;

		private RenderTexture() { }

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			m_Width = width;
			m_Height = height;
			m_Depth = depth;
			m_Format = format == RenderTextureFormat.Default ? RenderTextureFormat.ARGB32 : format;
		}

		public int depth { get { return m_Depth; } }
		public RenderTextureFormat format { get { return m_Format; } }

		/// <summary>
		/// Always returns true in this stub and only sets a flag, unlike Unity, which makes the
		/// texture on the graphics device and can fail.
		/// </summary>
		public bool Create()
		{
			created = true;
			return true;
		}

		public void Release() { created = false; }
	}
}
