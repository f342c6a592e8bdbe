// Stand-in for the game engine's UI (UnityEngine.UI) and scene loading (UnityEngine.SceneManagement).
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text = ""; }

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1f;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public Image image { get { return GetComponent<Image>(); } }

		public class ButtonClickedEvent {
			List<Action> _calls = new List<Action>();
			public void AddListener(Action call) { _calls.Add(call); }
			public void RemoveAllListeners() { _calls.Clear(); }
			public void Invoke() { foreach (Action call in _calls.ToArray()) call(); }
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// Takes effect at the end of the frame.
		public static void LoadScene(int buildIndex) { Player._load = buildIndex; }
	}
}
