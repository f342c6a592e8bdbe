using UnityEngine;

/// <summary>
/// A nitro pad: the cars read its speed while they stay on it.
/// </summary>
public class Nitro : MonoBehaviour {
	public float speed;
}
