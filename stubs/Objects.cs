// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform) and its coroutines. Host runs the frames that drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool Dead { get { return destroyed; } }

		internal Object Clone () {
			return (Object)MemberwiseClone ();
		}

		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.Dead, bNull = (object)b == null || b.Dead;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		public override string ToString () {
			return name;
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			return Instantiate (original, position, rotation, null);
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation, Transform parent) {
			GameObject copy = Host.Copy (original, parent);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Activate (copy);
			return copy;
		}

		public static GameObject Instantiate (GameObject original, Transform parent) {
			GameObject copy = Host.Copy (original, parent);
			Host.Activate (copy);
			return copy;
		}

		/// <summary>
		/// Only a GameObject is destroyed in this stub; a component passed here is ignored, unlike
		/// Unity, which removes that component.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject go = obj as GameObject;
			if (go != null)
				Host.Destroy (go);
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			go.keep = true;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool keep;

		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Host.Register (this);
		}

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool CompareTag (string other) {
			return tag == other;
		}

		public void SetActive (bool value) {
			if (activeSelf != value)
				Host.ChangeHierarchy (this, () => activeSelf = value);
		}

		public T AddComponent<T> () where T : Component {
			T component = (T)Activator.CreateInstance (typeof(T), true);
			component.gameObject = this;
			components.Add (component);
			if (!Host.building && activeInHierarchy)
				Host.Activate (component);
			return component;
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		internal override bool Dead { get { return destroyed || gameObject == null || gameObject.destroyed; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public bool CompareTag (string other) {
			return gameObject.CompareTag (other);
		}

		/// <summary>Called on a copy made by Instantiate, after its fields were copied.</summary>
		internal virtual void OnCopied () {
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		internal bool awoken, live, started;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (value && awoken && gameObject.activeInHierarchy)
					Host.Activate (this);
				else if (!value && live) {
					live = false;
					Host.Send (this, "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine (IEnumerator routine) {
			if (!gameObject.activeInHierarchy)
				return null;
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add (c);
			c.Step ();
			return c;
		}

		public void StopAllCoroutines () {
			foreach (Coroutine c in Host.coroutines.Where (c => c.owner == (object)this))
				c.done = true;
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Adds only the parent's position and ignores its rotation and scale, unlike Unity's world
		/// position.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// The world rotation is the local one here, with parents' rotations ignored, unlike Unity.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children [index];
		}

		/// <summary>Keeps the world position, as the engine does by default.</summary>
		public void SetParent (Transform newParent) {
			Vector3 world = position;
			Host.ChangeHierarchy (gameObject, () => {
				parentTransform?.children.Remove (this);
				parentTransform = newParent;
				newParent?.children.Add (this);
			});
			position = world;
		}

		internal bool IsBelow (Transform other) {
			for (Transform t = parentTransform; t != null; t = t.parentTransform)
				if (t == (object)other)
					return true;
			return false;
		}
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object waitingOn;
		int waitFrame;
		bool waitAtEnd;
		double due;

		internal void Step () {
			try {
				if (!routine.MoveNext ()) {
					done = true;
					return;
				}
			} catch (Exception e) {
				Host.Error (e);
				done = true;
				return;
			}
			waitingOn = routine.Current;
			waitFrame = Host.frame;
			waitAtEnd = Host.atEndOfFrame;
			WaitForSeconds seconds = waitingOn as WaitForSeconds;
			if (seconds != null)
				due = Time.time + seconds.seconds - 1e-4;
		}

		/// <summary>Whether the wait is over in the update pass (endOfFrame false) or the end-of-frame pass.</summary>
		internal bool Ready (bool endOfFrame) {
			if (waitingOn is WaitForEndOfFrame)
				return endOfFrame && (waitFrame < Host.frame || !waitAtEnd);
			if (endOfFrame || waitFrame >= Host.frame)
				return false;
			if (waitingOn is WaitForSeconds)
				return Time.time >= due;
			if (waitingOn is Coroutine)
				return ((Coroutine)waitingOn).done;
			return true;
		}
	}
}
