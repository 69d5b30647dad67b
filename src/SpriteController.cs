/*
 * Switches the sprite shown on a SpriteRenderer or an NGUI UI2DSprite, chosen by name or by index
 * into the sprite list. Awake caches the renderer and the sprite names. Each method checks for a
 * SpriteRenderer first, so an object with both uses only that one.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteController : MonoBehaviour {
	public List<Sprite> sprite;
	SpriteRenderer unity_sprite;
	UI2DSprite ngui_sprite;
	/// <summary>
	/// Filled in Awake in the same order as sprite, so sprite_names[i] belongs to sprite[i]. Changing
	/// sprite after Awake breaks this.
	/// </summary>
	List<string> sprite_names = new List<string>();

	void Awake()
	{
		if (GetComponent<SpriteRenderer>() != null)
		{
			unity_sprite = GetComponent<SpriteRenderer> ();
		}
		else if (GetComponent<UI2DSprite>() != null)
		{
			ngui_sprite = GetComponent<UI2DSprite>();
		}

		for (int i = 0; i < sprite.Count; i++)
		{
			sprite_names.Add(sprite[i].name);
		}
	}

	public void Change(string spritename)
	{
		if (GetComponent<SpriteRenderer>() != null)
		{
			for (int i = 0; i < sprite.Count; i++)
			{
				if (sprite_names[i] == spritename)
				{
					unity_sprite.sprite = sprite[i];
					return;
				}
			}
		}
		else if (GetComponent<UI2DSprite>() != null)
		{
			for (int i = 0; i < sprite.Count; i++)
			{
				if (sprite_names[i] == spritename)
				{
					ngui_sprite.sprite2D = sprite[i];
					return;
				}
			}
		}
		
		// Reached when no name matches or when neither renderer is present; the shown sprite is
		// left unchanged.
		Debug.Log ("Error: " + spritename + " is not.");
	}

	public void ChangeNum(int num)
	{
		if (GetComponent<SpriteRenderer>() != null)
		{
			unity_sprite.sprite = sprite[num];
		}
		else if (GetComponent<UI2DSprite>() != null)
		{
			ngui_sprite.sprite2D = sprite[num];
		}
	}

	public string GetNowSprite()
	{
		if (GetComponent<SpriteRenderer>() != null)
		{
			return unity_sprite.sprite.name;
		}
		else if (GetComponent<UI2DSprite>() != null)
		{
			return ngui_sprite.sprite2D.name;
		}
		return string.Empty;
	}

	/// <summary>
	/// Matches by name rather than reference, so if two listed sprites share a name the first index
	/// is returned; -1 means the current sprite is not in the list or no renderer exists.
	/// </summary>
	public int GetNowSpriteNum()
	{
		if (GetComponent<SpriteRenderer>() != null)
		{
			for (int i = 0; i < sprite.Count; i++)
			{
				if (sprite_names[i] == unity_sprite.sprite.name)
				{
					return i;
				}
			}
		}
		else if (GetComponent<UI2DSprite>() != null)
		{
			for (int i = 0; i < sprite.Count; i++)
			{
				if (sprite_names[i] == ngui_sprite.sprite2D.name)
				{
					return i;
				}
			}
		}
		return -1;
	}
}
