// Stand-in for the Unity engine: renderers and materials (blank art), colliders and Physics2D,
// the orthographic camera, audio that prints what it plays, and GL that keeps the frame's vertices.
using System.Collections.Generic;

namespace UnityEngine {

	public class Shader : Object {}

	public class Texture : Object {}

	public class Texture2D : Texture {
		internal byte[] png;

		/// <summary>
		/// Unity encodes the texture's pixels here; this stub hands back whatever bytes were stored
		/// in png, or null.
		/// </summary>
		public byte[] EncodeToPNG() {
			return png;
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader = new Shader();

		public Material() {}

		public Material(string contents) {}

		public bool SetPass(int pass) {
			return true;
		}
	}

	public class Renderer : Component {
		Material _material;
		public string sortingLayerName = string.Empty;
		public int sortingOrder;

		// like Unity's renderer.material, each renderer has its own
		public Material material {
			get { return _material ?? (_material = new Material()); }
			set { _material = value; }
		}

		public Material[] materials { get { return new Material[] { material }; } }
	}

	public class Collider : Component {
		[SerializeField] bool _enabled = true;

		public bool enabled {
			get { return _enabled; }
			set { _enabled = value; }
		}
	}

	public class Collider2D : Behaviour {}

	// a box around the object's position, in the object's scale
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal bool Contains(Vector2 point) {
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position;
			float hw = System.Math.Abs(size.x * s.x) / 2, hh = System.Math.Abs(size.y * s.y) / 2;
			float cx = c.x + offset.x * s.x, cy = c.y + offset.y * s.y;
			return point.x >= cx - hw && point.x <= cx + hw && point.y >= cy - hh && point.y <= cy + hh;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		// with no direction: the enabled box of an active object that holds the point, the front one first
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			RaycastHit2D hit = new RaycastHit2D();
			foreach(BoxCollider2D box in Engine.FindObjects<BoxCollider2D>()) {
				if(box.Contains(origin) && (hit.collider == null || box.transform.position.z <= hit.collider.transform.position.z)) {
					hit.collider = box;
				}
			}
			return hit;
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public float aspect = 800f / 480f;
		public float nearClipPlane = 0.3f;

		/// <summary>
		/// Unity returns the first enabled camera tagged MainCamera; this stub returns the first
		/// live camera and checks no tag.
		/// </summary>
		public static Camera main {
			get {
				List<Camera> cameras = Engine.FindObjects<Camera>();
				return cameras.Count > 0 ? cameras[0] : null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		// screen points from the bottom left corner, like Input.mousePosition
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public bool mute;

		public void PlayOneShot(AudioClip clip, float volume) {
			if(!mute) {
				Debug.Log("sound " + (clip != null ? clip.name : "none"));
			}
		}

		public void Play() {}

		public void Stop() {}
	}

	public static class GL {
		public const int LINES = 1;
		public const int QUADS = 7;
		internal static readonly List<Vector3> vertices = new List<Vector3>();

		public static void Begin(int mode) {}
		public static void End() {}
		public static void Color(Color c) {}
		public static void PushMatrix() {}
		public static void PopMatrix() {}

		public static void Vertex(Vector3 v) {
			vertices.Add(v);
		}
	}
}
