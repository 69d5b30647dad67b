/*
 * Marks one ad placement area and keeps its BoxCollider2D matched to a UI Image's rectangle.
 * EditorInit fills in the collider and RectTransform references, VertexUpdate resizes the collider
 * to that rectangle, and GetSize reports the collider's world-space bounds.
 */
using UnityEngine;
using Ad.Extension;

[RequireComponent(typeof(BoxCollider2D))]
[AddComponentMenu("Ad/BaseObj")]
public class AdRectBaseoObj : MonoBehaviour {

	//当たり判定
	[SerializeField]
	private BoxCollider2D coll2d;

	//矩形情報
	[SerializeField]
	private RectTransform rect;

	//矩形情報
	[SerializeField]
	private int width, height;

	//サイズ情報
	public Bounds GetSize { get { return coll2d.bounds; } }

	//アドレイヤー変更
	public void SetAdLayer()
	{
		gameObject.layer = LayerMask.NameToLayer("Ad");
	}

	//エディタ初期化
	public void EditorInit()
	{
		if (coll2d == null) 
		{
			coll2d = gameObject.GetComponent<BoxCollider2D> ();
		}

		if (rect == null) {
			var image = gameObject.GetComponent<UnityEngine.UI.Image> ();
			if (image != null) {
				image.raycastTarget = false;
				rect = image.rectTransform;
			}
		}
	}

	//頂点を更新する
	public void VertexUpdate()
	{
		if (coll2d != null && rect != null) {
			coll2d.enabled = true;
			coll2d.offset = Vector2.zero;
			// sizeDelta equals the visible size only when the RectTransform's anchors meet at one
			// point.
			coll2d.size = rect.sizeDelta;
		}
	}

    public void VertexDisable()
    {
        coll2d.enabled = false;
    }
}
