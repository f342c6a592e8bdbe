using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class PurchaseIABGame : MonoBehaviour {
	GameController _iManager;
	Analytics _mAnalytics;
	
	
	
	public string GoogleApi="YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	
	/// <summary>
	/// Product id for the no-ads purchase. It must match the id registered in the store.
	/// </summary>
	public const string sku_no_ads="no_ads";
	
	// Use this for initialization
	void Start () {
		
	   _iManager=FindObjectOfType<GameController>();
	   _mAnalytics=FindObjectOfType<Analytics>();
	}
	
	void Awake(){
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
}
