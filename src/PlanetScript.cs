/*
 * Controls one draggable sound body. While play is on and it holds an orbit index, it circles its
 * parent star. While stopped, a short tap toggles its clip and a longer drag moves it. Dropping it
 * calls changeOrbit, which swaps it with an orbit's occupant, or for a body not yet in orbit
 * places a half-size copy in the first free orbit and destroys the dragged original. orbit stays
 * -1 until a slot assigns it, and the star's SunScript orbits and StateScript hold the shared
 * state.
 */
using UnityEngine;

public class PlanetScript : MonoBehaviour {

	public float baseVolume = 1.0f;

	private Vector3 pos;
	private Transform parent;
	/// <summary>
	/// Seconds of dragging. Past 0.2, a release counts as a drop; otherwise it is a tap.
	/// </summary>
	private float dragDelay;
	private int orbit = -1;

	void Start () {
		pos = this.transform.position;

		//shallow copy of material in trail
		Material newMat = new Material(this.transform.GetComponent<TrailRenderer>().material);
		// Each body gets its own trail material carrying its own texture, so every trail matches
		// its body.
		newMat.mainTexture = this.transform.renderer.material.mainTexture;
		this.transform.GetComponent<TrailRenderer>().material = newMat;
	}

	void Update () {
		if (StateScript.playing && orbit >= 0) { //prevent planet from moving unless specifically in orbit state, and not being dragged
			// A trail time of 2 while orbiting and 0 otherwise keeps the trail hidden when the
			// body is not circling.
			if (this.transform.GetComponent<TrailRenderer>().time == 0) {
				this.transform.GetComponent<TrailRenderer>().time = 2;
			}
			// One turn per clip length rounded to whole seconds: a 3.6 s clip gives 360/4 = 90
			// degrees per second.
			this.transform.RotateAround(this.transform.parent.position, Vector3.forward, 360*Time.deltaTime/Mathf.Round(this.transform.audio.clip.length));
		} else if (this.transform.GetComponent<TrailRenderer>().time != 0) {
			this.transform.GetComponent<TrailRenderer>().time = 0;
		}
		
		if ( !this.transform.parent ) {
			if (this.transform.localScale.x < 2.5f  &&  Input.touchCount == 0) {
				//planet was released before the transparency effects were complete. animations will be wonky, due to jiggering noise being removed (from Input.touchCount == 0)
				Debug.Log (this.parent);
				Debug.Log (this.transform.parent);
				Debug.Log (this.orbit);
				OnMouseUp();
			}
		}
	}
	
	void OnMouseDown () {
		if (StateScript.playString == "Play") {
			StateScript.BlackHole.GetComponent<BlackHoleMovement>().MoveToEnd();
		}
		StateScript.setSelection (this.transform, orbit);
	}
	
	void OnMouseDrag () {
		if (!StateScript.playing) {
			dragDelay += Time.deltaTime;
			if (dragDelay > 0.2) {
				// Scale 0.5 marks a copy that changeOrbit placed, and it is kept; any other scale
				// is reset to one.
				if (this.transform.localScale.x != 0.5f) {
					this.transform.localScale = Vector3.one;
				}
				if( !StateScript.playing ) {
					// Only after 0.2 s of dragging does the body leave its parent and follow the
					// pointer in the z = 0 plane.
					this.transform.parent = null;
					Vector3 tempo = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					this.transform.position = new Vector3(tempo.x, tempo.y, 0);
				}
				if (this.transform.audio.isPlaying) {
					this.transform.audio.Stop();
				}
			}
		}
	}
	
