/*
 * Scrolls the main texture of this object's renderer every frame. The rate is speed, in hundredths
 * of a texture unit per second, moving against the speed's sign.
 */
using UnityEngine;

public class GlobalTextureOffset : MonoBehaviour
{
	[SerializeField]
	protected Vector2 speed;

	protected Vector2 init_speed;

	protected float offset_x = 0;
	protected float offset_y = 0;
	
	protected virtual void Start()
	{
		if( ((Renderer)GetComponent("Renderer")) == null){
			enabled = false;
		}
		
		//speedの初期値を決定
		init_speed = this.speed;
	}
	
	protected virtual void Update()
	{
		offset_x += (Time.deltaTime * speed.x / 100 * -1);
		// Example: a speed.x of 10 moves x by -0.1 per second, and on reaching -1, about ten
		// seconds later, x snaps back to 0.
		offset_y += (Time.deltaTime * speed.y / 100 * -1);

		//値が１を超えたら０に戻す。
		offset_x = ((offset_x >= 1f) || (offset_x <= -1f)) ? 0 : offset_x;
		offset_y = ((offset_y >= 1f) || (offset_y <= -1f)) ? 0 : offset_y;

		//Offsetする量を実際にVector2にして
		Vector2 texOffset = Vector2.right * offset_x + Vector2.up * offset_y;
		
		//TextureのRenderer操作して、動かしてる。
		((Renderer)GetComponent("Renderer")).material.SetTextureOffset("_MainTex", texOffset);
	}
}
