/*
 * Purchase button for one level, priced in score points and saved as 1 under the PlayerPrefs key
 * in Name. It needs a BuyLevel and a GameController in the scene and a Button on its parent, which
 * stays non-interactable until the level is owned. Each frame it enables itself and its animator
 * only when the total score covers the price. ConfirmBuy opens the shared confirm panel and points
 * OK at Buy. Buy deducts the price, saves the score and ownership, and stores an icon index for
 * levels 2, 4, 6 and 8.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonLevel : MonoBehaviour {

	public string Name="level";
	Button ok;
	public int price;
	GameObject _panel;
	BuyLevel _mMenu; GameController _gController;
	int totalScore;

	Button _btn;
	Text _txt;
	int state=0;
	Button _parentButton;
	bool purchased=false;
	Animator _anim;
	public bool _btnSkin=false;
	Color _col1=new Color(0f,0f,0f,1f),_col2=new Color(0f,1f,0f,1f);
	
	// Use this for initialization
	void Start () {
		_gController=FindObjectOfType<GameController>();
		_mMenu=FindObjectOfType<BuyLevel>();
		ok=_mMenu._okBuy;
		
		_panel=_mMenu._panelBuy;
		
		_btn=GetComponent<Button>();
		_txt=GetComponentInChildren<Text>();
			_anim=GetComponentInChildren<Animator>();
			
			
			_anim.enabled=false;
	   
		_parentButton=transform.parent.gameObject.GetComponent<Button>();
			_parentButton.interactable=false;
		
		_txt.text=string.Empty+price;
		
		if(PlayerPrefs.HasKey(Name))
		{
			state=PlayerPrefs.GetInt(Name);
		   
		}
		if(state==1)
		{
			_parentButton.interactable=true;
			purchased=true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(purchased==false)
		{
			totalScore=_gController.totalScore;
		
			if(totalScore<price)
			{
				_btn.interactable=false;
				_anim.enabled=false;
			}
			else 
			{
				_btn.interactable=true;
				_anim.enabled=true;
			}
		}
		else {gameObject.SetActive(false);}
	}
	
	
	public void ConfirmBuy()
	{
	   _panel.SetActive(true); 
		// Every level button shares this OK button, so old listeners are cleared first; otherwise
		// one click would also buy earlier levels.
		ok.onClick.RemoveAllListeners();
		ok.onClick.AddListener(()=> 
		{
			Buy();
		});
		
		ok.onClick.AddListener(()=>
		{
			_mMenu.PlayClickSound();
		});
	}
	
	public void Buy()
	{
		if(totalScore>=price)
		{
			state=1;
			purchased=true;
			_parentButton.interactable=true;
			
		   _gController.totalScore-=price;
		   
		   PlayerPrefs.SetInt("totalScore",_gController.totalScore);
		   PlayerPrefs.SetInt(Name,state);
		   
		   gameObject.SetActive(false);
		   _panel.SetActive(false);
			if(Application.loadedLevel==2) FindObjectOfType<PushVehicle>().RefreshPurchase();
			if(Name=="level2")PlayerPrefs.SetInt("open_icon",1);
			if(Name=="level4")PlayerPrefs.SetInt("open_icon",2);
			if(Name=="level6")PlayerPrefs.SetInt("open_icon",3);
			if(Name=="level8")PlayerPrefs.SetInt("open_icon",4);
		}
	}
}
