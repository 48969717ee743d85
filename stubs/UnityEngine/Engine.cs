// Stand-in for the Unity engine's player loop (not Unity API): the host calls RunFrame or Run to
// advance simulated game time, and Press/MovePointer/Release/PressKey to give the player's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances game time by exactly 1/60 s times timeScale, unlike Unity, where
		/// deltaTime follows the real frame time.
		/// </summary>
		const float FrameTime = 1f / 60;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<MonoBehaviour> liveScripts = new List<MonoBehaviour> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<(MonoBehaviour script, string method, double time)> invokes = new List<(MonoBehaviour, string, double)> ();
		static readonly List<(Object target, double time)> destroys = new List<(Object, double)> ();
		static readonly HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();
		static GameObject held;
		static bool releasing;
		static KeyCode? keyPressed;
		static bool endOfFramePhase, building;

		/// <summary>Destroys every object and clears time, input and pending work, for a fresh scene.</summary>
		public static void Reset ()
		{
			foreach (GameObject o in objects.Where (o => o.transform.parent == null).ToList ())
				DestroyNow (o);
			objects.Clear ();
			liveScripts.Clear ();
			coroutines.Clear ();
			invokes.Clear ();
			destroys.Clear ();
			touching.Clear ();
			held = null;
			releasing = false;
			keyPressed = null;
			Time.time = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run (float seconds)
		{
			int frames = Mathf.RoundToInt (seconds / FrameTime);
			for (int i = 0; i < frames; i++)
				RunFrame ();
		}

		/// <summary>One frame of 1/60 s: Starts, triggers, mouse, Update, coroutines and Invokes, end of frame, destroys.</summary>
		public static void RunFrame ()
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.mouseUp = releasing;
			Input.keyDown = keyPressed;
			releasing = false;
			keyPressed = null;

			foreach (MonoBehaviour script in liveScripts.ToList ().Where (s => !s.started))
				if (script.live) {
					script.started = true;
					Call (script, "Start", null);
				}
			TriggerStep ();
			if (held) {
				held.SendMessage (Input.mouseUp ? "OnMouseUp" : "OnMouseDrag");
				if (Input.mouseUp)
					held = null;
			}
			foreach (MonoBehaviour script in liveScripts.ToList ().Where (s => s.started))
				if (script.live)
					Call (script, "Update", null);
			StepCoroutines ();
			foreach (var invoke in invokes.Where (i => i.time <= Time.time).ToList ()) {
				invokes.Remove (invoke);
				if (invoke.script)
					Call (invoke.script, invoke.method, null);
			}
			endOfFramePhase = true;
			StepCoroutines ();
			endOfFramePhase = false;
			// A destroyed component is only flagged here; Unity also removes it from its
			// GameObject.
			foreach (var d in destroys.Where (d => d.time <= Time.time).ToList ()) {
				destroys.Remove (d);
				if (d.target is GameObject o)
					DestroyNow (o);
				else if (d.target)
					d.target.destroyed = true;
			}
		}

		/// <summary>Presses on an object; only one with an enabled Collider2D takes it.</summary>
		public static void Press (GameObject target)
		{
			// Unlike Unity, which raycasts from the pointer and sends OnMouseDown, this takes any
			// target that has an enabled Collider2D, wherever the pointer is, and sends nothing
			// until the next frame's OnMouseDrag.
			if (target.GetComponents<Collider2D> ().Any (c => c.enabled))
				held = target;
		}

		public static void MovePointer (Vector3 screenPosition)
		{
			Input.mousePosition = screenPosition;
		}

		/// <summary>Releases the pointer in the next frame.</summary>
		public static void Release ()
		{
			releasing = true;
		}

		/// <summary>The key reads as pressed down in the next frame.</summary>
		public static void PressKey (KeyCode key)
		{
			keyPressed = key;
		}

		internal static void Call (MonoBehaviour script, string methodName, object value)
		{
			int count = value == null ? 0 : 1;
			var key = (script.GetType (), methodName, count);
			MethodInfo method;
			if (!methods.TryGetValue (key, out method))
				methods [key] = method = key.Item1.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (m => m.Name == methodName && m.GetParameters ().Length == count);
			if (method != null)
				method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
		}

		/// <summary>Brings every script under root in line with its object's state: Awake, OnEnable, OnDisable.</summary>
		internal static void Refresh (GameObject root)
		{
			if (building)
				return;
			bool active = root.activeInHierarchy;
			foreach (MonoBehaviour script in root.GetComponents<MonoBehaviour> ()) {
				if (active && !script.awoken) {
					script.awoken = true;
					Call (script, "Awake", null);
				}
				bool live = active && script.enabled;
				if (live != script.live) {
					script.live = live;
					if (live)
						liveScripts.Add (script);
					else
						liveScripts.Remove (script);
					Call (script, live ? "OnEnable" : "OnDisable", null);
				}
				if (!active)
					StopCoroutines (script, null);
			}
			foreach (Transform child in root.transform.children.ToList ())
				Refresh (child.gameObject);
		}

		internal static GameObject Clone (GameObject original)
		{
			building = true;
			GameObject copy = CloneTree (original);
			building = false;
			copy.name = original.name + "(Clone)";
			Refresh (copy);
			return copy;
		}

		static GameObject CloneTree (GameObject original)
		{
			Type[] rect = original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0];
			GameObject copy = new GameObject (original.name, rect);
			copy.tag = original.tag;
			if (!original.activeSelf)
				copy.SetActive (false);
			CopyFields (original.transform, copy.transform);
			foreach (Component c in original.components.Where (c => !(c is Transform))) {
				Component nc = copy.Attach ((Component)Activator.CreateInstance (c.GetType ()));
				CopyFields (c, nc);
				if (c is Behaviour b)
					((Behaviour)nc).enabledField = b.enabledField;
			}
			foreach (Transform child in original.transform.children) {
				Transform childCopy = CloneTree (child.gameObject).transform;
				childCopy.SetParent (copy.transform);
				CopyFields (child, childCopy);
			}
			return copy;
		}

		static void CopyFields (Component from, Component to)
		{
			// Only public fields are copied; Unity's Instantiate also copies private fields marked
			// SerializeField.
			for (Type t = from.GetType (); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					f.SetValue (to, f.GetValue (from));
		}

		internal static void ScheduleDestroy (Object target, float delay)
		{
			destroys.Add ((target, Time.time + delay));
		}

		static void DestroyNow (GameObject o)
		{
			if (o.destroyed)
				return;
			o.SetActive (false);
			o.transform.SetParent (null);
			MarkDestroyed (o);
		}

		static void MarkDestroyed (GameObject o)
		{
			o.destroyed = true;
			objects.Remove (o);
			foreach (Component c in o.components)
				c.destroyed = true;
			foreach (Transform child in o.transform.children)
				MarkDestroyed (child.gameObject);
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (c);
			Step (c);
			return c;
		}

		internal static void StopCoroutines (MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in coroutines.Where (c => c.owner == owner && (routine == null || c.routine == routine)).ToList ()) {
				c.done = true;
				coroutines.Remove (c);
			}
		}

		static void Step (Coroutine c)
		{
			c.frame = Time.frameCount;
			c.atEndOfFrame = endOfFramePhase;
			if (!c.routine.MoveNext () || c.done) {
				c.done = true;
				coroutines.Remove (c);
				return;
			}
			c.wait = c.routine.Current;
			if (c.wait is WaitForSeconds w)
				c.resumeTime = Time.time + w.seconds;
		}

		static void StepCoroutines ()
		{
			foreach (Coroutine c in coroutines.ToList ())
				if (!c.done && Ready (c))
					Step (c);
		}

		static bool Ready (Coroutine c)
		{
			if (c.wait is WaitForEndOfFrame)
				return endOfFramePhase && !(c.frame == Time.frameCount && c.atEndOfFrame);
			if (c.wait is Coroutine inner)
				return inner.done;
			if (endOfFramePhase || c.frame == Time.frameCount)
				return false;
			return !(c.wait is WaitForSeconds) || Time.time >= c.resumeTime - 1e-6;
		}

		internal static void Invoke (MonoBehaviour script, string methodName, float delay)
		{
			invokes.Add ((script, methodName, Time.time + delay));
		}

		/// <summary>Sends OnTriggerExit2D for every overlap that ended, then OnTriggerEnter2D for every one that began.</summary>
		static void TriggerStep ()
		{
			// Unlike Unity, any two enabled, active boxes that overlap raise trigger messages,
			// with no Rigidbody2D or isTrigger needed, and no OnTriggerStay2D is ever sent.
			var boxes = objects.SelectMany (o => o.components).OfType<BoxCollider2D> ()
				.Where (b => b.enabled && b.gameObject.activeInHierarchy).Select (b => (box: b, rect: b.WorldRect ())).OrderBy (b => b.rect.xMin).ToList ();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count && boxes [j].rect.xMin < boxes [i].rect.xMax; j++)
					if (boxes [j].rect.yMin < boxes [i].rect.yMax && boxes [i].rect.yMin < boxes [j].rect.yMax)
						now.Add (Pair (boxes [i].box, boxes [j].box));
			foreach (var pair in touching.Where (p => !now.Contains (p)).ToList ())
				Send (pair, "OnTriggerExit2D");
			foreach (var pair in now.Where (p => !touching.Contains (p)).ToList ())
				Send (pair, "OnTriggerEnter2D");
			touching.Clear ();
			touching.UnionWith (now);
		}

		static (BoxCollider2D, BoxCollider2D) Pair (BoxCollider2D a, BoxCollider2D b)
		{
			return a.GetHashCode () < b.GetHashCode () ? (a, b) : (b, a);
		}

		static void Send ((BoxCollider2D a, BoxCollider2D b) pair, string message)
		{
			if (pair.a.gameObject.activeInHierarchy)
				pair.a.SendMessage (message, pair.b);
			if (pair.b.gameObject.activeInHierarchy)
				pair.b.SendMessage (message, pair.a);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal bool done, atEndOfFrame;
		internal int frame;
		internal double resumeTime;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
