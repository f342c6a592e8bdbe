/*
 * Badge counting the vehicles the player can afford but does not own. It reads the score saved in
 * PlayerPrefs, so callers should save before calling RefreshPurchase. It shows the count, or hides
 * at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PushVehicle : MonoBehaviour {

	public GameObject _push;
	public int[] price;
	public bool[] open;
	GameController _gController;
	 int _totalScore,_available;
	// Use this for initialization
	void Start () {
		_gController=FindObjectOfType<GameController>();
		_push.SetActive(false);
		RefreshPurchase();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void RefreshPurchase()
	{
		_available=0;
		
		if(PlayerPrefs.HasKey("totalScore"))
		{
			  _totalScore=PlayerPrefs.GetInt("totalScore");
				
			 }
		for(int i=0;i<price.Length;i++)
		{
			  // Vehicle i+1 counts when its key is missing or 0. Example: prices {0, 500}, score
			  // 600, vehicle1 saved as 1 gives 1.
			  if(!PlayerPrefs.HasKey("vehicle"+(1+i))||(PlayerPrefs.HasKey("vehicle"+(1+i))&&PlayerPrefs.GetInt("vehicle"+(1+i))==0))
			  {
				 if(_totalScore>=price[i])
					 {
					  _available++;
					  }
			  }
			 
			 
			}
		if(_available>=1)
		{
			_push.SetActive(true);
			_push.GetComponentInChildren<Text>().text=string.Empty+_available;
		}
		else {
			
				_push.SetActive(false);
			}
	}
}
