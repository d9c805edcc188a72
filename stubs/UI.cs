// Stand-in for the engine's UI (UnityEngine.UI): Graphic, Image, Text and Button with its onClick.
// Nothing is drawn; a host click (Host.Click) runs a button's listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class CanvasRenderer {
		float from = 1, to = 1, start, duration;

		public void SetAlpha (float alpha) {
			from = to = alpha;
			duration = 0;
		}

		public float GetAlpha () {
			if (duration <= 0)
				return to;
			return Mathf.Lerp (from, to, (Time.time - start) / duration);
		}

		internal void Fade (float alpha, float seconds) {
			from = GetAlpha ();
			to = alpha;
			start = Time.time;
			duration = seconds;
		}
	}

	public class Graphic : Behaviour {
		public bool raycastTarget = true;
		public CanvasRenderer canvasRenderer { get; private set; } = new CanvasRenderer ();

		/// <summary>Brings the canvasRenderer's alpha to alpha over duration seconds.</summary>
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale) {
			canvasRenderer.Fade (alpha, duration);
		}

		internal override void OnCopied () {
			float alpha = canvasRenderer.GetAlpha ();
			canvasRenderer = new CanvasRenderer ();
			canvasRenderer.SetAlpha (alpha);
		}
	}

	public class Image : Graphic {
		float fill = 1;

		public Sprite sprite;
		public float alphaHitTestMinimumThreshold;

		/// <summary>Clamped to 0..1, as the engine does.</summary>
		public float fillAmount { get { return fill; } set { fill = Math.Max (0, Math.Min (1, value)); } }
	}

	public class Text : Graphic {
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public Image image { get { return GetComponent<Image> (); } }

		internal override void OnCopied () {
			onClick = new ButtonClickedEvent ();
		}

		public class ButtonClickedEvent {
			readonly List<Action> listeners = new List<Action> ();

			public void AddListener (Action call) {
				listeners.Add (call);
			}

			public void RemoveAllListeners () {
				listeners.Clear ();
			}

			public void Invoke () {
				foreach (Action call in listeners.ToArray ())
					call ();
			}
		}
	}
}
