/*
 * Turns the first touch into OnMouseDown, OnMouseDrag and OnMouseUp messages to whatever object a
 * main-camera ray hits. A touch is ignored when it falls inside a rectangle registered through
 * addMask.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnTouch : MonoBehaviour {
	
	//Static Fields
	//-------------
	static List<Rect> masks = new List<Rect>();
	
	//Instance Fields
	//---------------
	Transform hitTransform;
	
	void Update () {
		bool mask = false;
		RaycastHit hit = new RaycastHit();
		
		if (Input.touchCount > 0) {
			int i = 0;
			Vector2 touchPos = Input.GetTouch(i).position;
			// Touch y counts from the bottom, so it is flipped to match the top-left GUI
			// rectangles used as masks.
			touchPos.y = Screen.height - touchPos.y;
			
			foreach (Rect mask_Box in masks) {
				if (mask_Box.Contains(touchPos)) {
					mask = true;
				}
			}
			if (!mask) {
				if (Input.GetTouch(i).phase.Equals(TouchPhase.Began)) {
					
					Ray touchRay = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
					
					if (Physics.Raycast(touchRay, out hit)) {
						hit.transform.gameObject.SendMessage("OnMouseDown");
						// Drag messages go to the object hit when the touch began, even after the
						// finger leaves it.
						hitTransform = hit.transform;
					}
				}
	
				if (Input.GetTouch(i).phase.Equals(TouchPhase.Ended)) {
					
					Ray touchRay = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
					
					if (Physics.Raycast(touchRay, out hit)) {
						hit.transform.gameObject.SendMessage("OnMouseUp");
						hitTransform = null;
					}
				}
				
				if (Input.GetTouch(i).phase.Equals(TouchPhase.Moved)) {
					if (hitTransform != null) {
						hitTransform.gameObject.SendMessage("OnMouseDrag");
					}
				}
			}
		}
		if (masks.Count > 0) {
			// Masks last for one Update, so callers must add them again every frame.
			masks.Clear();
		}
	}
	
	public static void addMask (Rect maskArea) {
		masks.Add(maskArea);
	}
}
