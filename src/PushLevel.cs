/*
 * Badge counting the levels the player can afford but does not own, using the score saved in
 * PlayerPrefs rather than GameController. It shows the count, or hides at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PushLevel : MonoBehaviour {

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
			  // Level i+1 counts when its key is missing or 0 and the score is at least price[i].
			  // Example: prices {100, 300}, score 200, nothing bought gives 1.
			  if(!PlayerPrefs.HasKey("level"+(1+i))||(PlayerPrefs.HasKey("level"+(1+i))&&PlayerPrefs.GetInt("level"+(1+i))==0))
			  {
				 if(_totalScore>=price[i]){
				 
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
