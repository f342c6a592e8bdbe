using System.Collections;
using UnityEngine;

/// <summary>
/// The round in the game scene: play and finish, the score parts, the slow motion and the fire button.
/// </summary>
public class IGameManager : MonoBehaviour {
	public bool play;
	public bool finish;
	public float flyTime;
	public int scoreUdary,scorePerelomy,scoreBodyParts;
	public GameController _gController;
	public GameObject _btnFire,_scoreTable;
	public float slowMoScale=0.3f,slowMoTime=0.5f;
	
	void Awake () {
		_gController=FindObjectOfType<GameController>();
		// carController shows them: the fire button once play starts, the table at the finish.
		_btnFire.SetActive(false);
		_scoreTable.SetActive(false);
	}
	
	/// <summary>
	/// Hits, fractures and torn parts, plus each whole second of airtime.
	/// </summary>
	public int currentScore {
		get { return scoreUdary+scorePerelomy+scoreBodyParts+(int)flyTime; }
	}
	
	// Both are 0 when nothing is saved, and follow LevelManager.AddLevel and TransportManager.AddCar.
	public int curLevel {
		get { return PlayerPrefs.GetInt("curLevel"); }
	}
	
	public int curTransport {
		get { return PlayerPrefs.GetInt("curPlayer"); }
	}
	
	public void PlaySlowMo()
	{
		StartCoroutine(SlowMo());
	}
	
	IEnumerator SlowMo()
	{
		Time.timeScale=slowMoScale;
		yield return new WaitForSeconds(slowMoTime);
		Time.timeScale=1f;
	}
	
	/// <summary>
	/// The fire button's handler: a bullet leaves the player car along its rotation.
	/// </summary>
	public void Fire()
	{
		Transform _car=FindObjectOfType<carController>().transform;
		GameObject _go=Instantiate(FindObjectOfType<EffectManager>()._bullet);
		_go.transform.position=_car.position;
		_go.transform.rotation=_car.rotation;
	}
}
