/*
 * Promo button that downloads an icon and a text identifier, then on click opens the store page
 * for that identifier.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UrlButton : MonoBehaviour {
			Image _img;
			Button _btn;

	string url="http://cdn.example/promo/ico.png";
	string url2="http://cdn.example/promo/url.txt";
	string s1;

			/// <summary>
			/// The button stays hidden and disabled unless both downloads succeed.
			/// </summary>
			IEnumerator Start () {

			_img=GetComponent<Image>();
			_btn=GetComponent<Button>();
			_btn.interactable=false;
			_img.enabled=false;
			
			WWW www=new WWW(url);
			yield return www;

			WWW www2=new WWW(url2);
			// The downloads run one after another, and errors are checked only after both finish.
			yield return www2;
			if (!string.IsNullOrEmpty(www.error) || !string.IsNullOrEmpty(www2.error)) yield break;
			
			s1=www2.text;
			
			// The sprite covers the whole texture with its pivot at the bottom-left corner.
			_img.sprite=Sprite.Create(www.texture,new Rect(0,0,www.texture.width,www.texture.height),new Vector2(0,0));
			
			_btn.interactable=true;
			_img.enabled=true;
			
			
	}
	
	
	public void OpenUrl()
	{
		// s1 stays null unless both downloads succeed, and the button stays disabled until then.
		Application.OpenURL("market://details?id="+s1);
	}
	

 }
