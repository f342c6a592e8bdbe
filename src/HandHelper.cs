/*
 * Tutorial hint that adds a stick at its own position through CreateStickman until dismissed.
 * HideHelper saves 1 under the helper key. On later loads Start sees that value, hides the text,
 * shows gaz and deactivates the hint.
 */
using UnityEngine;

public class HandHelper : MonoBehaviour {

	int _hide=0;
	public CreateStickman _create;
	public GameObject text,gaz;
	// Use this for initialization
	void Start () {
		
		gaz.SetActive(false);
		
		if(PlayerPrefs.HasKey("helper"))
		{
			_hide=PlayerPrefs.GetInt("helper");
		   
		}
		if(_hide==1)
		{
			text.SetActive(false);
			gaz.SetActive(true);
			gameObject.SetActive(false);
		}
		_create=FindObjectOfType<CreateStickman>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void AddStick()
	{
		_create.AddStickHelper(transform.position);
	}
	
	public void HideHelper()
	{
	   gameObject.SetActive(false);
	   text.SetActive(false);
	   gaz.SetActive(true);
	   PlayerPrefs.SetInt("helper",1);
	}
	
	public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) {
			if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
			
			return cam.WorldToScreenPoint(worldPoint);
		}
}
