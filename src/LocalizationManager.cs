using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Words in the device language (Russian, else English), from Resources/Locale_ru or Locale_en:
/// one key=word a line.
/// </summary>
public class LocalizationManager : MonoBehaviour {
	public static LocalizationManager instance;
	Dictionary<string,string> _words=new Dictionary<string,string>();
	
	void Awake () {
		instance=this;
		string _lang=Application.systemLanguage==SystemLanguage.Russian ? "ru" : "en";
		foreach(string _line in Resources.Load<TextAsset>("Locale_"+_lang).text.Split('\n'))
		{
			string[] _pair=_line.Trim().Split('=');
			if(_pair.Length==2) _words[_pair[0]]=_pair[1];
		}
	}
	
	public string GetWord(string _key)
	{
		return _words[_key];
	}
}
