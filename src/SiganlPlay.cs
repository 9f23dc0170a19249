/*
 * Plays three audio sources while the mouse is held on this object. Dragging maps cursor x to a
 * shared pitch and cursor y to a blend of the three volumes, and copies those values into
 * ShowWave's statics for drawing. Releasing the mouse stops the audio and zeroes the statics.
 */
using UnityEngine;

public class SiganlPlay : MonoBehaviour {

	AudioSource[] Audio;
	public Material mat;

	public float volume = .5f;
	// Use this for initialization
	void Start () {
		// Component order matters: index 0 takes the saw weight, 1 the sine weight and 2 the
		// square weight.
		Audio = GetComponents<AudioSource>();
	}
	void OnMouseDown(){

		Audio[0].Play();
		Audio[1].Play();
		Audio[2].Play();
	}
	void OnMouseUp(){
		Audio[0].Stop ();
		Audio[1].Stop ();
		Audio[2].Stop ();
		ShowWave.volumeSaw = 0;
		ShowWave.volumeSine = 0;
		ShowWave.volumeSquare = 0;
		ShowWave.pitch = 0;
	}
	void OnMouseDrag(){
		Vector3 pos = Input.mousePosition;
		// Converts screen pixels to the range -1 to 1 on both axes.
		pos.x = 2*pos.x / Screen.width - 1;
		pos.y = 2* pos.y / Screen.height - 1;

		if(pos.x<=1 && pos.x>=-1 && pos.y <=1 && pos.y>=-1){
			// Pitch runs from 0.5 at the left edge to 2 at the right edge.
			float pitch = Mathf.Pow(2 , pos.x);
		
			// At the top saw is 1, at the bottom square is 1, and at the centre sine is 1. Weights
			// can go negative: at y = 0.5, square is -0.5 while sine and saw are each 0.5.
			float volumeSquare = -pos.y;
			float volumeSine = 1 - Mathf.Abs(pos.y);
			float volumeSaw = pos.y;

			Audio[0].volume = volumeSaw*volume;
			Audio[0].pitch = pitch;
			Audio[1].volume = volumeSine*volume;
			Audio[1].pitch = pitch;
			Audio[2].volume = volumeSquare*volume;
			Audio[2].pitch = pitch;

			ShowWave.volumeSaw = volumeSaw;
			ShowWave.volumeSine = volumeSine;
			ShowWave.volumeSquare = volumeSquare;
			ShowWave.pitch = pitch;
		}
	}

}
