/*
 * In-game menu actions: load scene 1, reload scene 2, quit, set the GameController pause flag and
 * play a click sound. Needs an AudioSource on the same object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMenu : MonoBehaviour {
	public AudioClip _sfxClick;
	AudioSource _audio;
	
	// Use this for initialization
	void Start () {
	 _audio=GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void BackMenu()
	{
	   SceneManager.LoadScene(1);
	}
	public void ExitGame()
	{
		Application.Quit();
	}
	public void ResumeGame(bool _on)
	{
		FindObjectOfType<GameController>()._pause=_on;
	}
	
	public void PlayClickSound()
	{
		_audio.PlayOneShot(_sfxClick);
	}
	
	public void RestartGame()
	{
	   SceneManager.LoadScene(2);
	}
}
