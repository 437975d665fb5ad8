// Stand-in for the Unity engine's rendering and asset types: Camera (orthographic screen/world conversion), Renderer,
// SpriteRenderer, Material, Sprite, Texture2D (real pixels, PNG through BigGustave), Font, CanvasGroup, ParticleSystem.
// Nothing is drawn: each keeps the state the scripts read.
using System;
using BigGustave;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		[SerializeField] float m_OrthographicSize = 5f;
		[SerializeField] bool m_Orthographic = true;

		// the scenes' cameras are all orthographic: only that projection is modelled
		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		// half the view's height in world units
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// the enabled camera of the active object "Main Camera" (the one Unity tags MainCamera), or null
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.Find("Main Camera");
				Camera c = go != null ? go.GetComponent<Camera>() : null;
				return c != null && c.enabled ? c : null;
			}
		}

		// orthographic, unrotated, full-screen viewport: screen pixels from the bottom left, z = distance along the view
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
				c.y + (position.y / Screen.height * 2f - 1f) * orthographicSize, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / (orthographicSize * aspect) + 1f) / 2f * Screen.width,
				((position.y - c.y) / orthographicSize + 1f) / 2f * Screen.height, position.z - c.z);
		}
	}

	public class Material : Object
	{
		// nothing reads a colour back: none is kept
		public void SetColor(string name, Color color) { }
	}

	public class Renderer : Component
	{
		[SerializeField] int m_SortingOrder;
		Material m_Material;

		// as in Unity: the renderer's own material, made on first use (blank: the renderers here are given none)
		public Material material
		{
			get
			{
				if (m_Material == null)
					m_Material = new Material();
				return m_Material;
			}
		}
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		// one sorting layer here: "Default", whose id is 0
		public string sortingLayerName { get { return "Default"; } }
		public int sortingLayerID { get { return 0; } }
	}

	public sealed class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = Color.white;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public sealed class Sprite : Object
	{
		// a blank placeholder (Resources.Load) has an empty rect
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { rect = rect };
		}
	}

	public enum TextureFormat { RGB24 = 3 }

	// the one format, RGB24, has no alpha: every pixel is opaque
	public sealed class Texture2D : Object
	{
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
			pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++)
				pixels[i].a = 1f;
		}

		public int width { get; private set; }
		public int height { get; private set; }
		public TextureFormat format { get; private set; }

		// coordinates wrap (Unity's default wrap mode, Repeat); rows count from the bottom
		int Index(int x, int y) { return ((y % height + height) % height) * width + (x % width + width) % width; }

		public void SetPixel(int x, int y, Color color)
		{
			color.a = 1f;
			pixels[Index(x, y)] = color;
		}

		public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }

		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * width - 0.5f, fy = v * height - 0.5f;
			int x = (int)Math.Floor(fx), y = (int)Math.Floor(fy);
			float tx = fx - x, ty = fy - y;
			return Color.LerpUnclamped(Color.LerpUnclamped(GetPixel(x, y), GetPixel(x + 1, y), tx),
				Color.LerpUnclamped(GetPixel(x, y + 1), GetPixel(x + 1, y + 1), tx), ty);
		}

		public Color32[] GetPixels32()
		{
			var result = new Color32[pixels.Length];
			for (int i = 0; i < pixels.Length; i++)
				result[i] = pixels[i];
			return result;
		}

		// nothing is rendered here: the screen reads as opaque black
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
					if (sx >= 0 && sy >= 0 && sx < Screen.width && sy < Screen.height && dx < width && dy < height)
						pixels[dy * width + dx] = Color.black;
				}
		}

		// pixels live on the CPU side only: nothing to upload
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			PngBuilder png = PngBuilder.Create(width, height, false);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[y * width + x];
					png.SetPixel(new Pixel(c.r, c.g, c.b, 255, false), x, height - 1 - y);
				}
			return png.Save();
		}
	}

	public sealed class Font : Object
	{
		// glyphs are never rasterised here
		public void RequestCharactersInTexture(string characters, int size) { }
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;

		// as in Unity, kept within 0..1
		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
	}

	public sealed class ParticleSystem : Component
	{
		[SerializeField] Color m_StartColor = Color.white;

		public Color startColor { get { return m_StartColor; } set { m_StartColor = value; } }
	}
}
