// Stand-in for the engine's Standard Assets: the 2D follow camera, and the vignette image effect
// (a renderer's, so it only holds its intensity).
using UnityEngine;

namespace UnityStandardAssets._2D {
	public class Camera2DFollow : MonoBehaviour {
		public Transform target;

		// While enabled, the camera follows target.
		void LateUpdate() {
			if (target != null) transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
		}
	}
}

namespace UnityStandardAssets.ImageEffects {
	public class VignetteAndChromaticAberration : MonoBehaviour {
		public float intensity;
	}
}
