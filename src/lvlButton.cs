/*
 * Level button holding star and lock images; LoadLevel loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class lvlButton : MonoBehaviour {
	public Image[] starImages;
	public Image lockedImage;
	public int sceneIndex;

	public void LoadLevel() {
		SceneManager.LoadScene(1);
	}
}
