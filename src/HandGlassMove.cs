/*
 * Lets the player drag a glass object with the pointer, but only once the manager's item state
 * holds "Item1". OnTap begins the drag and shows the glass, and OnDrag moves it within the box
 * between two target points. OnRelease returns it to where Start found it and hides it, and the
 * isdrag flag keeps OnDrag idle outside a drag.
 */
using UnityEngine;
using System.Collections.Generic;

public class HandGlassMove : MonoBehaviour {

	public Manager02 mana;
	[SerializeField]GameObject glass;

	private bool isdrag;
	private Vector3 restpoint, tappoint, offset;
	[SerializeField]List<Transform> targets = new List<Transform>();


	public void Start(){
		// Recorded once: OnRelease puts the glass back here, and OnDrag takes its z from it.
		restpoint = glass.transform.position;
	}
		

	public void OnTap(){

		if(isdrag){
			return;
		}

		tappoint = Input.mousePosition;
		offset = glass.transform.position - tappoint;

		if(mana.item.item_state.Contains("Item1")){
			isdrag = true;
			glass.transform.position = tappoint;
			glass.SetActive (true);
		}
	}


	public void OnDrag(){
		
		if (!isdrag) return;

		Vector3 pos = Input.mousePosition;
		pos.z = restpoint.z;

		// Clamps the glass to the box whose lower-left corner is targets[0] and upper-right corner
		// is targets[1]. With corners (0,0) and (100,50), a pointer at (120,70) ends at (100,50).
		if(pos.x <= targets[0].position.x){
			pos.x = targets[0].position.x;

			if(pos.y <= targets[0].position.y){
				pos.y = targets[0].position.y;
			}else if(pos.y >= targets[1].position.y){
				pos.y = targets[1].position.y;
			}
		}else if(pos.x >= targets[1].position.x){
			pos.x = targets[1].position.x;
			
			if(pos.y <= targets[0].position.y){
				pos.y = targets[0].position.y;
			}else if(pos.y >= targets[1].position.y){
				pos.y = targets[1].position.y;
			} 
		}else if(pos.y <=targets[0].position.y){
			pos.y = targets[0].position.y;

			if(pos.x <= targets[0].position.x){
				pos.x = targets[0].position.x;
			}else if(pos.x >= targets[1].position.x){
				pos.x = targets[1].position.x;
			}
		}else if(pos.y >= targets[1].position.y){
			pos.y = targets[1].position.y;

			if(pos.x <= targets[0].position.x){
				pos.x = targets[0].position.x;
			}else if(pos.x >= targets[1].position.x){
				pos.x = targets[1].position.x;
			}
		}
		glass.transform.position = pos;  
	}


	public void OnRelease(){

		glass.transform.position = restpoint;
		isdrag = false;
		glass.SetActive (false);
	}
}
