/*
 * Fades a full-screen texture from black up to mid-grey during the first second, holds it there,
 * fades it back to black between 5 and 6 seconds, then loads scene 1.
 */
using UnityEngine;

public class Splash_Screen_Script : MonoBehaviour
{
    private GUITexture backgroundTexture; // Texture for background

    void Awake()
    {
        // Uses the second child of this object.
        backgroundTexture = transform.GetChild(1).GetComponent<GUITexture>();

        float bgWidth = Screen.width;
        float bgHeight = Screen.height;

        // Swaps the sides so the inset width is always the larger screen side.
        if (Screen.width < Screen.height)
        {
            bgWidth = Screen.height;
            bgHeight = Screen.width;
        }

        backgroundTexture.color = Color.black;
        backgroundTexture.pixelInset = new Rect(-bgWidth / 2, -bgHeight / 2, bgWidth, bgHeight);
    }
    private void Update()
    {
    	    float waveIn = 0.5f;
    	    
    	    if(Time.time <= 1.0f)
    	    {
    	    	waveIn = 0.5f*Mathf.Sin((Mathf.PI*Time.time)/2);
    	    }		
    	    else if(Time.time >= 5.0f)
    	    {
    	    	// At t = 5, sin(π/2) = 1 gives 0.5; at t = 6, sin(π) = 0 gives black.
    	    	waveIn = 0.5f*Mathf.Sin((Mathf.PI*(Time.time-4.0f))/2);
    	    }
	
    	backgroundTexture.color = new Color(waveIn, waveIn, waveIn);
		
    	// Time.time counts from application start, not from when this scene loads.
    	if(Time.time >= 6.0f)
    	{
    		Application.LoadLevel(1);
    	}
    }
}
