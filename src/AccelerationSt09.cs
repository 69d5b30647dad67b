/*
 * Drives the ball from device tilt every frame: tilt x sets sideways velocity (×4) and opposite
 * spin (×-3), and the shadow copies the ball's local x.
 */
using UnityEngine;

public class AccelerationSt09 : MonoBehaviour {

	public GameObject ball;
	public GameObject shadow;
	private Vector3 ballacc;
	
	void Update () {
		ballacc = Input.acceleration;
		ball.GetComponent<Rigidbody>().angularVelocity = new Vector3(0,0, ballacc.x * -3);
		ball.GetComponent<Rigidbody>().velocity=new Vector3(ballacc.x * 4,0,0);
		Vector3 ball_pos = ball.transform.localPosition;
		Vector3 shadow_pos = shadow.transform.localPosition;
		shadow.transform.localPosition=new Vector3(ball_pos.x,shadow_pos.y,shadow_pos.z);
}
}
