/*
 * Holds the shared buy-confirm panel and its buttons. ButtonLevel rewires OK for each purchase,
 * and No only hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class BuyLevel : MonoBehaviour {
	public Button _okBuy,_noBuy;
	public GameObject _panelBuy;
	AudioSource _audio;
	public AudioClip _clip;
	// Use this for initialization
	void Start () {
		_audio=GetComponent<AudioSource>();
	}
	
	public void ButtonNo()
	{
		_panelBuy.SetActive(false);
	}
	
	public void PlayClickSound()
	{
		_audio.PlayOneShot(_clip);
	}
}
