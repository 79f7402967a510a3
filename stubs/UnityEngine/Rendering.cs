// Stand-in for the Unity engine's rendering data (Renderer, SpriteRenderer, MeshRenderer, Sprite,
// Texture2D, Camera, Screen): there is no renderer, only the data the project reads and writes.
// PNG encoding goes through the BigGustave package.
using System.IO;
using BigGustave;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		/// <summary>World box of what it draws: a sprite's size times the object's scale, centred on it.</summary>
		public Bounds bounds
		{
			get
			{
				Sprite sprite = (this as SpriteRenderer)?.sprite;
				Vector3 s = transform.lossyScale;
				Vector3 size = sprite == null ? Vector3.zero : new Vector3(sprite.rect.width / sprite.pixelsPerUnit * Mathf.Abs(s.x), sprite.rect.height / sprite.pixelsPerUnit * Mathf.Abs(s.y), 0);
				return new Bounds(transform.position, size);
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
		{
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture.name };
		}
	}

	public enum TextureFormat { ARGB32 = 5, RGBA32 = 4 }

	/// <summary>Pixels row by row from the bottom, as Unity's GetPixels gives them.</summary>
	public class Texture2D : Object
	{
		Color[] pixels;
		public int width { get; }
		public int height { get; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		public void Apply() { }

		/// <summary>There is no screen here: what it reads is a blank, black screen.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height && y + destY < height; y++)
				for (int x = 0; x < (int)source.width && x + destX < width; x++)
					SetPixel(x + destX, y + destY, Color.black);
		}

		public byte[] EncodeToPNG()
		{
			PngBuilder png = PngBuilder.Create(width, height, true);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = GetPixel(x, height - 1 - y);
					png.SetPixel(new Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, y);
				}
			return png.Save();
		}

		internal static Texture2D DecodePNG(byte[] data)
		{
			Png png = Png.Open(data);
			var tex = new Texture2D(png.Width, png.Height);
			for (int y = 0; y < png.Height; y++)
				for (int x = 0; x < png.Width; x++)
				{
					Pixel p = png.GetPixel(x, y);
					tex.SetPixel(x, png.Height - 1 - y, new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f));
				}
			return tex;
		}

		static byte Byte(float f) { return (byte)(Mathf.Clamp01(f) * 255 + 0.5f); }
	}

	/// <summary>An orthographic camera over the whole screen.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = g.GetComponent<Camera>();
					if (c && c.enabled) return c;
				}
				return null;
			}
		}

		float unitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) / unitsPerPixel, Screen.height / 2f + (p.y - c.y) / unitsPerPixel, p.z - c.z);
		}
	}

	public static class Screen
	{
		/// <summary>Set by the host.</summary>
		public static int width = 1280, height = 720;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
