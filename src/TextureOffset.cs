/*
 * Scrolls the renderer's main texture offset by speed, one step each time Run is called. Callers
 * can swap speed and later restore the value it had at Start.
 */
using UnityEngine;

public class TextureOffset : MonoBehaviour
{
	public Vector2 speed;

	private Vector2 init_speed;
	private float offset_x;
	private float offset_y;
	
	void Start()
	{
		if (GetComponent<Renderer>() == null)
			enabled = false;
		init_speed = speed;
	}
	
	public void Run()
	{
		// Speed is divided by 100 and negated: speed.x 50 over a 0.02 s frame moves the offset by
		// -0.01.
		offset_x += Time.deltaTime * speed.x/100  * -1;
		offset_y += Time.deltaTime * speed.y/100  * -1;
		
		// Reaching ±1 resets the offset to 0.
		offset_x = (offset_x >=1f || offset_x <= -1f) ? 0f : offset_x;
		offset_y = (offset_y >=1f  || offset_y <= -1f ) ? 0f : offset_y;
		//注意：正負判定がないので滑らかにはならない　staticになる　手動でやって下さい。
		var offset = Vector2.right * offset_x + Vector2.up * offset_y;
		
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex",  offset );
	}
	
	public void SetSpeed(Vector2 arg_speed)
	{
		speed = arg_speed;
	}
	
	public void InitSpeed()
	{
		speed = init_speed;
	}
}
