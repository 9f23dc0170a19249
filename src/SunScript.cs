/*
 * Controls one star: a short tap toggles looping playback of its planets' sounds, while a longer
 * drag moves the star, and dropping it inside the black hole deletes the star, its planets and its
 * file through StateScript. Playback timing lives in shared StateScript fields. Update advances
 * playTime, wraps it after playLength times rotations and then applies Fade, so the fade-in
 * repeats on every cycle. The black hole moves to its end position when the star is pressed and
 * back to its start when it is released. Touch input is acted on only while StateScript.playString
 * is "Play".
 */
using UnityEngine;

public class SunScript : MonoBehaviour {
    public int numberOfPlanets;

    /// <summary>
    /// Seconds the pointer has been held on this star in OnMouseDrag. Below 0.5 a release counts as
    /// a tap; at 0.5 or more it counts as a drag. OnMouseUp resets it to zero.
    /// </summary>
    private float dragDelay;
    /// <summary>
    /// Awake fills each of the first seven slots that is still null with a new Orbit carrying its
    /// slot index.
    /// </summary>
    public Orbit[] orbits = new Orbit[7];
    public float angle = 10f;

	// Use this for initialization
	private void Awake () {
		for (int i = 0; i<orbits.Length; i++)
        {
            if (orbits[i]==null)
            {
                orbits[i] = new Orbit(null, i);
            }
        }
	}
	
	// Update is called once per frame
	private void Update () {

        if(StateScript.playing)
        {
            StateScript.playTime += Time.deltaTime;

            // Wraps the shared clock after a full pass. For example, playLength 4 and rotations 3
            // wrap at 12 seconds.
            if (StateScript.playTime >= StateScript.playLength*StateScript.rotations)
            {
                StateScript.playTime = 0;
            }

            Fade();
        }

        transform.FindChild("Star_Object").Rotate(Vector3.up, angle * Time.deltaTime);

        // Watch for odd click and drag behaviour
        if (dragDelay > 0 && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended)
        {
            // A touch that ends while dragDelay is counting is treated as a release, so the tap or
            // drop logic and the reset of dragDelay run even without a mouse-up event.
            OnMouseUp();
        }

    }

    void OnMouseDown()
    {
        if (StateScript.playString == "Play")
        {
            StateScript.BlackHole.GetComponent<BlackHoleMovement>().MoveToEnd();
        }
    }

    void OnMouseDrag()
    {
        if (StateScript.playString == "Play")
        {
            // The star follows the pointer only after half a second of holding, and never during
            // the tutorial. A playing system is stopped first, so its planets are reset before the
            // move.
            if (dragDelay >= 0.5 && !StateScript.tutorial)
            {
                if (StateScript.playing == true)
                {
                    Stop();
                }
                var temp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Z is forced to 0 so the star stays on the scene plane whatever the camera depth.
                transform.position = new Vector3(temp.x, temp.y, 0);
            }
            dragDelay += Time.deltaTime;
        }
    }

    void OnMouseUp()
    {
        if (StateScript.playString == "Play")
        {
            if (dragDelay < 0.5)
            {
                if (StateScript.playing == true)
                {
                    Stop();
                }
                else
                {
                    Play();
                }
            }
            else
            {
                // Records this star's name in the shared state before the drop test, so
                // StateScript names this system when DeleteFile runs.
                StateScript.systemName = transform.name;
                Transform BlackHole = StateScript.BlackHole.FindChild("BlackHole");
                // The drop counts as inside when StateScript.abs of the offset is under half the
                // black hole's x scale; a scale of 4 means within 2 units.
                if (StateScript.abs(transform.position - BlackHole.position) < BlackHole.localScale.x / 2)
                {
                    Delete();
                    StateScript.DeleteFile();
                }

            }
            dragDelay = 0;

            // Runs after every tap or drag release and undoes the MoveToEnd from OnMouseDown.
            StateScript.BlackHole.GetComponent<BlackHoleMovement>().MoveToStart();
        }
    }

    /// <summary>
    /// Sets the shared playing flag, then starts every assigned planet's audio with looping on.
    /// Volume is left to Fade on later frames.
    /// </summary>
    public void Play()
    {
        StateScript.playing = true;
        for(int i = 0; i<orbits.Length; i++)
        {
            if (orbits[i].assigned)
            {
                orbits[i].getPlanet().audio.loop = true;
                orbits[i].getPlanet().audio.Play();
            }
        }
    }

    /// <summary>
    /// Clears the shared flag and clock, silences each assigned planet and puts it back on a line
    /// to the star's right, 2 + (1+i)*3 units away: slot 0 at 5, slot 1 at 8, slot 6 at 23.
    /// </summary>
    public void Stop()
    {
        StateScript.playing = false;
        StateScript.playTime = 0;
        for (int i = 0; i < orbits.Length; i++)
        {
            if (orbits[i].assigned)
            {
                orbits[i].getPlanet().audio.Stop();
                orbits[i].getPlanet().audio.loop = false;
                orbits[i].getPlanet().transform.eulerAngles = Vector3.zero;
                orbits[i].getPlanet().transform.position = transform.position + new Vector3(2 + (1+i)*3, 0, 0);
            }
        }
    }

    public void Delete()
    {
        // Stop runs first, so planets are silenced and reset before each PlanetScript.Delete and
        // the star's own Destroy.
        Stop();
        for (int i = 0; i < orbits.Length; i++)
        {
            if (orbits[i] != null)
            {
                if (orbits[i].assigned)
                {
                    orbits[i].getPlanet().GetComponent<PlanetScript>().Delete();
                }
            }
        }
        Destroy(transform.gameObject);
    }

    /// <summary>
    /// Sets each assigned planet's volume from its baseVolume and playTime, ramping linearly over
    /// the first tenth of playLength. With playLength 10 and baseVolume 0.8, the volume is 0.4 at
    /// playTime 0.5 and 0.8 from 1.0 on.
    /// </summary>
    void Fade()
    {
        foreach (Orbit o in orbits)
        {
            if (o.assigned)
            {
                float volume = o.getPlanet().GetComponent<PlanetScript>().baseVolume;
                if (StateScript.fadeIn && StateScript.playTime <= StateScript.playLength * 0.1)
                {
                    o.getPlanet().audio.volume = (StateScript.playTime * 10 *volume / StateScript.playLength);
                }
                else if (o.getPlanet().audio.volume != volume)
                {
                    o.getPlanet().audio.volume = volume;
                }
                // This is checked after the fade-in branch, so in the last tenth of a playLength
                // before the wrap the fade-out value overrides the base volume set above.
                if (StateScript.fadeOut && StateScript.playTime >= StateScript.playLength * (StateScript.rotations - 0.1))
                {
                    o.getPlanet().audio.volume = (10 *volume* (StateScript.playLength * StateScript.rotations - StateScript.playTime) / StateScript.playLength);
                }
            }
        }

    }
}
