// Stand-in for the Unity engine (not rebuilt here): the object tree the game's scripts run on.
// Objects, components, behaviours and transforms with world positions taken from their parents.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object && this == (Object)other; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// A deep copy of a GameObject, as a root at the original's world position and rotation.
		public static T Instantiate<T>(T original) where T : Object {
			// Only a GameObject can be copied in this stub; a component passed here fails the
			// cast, unlike Unity, which copies the component's whole object and returns the
			// matching component.
			GameObject source = (GameObject)(Object)original;
			GameObject copy = source.Copy(null);
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			return (T)(Object)copy;
		}

		/// <summary>
		/// A component passed here fails the cast, unlike Unity, which removes just that component.
		/// </summary>
		public static void DestroyImmediate(Object obj) { ((GameObject)obj).Destroy(); }
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		List<Component> components = new List<Component>();
		bool active = true;

		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { active = value; }

		/// <summary>
		/// Awake does not run here when the component is added; the engine calls it at the next
		/// frame, unlike Unity, which calls Awake at once on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T) found.Add((T)(object)c);
			return found.ToArray();
		}

		// The first active object with this name, as the engine's GameObject.Find.
		public static GameObject Find(string name) {
			// A name is matched whole, so a path with "/" finds nothing here, unlike Unity, which
			// walks the hierarchy.
			foreach (GameObject g in all)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.active = active;
			copy.components.Clear();
			foreach (Component c in components) {
				Component k = c.Clone(copy);
				copy.components.Add(k);
				if (k is Transform) copy.transform = (Transform)k;
			}
			if (parent != null) copy.transform.Attach(parent);
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal void Destroy() {
			if (destroyed) return;
			transform.Attach(null);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Destroy();
			destroyed = true;
			all.Remove(this);
			foreach (Component c in components) c.destroyed = true;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

		internal virtual Component Clone(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component {
		// 0: not yet awake, 1: awake, 2: started.
		internal int stage;

		public static void print(object message) { Console.WriteLine(message); }

		internal override Component Clone(GameObject owner) {
			MonoBehaviour copy = (MonoBehaviour)base.Clone(owner);
			// The copy's Awake and Start wait for the next frame, unlike Unity, which awakens an
			// active copy during Instantiate.
			copy.stage = 0;
			return copy;
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = new Quaternion(0, 0, 0, 1);
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		internal Vector3 lossyScale { get { return parentTransform == null ? localScale : Scale(parentTransform.lossyScale, localScale, false); } }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public void SetParent(Transform newParent) {
			Vector3 worldPosition = position, worldScale = lossyScale;
			Quaternion worldRotation = rotation;
			Attach(newParent);
			position = worldPosition;
			rotation = worldRotation;
			localScale = newParent == null ? worldScale : Scale(worldScale, newParent.lossyScale, true);
		}

		internal void Attach(Transform newParent) {
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// Direct children by name; "" gives this transform, as in the engine.
		public Transform FindChild(string childName) {
			if (childName == "") return this;
			foreach (Transform child in children)
				if (child.name == childName) return child;
			return null;
		}

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

		Vector3 TransformPoint(Vector3 point) {
			Vector3 p = localPosition + localRotation * Scale(localScale, point, false);
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		Vector3 InverseTransformPoint(Vector3 point) {
			if (parentTransform != null) point = parentTransform.InverseTransformPoint(point);
			return Scale(Quaternion.Inverse(localRotation) * (point - localPosition), localScale, true);
		}

		static Vector3 Scale(Vector3 a, Vector3 b, bool divide) {
			return divide ? new Vector3(a.x / b.x, a.y / b.y, a.z / b.z) : new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		internal override Component Clone(GameObject owner) {
			Transform copy = (Transform)base.Clone(owner);
			copy.children = new List<Transform>();
			copy.parentTransform = null;
			return copy;
		}
	}
}
