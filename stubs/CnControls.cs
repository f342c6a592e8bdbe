// Stand-in for the CnControls touch-controls package: virtual buttons and touches that the host presses.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls {
	public static class CnInputManager {
		static Dictionary<string, int> _firstFrame = new Dictionary<string, int>();

		public static void Press(string name) { if (!_firstFrame.ContainsKey(name)) _firstFrame[name] = Time.frameCount + 1; }
		public static void Release(string name) { _firstFrame.Remove(name); }

		public static bool GetButton(string name) { return _firstFrame.ContainsKey(name); }
		// Only on the first frame held.
		public static bool GetButtonDown(string name) { int f; return _firstFrame.TryGetValue(name, out f) && f == Time.frameCount; }
		public static Touch GetTouch(int index) { return Input.touches[index]; }
	}
}
