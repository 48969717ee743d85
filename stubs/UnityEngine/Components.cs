// Stand-in for the Unity engine's built-in components and assets (SpriteRenderer, Sprite,
// MaterialPropertyBlock, Animator, AudioSource, AudioClip, Collider2D, BoxCollider2D, Texture2D):
// they keep the values the scripts give them; art and sound are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	/// <summary>A blank placeholder picture of a size in world units.</summary>
	public class Sprite : Object
	{
		public readonly Vector2 size;

		public Sprite (string name, Vector2 size)
		{
			this.name = name;
			this.size = size;
		}
	}

	public class MaterialPropertyBlock
	{
		internal Dictionary<string, object> values = new Dictionary<string, object> ();

		public void SetFloat (string name, float value)
		{
			values [name] = value;
		}

		public void SetColor (string name, Color value)
		{
			values [name] = value;
		}

		public float GetFloat (string name)
		{
			return values.TryGetValue (name, out object v) ? (float)v : 0;
		}

		public Color GetColor (string name)
		{
			return values.TryGetValue (name, out object v) ? (Color)v : new Color ();
		}
	}

	public class SpriteRenderer : Component
	{
		Dictionary<string, object> block = new Dictionary<string, object> ();

		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>The sprite's size times the lossy scale, around the object's position.</summary>
		public Bounds bounds {
			get {
				Vector3 size = sprite == null ? Vector3.zero : Vector3.Scale (sprite.size, transform.lossyScale);
				return new Bounds (transform.position, size);
			}
		}

		public void GetPropertyBlock (MaterialPropertyBlock properties)
		{
			properties.values = new Dictionary<string, object> (block);
		}

		public void SetPropertyBlock (MaterialPropertyBlock properties)
		{
			block = new Dictionary<string, object> (properties.values);
		}
	}

	public class Animator : Behaviour
	{
		public void SetTrigger (string name)
		{
		}
	}

	public class AudioClip : Object
	{
		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		/// <summary>Every clip fired with PlayOneShot, in order.</summary>
		public readonly List<AudioClip> oneShots = new List<AudioClip> ();

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = clip != null;
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public void Pause ()
		{
			isPlaying = false;
		}

		public void UnPause ()
		{
			isPlaying = clip != null;
		}

		public void PlayOneShot (AudioClip oneShot, float volumeScale)
		{
			oneShots.Add (oneShot);
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);

		internal Rect WorldRect ()
		{
			Vector3 scale = transform.lossyScale, p = transform.position;
			float w = Math.Abs (size.x * scale.x), h = Math.Abs (size.y * scale.y);
			return new Rect (p.x + offset.x * scale.x - w / 2, p.y + offset.y * scale.y - h / 2, w, h);
		}
	}

	public enum TextureFormat
	{
		RGB24
	}

	/// <summary>A blank picture: reading the screen leaves it blank.</summary>
	public class Texture2D : Object
	{
		public Texture2D (int width, int height, TextureFormat format, bool mipChain)
		{
		}

		public void ReadPixels (Rect source, int destX, int destY)
		{
		}

		public void Apply ()
		{
		}
	}
}
