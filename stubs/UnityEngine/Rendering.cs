// Stand-in for Unity's cameras, renderers and media. Nothing is drawn or heard: sprites, meshes,
// texts, particles and audio sources hold their data and state. The camera is orthographic and
// converts between screen pixels and the world.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;
		public Color backgroundColor;

		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>The first active camera tagged MainCamera, else the first active camera.</summary>
		public static Camera main
		{
			get
			{
				Camera[] cameras = Engine.All<Camera>().Where(c => c.enabled).ToArray();
				// Unity returns null when no enabled camera is tagged MainCamera. This stub falls
				// back to any enabled camera.
				return cameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? cameras.FirstOrDefault();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float x = (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect;
			float y = (p.y / Screen.height - 0.5f) * 2 * orthographicSize;
			return transform.position + transform.rotation * new Vector3(x, y, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				(local.y / (2 * orthographicSize) + 0.5f) * Screen.height, local.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public Bounds bounds => new Bounds(transform.position, sprite == null ? Vector3.zero : Vector3.Scale(sprite.Size, transform.lossyScale));
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Mesh : Object { }

	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public float pixelsPerUnit = 100;

		internal Vector3 Size => new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f);

		/// <summary>
		/// The pivot is ignored, so sprite bounds are always centred on the transform. In Unity the
		/// pivot sets where the sprite sits.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }

		public string text { get; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;

		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Canvas : Behaviour { }
}
