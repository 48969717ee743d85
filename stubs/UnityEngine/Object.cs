// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): only what the game's scripts call. Engine.cs runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool IsNull (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed;
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b)
		{
			return IsNull (a) ? IsNull (b) : !IsNull (b) && ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public override bool Equals (object o)
		{
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			// Casts to GameObject, so passing a component throws InvalidCastException here; Unity
			// copies that component's whole object and returns the copy's component.
			return (T)(Object)Engine.Clone ((GameObject)(Object)original);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Engine.Clone ((GameObject)(Object)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}

		/// <summary>Takes effect at the end of the frame, or t seconds of game time later.</summary>
		public static void Destroy (Object o, float t = 0)
		{
			if (o)
				Engine.ScheduleDestroy (o, t);
		}

		/// <summary>
		/// An empty body: Unity keeps the object through scene loads, while this stub does nothing.
		/// </summary>
		public static void DontDestroyOnLoad (Object o)
		{
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public string tag = "Untagged";

		public GameObject (string name = "GameObject", params Type[] componentTypes)
		{
			this.name = name;
			transform = (Transform)Attach (componentTypes.Contains (typeof(RectTransform)) ? new RectTransform () : new Transform ());
			Engine.objects.Add (this);
			foreach (Type type in componentTypes.Where (t => !typeof(Transform).IsAssignableFrom (t)))
				AddComponent (type);
		}

		public Transform transform { get; private set; }

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			Engine.Refresh (this);
		}

		public bool CompareTag (string value)
		{
			return tag == value;
		}

		internal Component Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Component c = Attach ((Component)Activator.CreateInstance (type));
			Engine.Refresh (this);
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		/// <summary>This object's components and those of its active children, depth first.</summary>
		public T[] GetComponentsInChildren<T> ()
		{
			return components.OfType<T> ().Concat (transform.children.Where (c => c.gameObject.activeSelf)
				.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		/// <summary>Calls the method of that name, of any access, on every script of this object.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour> ())
				Engine.Call (script, methodName, value);
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find (string name)
		{
			// A name holding '/' is compared whole here, while Unity reads it as a path down the
			// hierarchy.
			return Engine.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.objects.Where (o => o.activeInHierarchy && o.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public bool CompareTag (string value)
		{
			return gameObject.CompareTag (value);
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponents<T> ()
		{
			return gameObject.GetComponents<T> ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return gameObject.GetComponentsInChildren<T> ();
		}

		public void SendMessage (string methodName, object value = null)
		{
			gameObject.SendMessage (methodName, value);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		public bool enabled {
			get { return enabledField; }
			set {
				enabledField = value;
				Engine.Refresh (gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Engine.StartCoroutine (this, routine);
		}

		public void StopCoroutine (IEnumerator routine)
		{
			Engine.StopCoroutines (this, routine);
		}

		public void StopAllCoroutines ()
		{
			Engine.StopCoroutines (this, null);
		}

		public void Invoke (string methodName, float time)
		{
			Engine.Invoke (this, methodName, time);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
		}

		public Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale); }
		}

		/// <summary>World position = parent position + parent scale * local position (rotation is not applied).</summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + Vector3.Scale (parent.lossyScale, localPosition); }
			set {
				if (parent == null) {
					localPosition = value;
				} else {
					Vector3 scale = parent.lossyScale, offset = value - parent.position;
					localPosition = new Vector3 (offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
				}
			}
		}

		/// <summary>
		/// Reads and writes only the local rotation, with no parent's rotation combined in as in
		/// Unity's world rotation.
		/// </summary>
		public Quaternion rotation {
			get { return localRotation; }
			set { localRotation = value; }
		}

		public int childCount {
			get { return children.Count; }
		}

		/// <summary>
		/// Looks only at direct children by whole name; Unity's Transform.Find also follows a path
		/// such as "a/b".
		/// </summary>
		public Transform Find (string childName)
		{
			return children.FirstOrDefault (c => c.name == childName);
		}

		/// <summary>Keeps the world position.</summary>
		public void SetParent (Transform newParent)
		{
			Vector3 world = position;
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add (this);
			position = world;
			Engine.Refresh (gameObject);
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// A plain field here, not tied to localPosition as Unity's anchoredPosition is.
		/// </summary>
		public Vector2 anchoredPosition;
	}
}
