/*
 * Sound toggle saved under the sound key, with 0 for on and 1 for muted. Start and ChangeSound set
 * both the global AudioListener volume and the button sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOptions : MonoBehaviour {
	public Sprite _spOn,_spOff;
	bool _on;
	int mute;
	public Image img;
	// Use this for initialization
	void Start () {
		_on=true;
		if(PlayerPrefs.HasKey("sound"))
		{
			mute=PlayerPrefs.GetInt("sound");
		}
		if(mute==0)
		{
			img.sprite=_spOn;
			AudioListener.volume=1f;
		}
		if(mute==1)
		{
			img.sprite=_spOff;
			AudioListener.volume=0f;
		}
	}
	
	public void ChangeSound()
	{
		// 1 - mute swaps 0 and 1.
		mute=1-mute;
		if(mute==0)
		{
			mute=0;
			img.sprite=_spOn;
			AudioListener.volume=1f;
		}
		
		if(mute==1)
		{
			mute=1;
			img.sprite=_spOff;
			AudioListener.volume=0f;
		}
		PlayerPrefs.SetInt("sound",mute);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
