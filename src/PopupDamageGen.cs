/*
 * Shows floating text popups built from pooled NumberTextScript objects, with at most 20 running
 * at once as tracked by count. In per-character mode each character gets its own object, spawned
 * 0.03 s apart and placed right of the first; otherwise one scaled object holds the whole text.
 * After a 0.1 s pause the first object rises while every object fades over 0.5 s, then all return
 * to the pool and count drops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupDamageGen : BaseObject
{
	[SerializeField]
	private GameObject textobj;
	
	private int count = 0;
	
	private bool loop = true;
	
	public void Init()
	{
		count = 0;
	}
	
	public void Popup (Vector2 screenpos, string text, bool onestr = true, float scale = 1)
	{
		// A call made while 20 popups are running is dropped without any notice.
		if (count < 20) {
			count ++;
			StartCoroutine (Execute (screenpos, text, onestr, scale));
		}
	}
	
	private IEnumerator Execute (Vector2 screenpos, string text, bool onestr, float scale)
	{
		List<NumberTextScript> texts = new List<NumberTextScript>();

		Transform target = null;
		if (onestr) {
			for (int i=0; i<text.Length; ++i) {
				NumberTextScript obj = ObjectPool.GetGameObject (textobj).GetComponent<NumberTextScript> ();
				Vector3 point = Vector3.zero;
				if (i == 0) {
					target = obj.CacheTransform;
					obj.SetTransForm (CacheTransform, screenpos);
				} else {
					// Each later character is offset from the first by its index times Width, so
					// the third character (i = 2) sits two widths to the right.
					obj.SetTransForm (target, point + (Vector3.right * obj.Width * i));
				}
				obj.Text = text [i].ToString ();
				texts.Add (obj);
				yield return new WaitForSeconds (0.03f);
			}
			// Per-character mode waits here until every object reports IsFinish before the rise
			// begins.
			while (!texts.TrueForAll(t => t.IsFinish)) {
				yield return null;
			}
		} else {
			NumberTextScript obj = ObjectPool.GetGameObject (textobj).GetComponent<NumberTextScript> ();
			obj.SetTransForm (CacheTransform, Vector3.zero);
			Vector3 tempscale = Vector3.one * scale;
			tempscale.z = 1;
			obj.LocalScale = tempscale;
			obj.Text = text;
			texts.Add (obj);
		}
		yield return new WaitForSeconds (0.1f);
		float starttime = Time.timeSinceLevelLoad;
		float interval = 0.5f;
		float diff = Time.timeSinceLevelLoad - starttime;
		Vector3 targetpos = texts[0].LocalPosition + (Vector3.up * 256);
		float dist = Vector3.Distance (targetpos, texts[0].LocalPosition);
		while (diff <= interval) {
			texts[0].LocalPosition += Vector3.up * Time.deltaTime * dist;
			float distance = Vector3.Distance (targetpos, texts[0].LocalPosition);
			// distance / dist is the fraction of the 256-unit climb still left. Time and alpha
			// update only while at least 35 % remains; at dist units per second the text covers
			// about half the climb in the 0.5 s interval.
			if (distance / dist >= 0.35f) {
					diff = Time.timeSinceLevelLoad - starttime;
				for (int i=0; i<texts.Count; ++i) {
					float alpha = Mathf.Lerp (1, 0, diff / interval);
					texts [i].Alpha = alpha;
				}
			}
			
			
				
			yield return null;
		}
		
		for (int i=0; i<texts.Count; ++i) {
			ObjectPool.ReleaseGameObject (texts[i].CacheGameObject, false);
			if( i >= 1 ){
				texts[i].Parent = CacheTransform;
			}
		}
		texts.Clear ();
		// The guard keeps count from going below zero if Init reset it while this popup was
		// running.
		if (count > 0) {
			count--;
		}
	}
}
