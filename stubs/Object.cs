// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and behaviours, with only what the game and its start call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		int id = ++lastId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID () { return id; }

		// Takes effect at the end of the frame, as in Unity.
		public static void Destroy (Object obj) { Engine.toDestroy.Add (obj); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only game objects can be copied here, while Unity clones any object. The rotation is
			// ignored.
			GameObject clone = ((GameObject)original).Clone (null);
			clone.name = original.name + "(Clone)";
			clone.transform.localPosition = position;
			return clone;
		}

		internal Object Copy ()
		{
			Object copy = (Object)MemberwiseClone ();
			copy.id = ++lastId;
			return copy;
		}

		// A destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public override bool Equals (object other) { return ReferenceEquals (this, other); }

		public override int GetHashCode () { return id; }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool asset;
		bool active = true;
		public string tag;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Changing state calls neither OnEnable nor OnDisable, unlike Unity.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			if (!asset && activeInHierarchy) {
				Engine.Wake (component);
			}
			return component;
		}

		public void SendMessage (string methodName)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				// A method that no behaviour has is skipped silently, while Unity's default
				// SendMessage logs an error when nothing receives it.
				Engine.Call (behaviour, methodName);
			}
		}

		internal GameObject Clone (Transform parent)
		{
			GameObject clone = (GameObject)Copy ();
			clone.asset = false;
			clone.components = new List<Component> ();
			foreach (Component component in components) {
				component.CopyTo (clone);
			}
			clone.transform.parent = parent;
			Engine.objects.Add (clone);
			foreach (Transform child in transform.children) {
				child.gameObject.Clone (clone.transform);
			}
			if (parent is null && clone.activeInHierarchy) {
				Engine.WakeAll (clone);
			}
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		internal virtual Component CopyTo (GameObject owner)
		{
			Component copy = (Component)Copy ();
			copy.gameObject = owner;
			owner.components.Add (copy);
			return copy;
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform is not null) {
					parentTransform.children.Remove (this);
				}
				// The local position is kept, so the world position moves with the new parent;
				// Unity's setter keeps the world position instead.
				parentTransform = value;
				if (value is not null) {
					value.children.Add (this);
				}
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) { return children [index]; }

		public Transform FindChild (string name) { return children.Find (child => child.name == name); }

		internal override Component CopyTo (GameObject owner)
		{
			Transform copy = (Transform)base.CopyTo (owner);
			copy.children = new List<Transform> ();
			copy.parentTransform = null;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine (this, routine); }

		internal override Component CopyTo (GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CopyTo (owner);
			copy.awoken = copy.started = false;
			return copy;
		}
	}
}
