/*
 * Holds the chosen skin and each skin's colours, faces and extra parts. Each Skin method changes
 * only the given head's sprite to that skin's face. A head without a SpriteRenderer makes it
 * throw.
 */
using UnityEngine;

/// <summary>
/// The stickman skin to use next, with each skin's colours, faces and extra parts.
/// </summary>
public class PlayerSettings : MonoBehaviour {
	public int _skin;
	public Color _maleColor;
	public Color _hulkColor,_hulkColor2,_hulkPans;
	public Color _spiderColor,_spiderColor2,_spiderPans;
	public Color _ironColor,_ironColor2,_ironPans;
	public Color _capColor,_capColor2,_capPans;
	public Color _deadColor,_deadColor2,_deadPans;
	/// <summary>
	/// Game sets this to the Fatman on the same object.
	/// </summary>
	public Fatman _fatman;
	public GameObject _deadHand,_deadFoot;
	public Sprite _hulkFace,_spiderFace,_ironFace,_capFace,_deadFace;
	
	public void HulkSkin(GameObject _head)
	{
		_head.GetComponent<SpriteRenderer>().sprite=_hulkFace;
	}
	
	public void SpiderSkin(GameObject _head)
	{
		_head.GetComponent<SpriteRenderer>().sprite=_spiderFace;
	}
	
	public void IronSkin(GameObject _head)
	{
		_head.GetComponent<SpriteRenderer>().sprite=_ironFace;
	}
	
	public void CapSkin(GameObject _head)
	{
		_head.GetComponent<SpriteRenderer>().sprite=_capFace;
	}
	
	public void DeadSkin(GameObject _head)
	{
		_head.GetComponent<SpriteRenderer>().sprite=_deadFace;
	}
}
