using UnityEngine;
using UnityEngine.SceneManagement;
public class PreLoader : MonoBehaviour {
	int zapusk;
	// Use this for initialization
	void Start () {
		
		
		// The first run stores 0 with Blood 0. The second run raises it to 1 and sets Blood 1.
		// Later runs only count.
		if(PlayerPrefs.HasKey("zapusk"))
		{
			zapusk=PlayerPrefs.GetInt("zapusk");
		
		 zapusk++;
		
		if(zapusk==1)
		{ 
			PlayerPrefs.SetInt("Blood",1);
		}
		PlayerPrefs.SetInt("zapusk",zapusk);
		
		}
		else{ 
			PlayerPrefs.SetInt("zapusk",0);
			PlayerPrefs.SetInt("Blood",0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
