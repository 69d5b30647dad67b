/*
 * Extension methods for NGUI widgets: they write a number into a UILabel with an optional format,
 * toggle a widget's game object, and set its color or only its alpha.
 */
using UnityEngine;

public static class NGUIExtention
{
	#region テキスト系
	//UILabel
	public static void SetText(this UILabel _this,int value,string format = "")
	{
		// A null or empty format falls back to the plain ToString; the value 5 with format d3
		// gives 005.
		_this.text = !string.IsNullOrEmpty(format) ? value.ToString(format): value.ToString();
	}
	
	public static void SetText(this UILabel _this,decimal value,string format = "")
	{
		_this.text = !string.IsNullOrEmpty(format) ? value.ToString(format): value.ToString();
	}

	public static void SetText(this UILabel _this,float value,string format = "")
	{
		_this.text = !string.IsNullOrEmpty(format) ? value.ToString(format): value.ToString();
	}
	#endregion

	#region テクスチャー(UITexture)
	public static void SetActive(this UITexture _this, bool active)
	{
		// Acts on the whole game object, so child objects are shown or hidden along with it.
		_this.gameObject.SetActive(active);
	}

	public static void SetColor(this UITexture _this, Color arg_color)
	{
		_this.color = arg_color;
	}

	public static void SetColor(this UITexture _this, float arg_alpha)
	{
		// Keeps the current RGB and replaces the alpha by assigning a new Color, because color is
		// a struct and its alpha can't be set through the property.
		_this.color = new Color(_this.color.r,_this.color.g,_this.color.b,arg_alpha);
	}
	#endregion

	#region スプライト(UISprite)
	public static void SetColor(this UISprite _this, Color arg_color)
	{
		_this.color = arg_color;
	}
	
	public static void SetColor(this UISprite _this, float arg_alpha)
	{
		_this.color = new Color(_this.color.r,_this.color.g,_this.color.b,arg_alpha);
	}

	public static void SetColor(this UISprite _this, Color arg_color, float arg_alpha)
	{
		// Takes RGB from arg_color and ignores its alpha; Color.red with 0.5 gives
		// half-transparent red.
		_this.color = new Color(arg_color.r,arg_color.g,arg_color.b,arg_alpha);
	}

	public static void SetActive(this UISprite _this, bool arg_flag)
	{
		_this.gameObject.SetActive(arg_flag);
	}
	#endregion

	#region テキスト(UILabel)
	public static void SetColor(this UILabel _this, Color arg_color)
	{
		_this.color = arg_color;
	}
		
	public static void SetColor(this UILabel _this, float arg_alpha)
	{
		_this.color = new Color(_this.color.r,_this.color.g,_this.color.b,arg_alpha);
	}

	public static void SetColor(this UILabel _this, Color arg_color, float arg_alpha)
	{
		_this.color = new Color(arg_color.r,arg_color.g,arg_color.b,arg_alpha);
	}

	public static void SetActive(this UILabel _this, bool arg_flag)
	{
		_this.gameObject.SetActive(arg_flag);
	}
	#endregion
}
