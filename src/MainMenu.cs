/*
 * Main menu actions backed by PlayerPrefs. It shows the saved total score and stores a style
 * number. NewGame saves the chosen level under curLevel before loading scene 2, where LevelManager
 * reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MainMenu : MonoBehaviour {
	public int totalScore;
	public Text _txtScore;
	public AudioClip _sfxClick;
	AudioSource _audio;
	
	// Use this for initialization
	void Start () {
		 _audio=GetComponent<AudioSource>();
		if(PlayerPrefs.HasKey("totalScore"))
		{
			totalScore=PlayerPrefs.GetInt("totalScore");
		   
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(_txtScore!=null)
		{
			_txtScore.text="Score: "+totalScore;
		}
	}
	
	public void NewGame(int _level)
	{
	  PlayerPrefs.SetInt("curLevel",_level);
	  SceneManager.LoadScene(2);
	}
	
	public void LoadLevel(int _level)
	{
	   SceneManager.LoadScene(_level);
	}
	
	public void ExitGame()
	{
		Application.Quit();
	}
	public void ChangeStyle(int _num)
	{
		PlayerPrefs.SetInt("style",_num);
	}
	
	public void PlayClickSound()
	{
		_audio.PlayOneShot(_sfxClick);
	}
	
	public void ClearSave()
	{
		// Removes every saved key, including score, purchases, level and settings.
		PlayerPrefs.DeleteAll();
	}
}
