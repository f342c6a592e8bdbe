/*
 * Keeps one vehicle prefab instance in the scene, chosen by the index saved under curPlayer.
 * AddCar replaces it, saves the index and resets curPose to 0. AddCarPose replaces it and saves
 * the index but leaves curPose and the curPlayer field as they are.
 */
using UnityEngine;

public class TransportManager : MonoBehaviour {
	public GameObject[] transport;
	[HideInInspector]
	public GameObject curCar;
	public int curPlayer;
	
	// Use this for initialization
	void Awake () {
		
		if(PlayerPrefs.HasKey("curPlayer")){ curPlayer=PlayerPrefs.GetInt("curPlayer");}
		// Skips spawning if curCar was already set before Awake.
		if(curCar==null){ AddCar(curPlayer);}
	}
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void AddCar(int count)
	{
		
		
	
		if(curCar!=null){ Destroy(curCar.gameObject); }
		PlayerPrefs.SetInt("curPose",0);
		GameObject _newTransport=Instantiate(transport[count]);
		_newTransport.transform.position=new Vector3(0f,0f,0f);
		curCar=_newTransport;
		PlayerPrefs.SetInt("curPlayer",count);
		curPlayer=count;
		
	}
	
	public void AddCarPose(int count)
	{
		if(curCar!=null){ Destroy(curCar.gameObject); }
		GameObject _newTransport=Instantiate(transport[count]);
		_newTransport.transform.position=new Vector3(0f,0f,0f);
		curCar=_newTransport;
		
		PlayerPrefs.SetInt("curPlayer",count);
		
	}
}
