/*
 * Fills the child Text with the word LocalizationManager returns for Key; call RefreshString again
 * to reapply it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocaleString : MonoBehaviour {
	public string Key;
	// Use this for initialization
	void Start () {
		 
		RefreshString();
	}
	
	public void RefreshString() {
	 
		GetComponentInChildren<Text>().text = LocalizationManager.instance.GetWord(Key);
	
	} 
}