	void OnMouseUp () {
		if ( !StateScript.playing ) {
			if (dragDelay > 0.2) {
				if( !StateScript.playing ) {
					if (this.parent == null) {
						this.transform.parent = StateScript.Star.transform;
						this.parent = this.transform.parent;
						changeOrbit(0);
					} else {
						this.transform.parent = this.parent;
						
						// The orbit number comes from distance to the star in steps of 3 units,
						// clamped to 1 through orbits.Length. A distance of 7.5 gives 2, which is
						// index 1.
						int newOrbit = (int)(StateScript.abs(this.transform.position - this.transform.parent.position)/3);
						if (newOrbit < 1) { newOrbit = 1;}
						if (newOrbit > this.transform.parent.GetComponent<SunScript>().orbits.Length) {
							newOrbit = this.transform.parent.GetComponent<SunScript>().orbits.Length;
						}
						
						Vector3 position = this.transform.position;
						Transform BlackHoleBHole = StateScript.BlackHole.FindChild("BlackHole");
						// Only a body already in orbit is deleted by the black hole; a fresh body
						// goes to changeOrbit instead.
						if ( (position - BlackHoleBHole.position).magnitude < BlackHoleBHole.localScale.x && orbit >= 0 ) {
							//planet being placed in Black Hole
							this.Delete();
						} else {
							changeOrbit(newOrbit - 1);
						}
					}
				}
			} else {
				// A tap stops the selected body's clip, then toggles this one's.
				if (StateScript.getSelected() != null) {
					StateScript.getSelected().audio.Stop();
				}
				if (this.transform.audio.isPlaying) {
					this.transform.audio.Stop();
				} else {
					this.transform.audio.Play();
				}
			}
			dragDelay = 0;
			// Runs on every release while stopped, undoing the black hole move made on press.
			StateScript.BlackHole.GetComponent<BlackHoleMovement>().MoveToStart();
		}
	}
	
	public void changeOrbit (int newOrbit) {
		//I can't identify planets, so I can only count on their parent and their oldOrbit index
		if (this.orbit >= 0) {
			//adding from an orbit
			SunScript sun = this.transform.parent.GetComponent<SunScript>();
			// The old slot is freed first so that a swapped occupant can move into it.
			sun.orbits[this.orbit].unSetPlanet();
			
			//Detect if collisions with current planet
			if (sun.orbits[newOrbit].assigned) {
				// The occupant moves to this body's old orbit through the same method, which swaps
				// the two.
				sun.orbits[newOrbit].getPlanet().GetComponent<PlanetScript>().changeOrbit(orbit);
			}
			
			//Move to new orbit and set new number
			sun.orbits[newOrbit].setPlanet(this.gameObject);
		} else {
			//adding to an orbit
			SunScript sun = this.transform.parent.GetComponent<SunScript>();
			// A fresh body is cloned at half size under the star; the dragged original goes back
			// to its start position and is destroyed.
			Transform planet = Instantiate(this.transform) as Transform;
			planet.name = this.transform.name;
			planet.parent = this.transform.parent;
			planet.localScale = Vector3.one * 0.5f;
			
			// Takes the first free slot at or after the requested one. With slots 0 and 1 taken
			// and four in all, it takes index 2.
			while (newOrbit < sun.orbits.Length && sun.orbits[newOrbit].assigned) {
				newOrbit++;
			}
			
			if (newOrbit < sun.orbits.Length) {
				sun.numberOfPlanets++;
				sun.orbits[newOrbit].setPlanet(planet.gameObject);
				StateScript.calculatePlayLength(this.audio);
			} else {
				//planet reaches the black hole and gets destroyed
				Destroy(planet.gameObject);
			}
			
			this.transform.parent = null;
			this.transform.position = pos;
			Destroy(this.gameObject);
		}
	}
	
	public void setOrbitValue (int val) {
		this.orbit = val;
	}
	
	public void setParent () {
		this.parent = this.transform.parent;
	}
	
	public void Delete () {
		SunScript sun = this.transform.parent.GetComponent<SunScript>();
		sun.orbits[orbit].unSetPlanet();
		sun.numberOfPlanets--;
		// The play length is rebuilt from all remaining bodies rather than adjusted.
		StateScript.calculatePlayLengthFull();
		Destroy(this.gameObject);
	}

	public void addVolume (float volume) {
		baseVolume += volume;
		// Clamps to the 0 to 1 range: 0.8 plus 0.5 gives 1.
		if (baseVolume > 1) {
			baseVolume = 1;
		} if (baseVolume < 0) {
			baseVolume = 0;
		}
		this.audio.volume = baseVolume;
	} 
}
