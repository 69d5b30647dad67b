/*
 * Swaps the main texture of the material in myself, by name or by index into change_textures,
 * using names cached in Awake in list order.
 */
using UnityEngine;
using System.Collections.Generic;

//主に3D用のテクスチャ仕様時に使用


public class TextureController : MonoBehaviour {

	public List<Texture> change_textures;
	public Material myself;
	List<string> texture_names = new List<string>();

	void Awake(){
		for (int i = 0; i < change_textures.Count; i++) {
			texture_names.Add(change_textures[i].name);
		}
	}

	public void Change(string spritename)
	{
		for (int i = 0; i < change_textures.Count; i++) 
		{
			if (texture_names[i] == spritename)
			{
				myself.mainTexture = change_textures[i];
				return;
			}
		}
		
		Debug.Log ("Error: " + spritename + " is not.");
	}

	public void ChangeNum(int num)
	{
		myself.mainTexture = change_textures[num];
	}

	public string GetNowSprite()
	{
		return myself.mainTexture.name;
	}

	public int GetNowSpriteNum()
	{
		for (int i = 0; i < change_textures.Count; i++)
		{
			if (texture_names[i] == myself.mainTexture.name)
			{
				return i;
			}
		}
		// Returned when the material's current texture has a name not found in change_textures.
		return -1;
	}
}
