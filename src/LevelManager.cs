/*
 * In Awake, spawns the level prefab at the index saved under curLevel, or at the Inspector value
 * if nothing is saved. AddLevel replaces any previous instance and saves the index. An index
 * outside levels throws.
 */
using UnityEngine;


public class LevelManager : MonoBehaviour {
	
	public GameObject[] levels;
	GameObject _level;
	public int curLevel;
	
	// Use this for initialization
	void Start () {
	
	}
	void Awake()
	{
		
		if(PlayerPrefs.HasKey("curLevel"))
		{
			curLevel=PlayerPrefs.GetInt("curLevel");
		}
		AddLevel(curLevel);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void AddLevel(int _count)
	{
	  
		
		if(_level!=null){ Destroy(_level.gameObject); }
		_level=Instantiate(levels[_count]);
		_level.transform.position=new Vector3(0f,0f,0f);
		 PlayerPrefs.SetInt("curLevel",_count);
	}
}
