// Stand-in for the engine's built-in components and assets: 2D colliders, renderers, Animator,
// ParticleSystem, AudioSource, and the sprite, texture, audio clip and WWW file loads. Art and
// sound are blank placeholders with a name.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class Collider2D : Behaviour {
		internal virtual Vector2 Size { get { return new Vector2 (1, 1); } }
	}

	/// <summary>A box of size centred on its object's world position.</summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);

		internal override Vector2 Size { get { return size; } }
	}

	public class Material : Object {
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
		public int sortingOrder;
	}

	/// <summary>Plays no clips: it records the triggers set, and the host calls animation events itself.</summary>
	public class Animator : Behaviour {
		internal List<string> triggers = new List<string> ();

		public void SetTrigger (string name) {
			triggers.Add (name);
		}

		internal override void OnCopied () {
			triggers = new List<string> ();
		}
	}

	public class ParticleSystem : Component {
		bool looping = true;

		public bool isPlaying { get; private set; }

		public MainModule main { get { return new MainModule (this); } }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		public struct MainModule {
			readonly ParticleSystem system;

			internal MainModule (ParticleSystem system) {
				this.system = system;
			}

			public bool loop { get { return system.looping; } set { system.looping = value; } }
		}
	}

	public class AudioClip : Object {
	}

	/// <summary>Plays nothing: it keeps its state, and Play and each one-shot write a line to the host log.</summary>
	public class AudioSource : Behaviour {
		bool paused;

		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play () {
			Host.Log.Add ("Play " + clip?.name);
			isPlaying = true;
			paused = false;
		}

		public void Stop () {
			isPlaying = paused = false;
		}

		public void Pause () {
			if (isPlaying) {
				isPlaying = false;
				paused = true;
			}
		}

		public void UnPause () {
			if (paused)
				Play ();
		}

		public void PlayOneShot (AudioClip oneShot) {
			Host.Log.Add ("PlayOneShot " + oneShot?.name);
		}
	}

	public enum TextureFormat {
		RGB24,
		RGBA32
	}

	public enum FilterMode {
		Point
	}

	public enum SpriteMeshType {
		FullRect
	}

	/// <summary>Keeps the bytes it is given; nothing is decoded.</summary>
	public class Texture2D : Object {
		internal byte[] bytes;

		public int width, height;
		public FilterMode filterMode;

		public Texture2D (int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
		}

		public bool LoadImage (byte[] data) {
			bytes = data;
			return data != null;
		}

		public void Compress (bool highQuality) {
		}

		public void Apply () {
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture };
		}

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) {
			return Create (texture, rect, pivot);
		}
	}

	/// <summary>Reads a file:// URL at once; a coroutine that yields it resumes on the next frame.</summary>
	public class WWW {
		readonly byte[] data;

		public WWW (string url) {
			data = File.ReadAllBytes (url.Substring ("file://".Length));
		}

		public void LoadImageIntoTexture (Texture2D texture) {
			texture.LoadImage (data);
		}
	}

	public class AsyncOperation {
		internal string sceneName;

		public bool allowSceneActivation = true;
	}
}
