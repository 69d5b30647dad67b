// Stand-in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UI2DSprite, UITexture, UILabel,
// UIPanel, AnimatedAlpha): they keep their text, sprite names, colour, alpha, depth, size and anchors; no rendering.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint topAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();

	public abstract float alpha { get; set; }
	public GameObject cachedGameObject { get { return gameObject; } }
}

public class UIWidget : UIRect
{
	Color mColor = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public bool autoResizeBoxCollider;

	public Color color { get { return mColor; } set { mColor = value; } }

	// The alpha of a widget is the alpha of its colour.
	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	// Fits the BoxCollider2D on this object to the widget's size.
	public void ResizeCollider()
	{
		BoxCollider2D box = GetComponent<BoxCollider2D>();
		if (box == null) return;
		box.offset = Vector2.zero;
		box.size = new Vector2(width, height);
	}
}

public abstract class UIBasicSprite : UIWidget
{
}

public class UISpriteData
{
	public string name;
}

public class UISprite : UIBasicSprite
{
	public string spriteName;

	// No atlas data: the atlas sprite is the one named by spriteName; none when no name is set.
	public UISpriteData GetAtlasSprite()
	{
		if (string.IsNullOrEmpty(spriteName)) return null;
		return new UISpriteData { name = spriteName };
	}
}

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D;
}

public class UITexture : UIBasicSprite
{
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public int depth;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}

// Driven by an Animator in a scene; each LateUpdate it hands its alpha to the widget or panel on its object.
public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;

	void LateUpdate()
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = alpha;
	}
}
