/*
 * Toggles an item bag: each OnBag call flips bagopen, plays every listed tween forward or in
 * reverse, and shows or hides the base object. The icon collider stays off for 0.1 seconds so taps
 * during the move are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemBag : MonoBehaviour {

	public GameObject bagbase;
	public UI2DSprite bagicon;
	public BoxCollider2D bagiconcol;

	public List<TweenPosition> items = new List<TweenPosition>();

	bool bagopen;

	public void OnBag () 
	{
		Debug.Log ("w");
		bagopen = !bagopen;
		bagiconcol.enabled = false;

		//bagopenか否かでアニメーションの挙動が異なる
		if(bagopen)
		{
			bagicon.enabled = false;
			//アイコンの表示を消す

			bagbase.SetActive (true);

			for(int i = 0;i < items.Count ; i++)
			{
				items[i].PlayForward ();
			}

			StartCoroutine (IBagMoveAfter());
		}
		else
		{
			bagicon.enabled = true;
			//アイコンの表示を付ける

			for(int i = 0;i < items.Count ; i++)
			{
				items[i].PlayReverse ();
			}

			StartCoroutine (IItemReverse());
		}
	}

	IEnumerator IBagMoveAfter()
	{
		yield return new WaitForSeconds (0.1f);
		//アイテムバッグの移動が終わるのを待つ

		bagiconcol.enabled = true;
	}

	IEnumerator IItemReverse()
	{
		yield return new WaitForSeconds (0.1f);

		// Hiding bagbase waits until the reverse tweens have had 0.1 seconds to move the items
		// back.
		bagbase.SetActive (false);
		bagiconcol.enabled = true;
	}
}
