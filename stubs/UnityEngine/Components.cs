// Stand-in for the Unity engine (not rebuilt here): camera, sprites, colliders, sound, animator and
// text components, plus prefs, input and time. Nothing is drawn or heard; sizes and states are real.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	// An orthographic camera of size 5 (half the view's height in world units).
	public class Camera : Component {
		const float size = 5;

		public static Camera main {
			get {
				foreach (GameObject g in GameObject.all) {
					Camera camera = g.GetComponent<Camera>();
					if (camera != null && g.activeInHierarchy) return camera;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x * 2 / Screen.width - 1) * size * Screen.width / Screen.height, c.y + (p.y * 2 / Screen.height - 1) * size, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (size * Screen.width / Screen.height) + 1) * Screen.width / 2, ((p.y - c.y) / size + 1) * Screen.height / 2, p.z - c.z);
		}
	}

	// A blank placeholder image with a name and a size in world units.
	public class Sprite : Object {
		internal Vector2 size;

		public Sprite(string name, float width, float height) {
			this.name = name;
			size = new Vector2(width, height);
		}
	}

	public class Material {
		public Color color = new Color(1, 1, 1);
	}

	public abstract class Renderer : Component {
		public Material material = new Material();
		public abstract Bounds bounds { get; }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
		public int sortingOrder;

		// Flat: the sprite's size times the lossy scale, around the position.
		public override Bounds bounds { get { return FlatBounds(transform, sprite == null ? new Vector2() : sprite.size); } }

		internal static Bounds FlatBounds(Transform t, Vector2 size) {
			Vector3 s = t.lossyScale;
			return new Bounds(t.position, new Vector3(size.x * s.x, size.y * s.y, 0));
		}
	}

	public abstract class Collider2D : Component {
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		public override Bounds bounds { get { return SpriteRenderer.FlatBounds(transform, size); } }
	}

	public static class Physics2D {
		// The active collider under (x, y) nearest the camera; of equals, the one made last.
		public static Collider2D OverlapPoint(Vector2 point) {
			Collider2D front = null;
			foreach (GameObject g in GameObject.all) {
				Collider2D c = g.GetComponent<Collider2D>();
				if (c == null || !g.activeInHierarchy) continue;
				Bounds b = c.bounds;
				if (b.Contains(new Vector3(point.x, point.y, b.center.z)) && (front == null || b.center.z <= front.bounds.center.z))
					front = c;
			}
			return front;
		}
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Component {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }

		internal override Component Clone(GameObject owner) {
			Animator copy = (Animator)base.Clone(owner);
			copy.bools = new Dictionary<string, bool>(bools);
			return copy;
		}
	}

	public class TextMesh : Component {
		public string text = "";
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { int value; return ints.TryGetValue(key, out value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Application {
		public static string lastOpenedURL { get; private set; }

		public static void OpenURL(string url) {
			lastOpenedURL = url;
			Console.WriteLine("open " + url);
		}
	}

	// The pointer as mouse button 0; the host sets where it is and whether it is held.
	public static class Input {
		static bool held, wasHeld, nextHeld;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }

		public static void SetPointer(Vector3 screenPosition, bool isHeld) {
			mousePosition = new Vector3(screenPosition.x, screenPosition.y, 0);
			nextHeld = isHeld;
		}

		internal static void Advance() {
			wasHeld = held;
			held = nextHeld;
		}
	}
}

namespace UnityEngine.UI {
	// The scripts import this namespace and use nothing in it.
	class Placeholder { }
}
