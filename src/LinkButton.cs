/*
 * On click, opens the URL field whatever type is set.
 */
using UnityEngine;
public class LinkButton : MonoBehaviour {
	public enum Types {LikeButton, FB_Button}
	public string URL;
	public Types type;
	// Use this for initialization
	void Awake () {
		
	}
	
	public void OnClick () {
		switch (type) {
		case Types.LikeButton:
			break;
		}
		Application.OpenURL(URL);
	}
}
