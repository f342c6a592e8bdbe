using UnityEngine;

/// <summary>
/// The big sprites of the hulk skin: _fatSprites[i] replaces _sprites[i].
/// </summary>
public class Fatman : MonoBehaviour {
	public Sprite[] _sprites,_fatSprites;
	
	public void ChangeSprite(SpriteRenderer _renderer)
	{
		for(int i=0;i<_sprites.Length;i++)
		{
			if(_renderer.sprite==_sprites[i])
			{
				_renderer.sprite=_fatSprites[i];
				return;
			}
		}
	}
}
