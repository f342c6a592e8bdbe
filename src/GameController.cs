using UnityEngine;

/// <summary>
/// Holds the saved total score and blood setting for the scene, the round's score and the pause.
/// </summary>
public class GameController : MonoBehaviour {
	public int totalScore;
	public bool onBlood;
	IGameManager _iManager;
	bool _paused;
	
	void Awake () {
		// The score is 0 when nothing is saved. PreLoader saves Blood 1 from the second run on.
		totalScore=PlayerPrefs.GetInt("totalScore");
		onBlood=PlayerPrefs.GetInt("Blood")==1;
		_iManager=FindObjectOfType<IGameManager>();
	}
	
	/// <summary>
	/// The round's score, the one carController.Finish banks.
	/// </summary>
	public int currentScore {
		get { return _iManager.currentScore; }
	}
	
	/// <summary>
	/// True pauses the game, false resumes it.
	/// </summary>
	public bool _pause {
		get { return _paused; }
		set {
			_paused=value;
			Time.timeScale=value ? 0f : 1f;
		}
	}
}
