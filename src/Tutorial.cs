/*
 * Shows a fixed sequence of tutorial images with forward and back buttons that step index by one.
 * Start scales the inspector layout to the current screen: rectangles from a 1024x768 layout and
 * button positions from a 917x688 one. Landing on step 8, going either forward or back, sends the
 * black hole to its end position; any other step returns it if it is there. The stop button on the
 * last image disables this component, which ends its drawing.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	
	public Texture2D[] images;
	public Rect[] ImageRects;
	public Vector2[] ButtonPositions;	
	public Vector2[] BackButtonPositions;

	public GUIStyle ForwardButton;
	public GUIStyle BackButton;
	public GUIStyle StopButton;
	
	public Transform BlackHole;
	private BlackHoleMovement BHM;
	
	public int index = 0;
	
	void Start()
	{
		BHM = BlackHole.GetComponent<BlackHoleMovement> ();
		// Converts the first 27 image rects and forward positions, but only the first 9 back
		// positions, which are the ones steps 1 to 9 use.
		for (int i=0; i<27; i++)
		{
            print(i);
			ImageRects[i] = screenRelativeRect(ImageRects[i]);
			ButtonPositions[i] = screenRelativeVector2(ButtonPositions[i]);
			
			if (i<9)
				BackButtonPositions[i] = screenRelativeVector2(BackButtonPositions[i]);
		}
		
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(ImageRects[index], images[index]);
		if (index<(images.Length-1))
		{
			// Buttons are 6.5% of screen width wide and 5.5% of screen width tall, so they keep
			// their shape on any aspect ratio.
			if(GUI.Button(new Rect(ButtonPositions[index][0],ButtonPositions[index][1],Screen.width*0.065f,Screen.width*0.055f),"", ForwardButton))
			{				
				Next ();	

                // Next has already run, so this tests the step just entered.
                if (index == 8)
                {
                    BHM.MoveToEnd();
                }
                else if(BHM.isAtEnd)
                {
                    BHM.MoveToStart();
                }
            }
		}
		else if(index == images.Length-1)
		{
			if(GUI.Button(new Rect(ButtonPositions[index][0],ButtonPositions[index][1],Screen.width*0.065f,Screen.width*0.055f),"", StopButton))
			{
				Stop ();
			}		
		}		
		
		if (index>0 && index<10)
		{
			// Back buttons appear only on steps 1 to 9 and are stored one slot lower, so step 1
			// uses BackButtonPositions[0].
			if(GUI.Button(new Rect(BackButtonPositions[index-1][0],BackButtonPositions[index-1][1],Screen.width*0.065f,Screen.width*0.055f),"", BackButton))
			{
				Back ();	
                if (index == 8)
                {
                    BHM.MoveToEnd();
                }
                else if (BHM.isAtEnd)
                {
                    BHM.MoveToStart();
                }
			}	
		}

        if (index < 10)
        {
            // Passes a full-screen rect to OnTouch.addMask on every GUI pass during the first ten
            // steps.
            OnTouch.addMask(new Rect(0, 0, Screen.width, Screen.height));
        }

	}
	
	void Next()
	{
		index++;
	}
	
	void Back()
	{
		index--;
	}
	
	void Stop()
	{
		this.enabled = false;
	}
	
	Rect screenRelativeRect(Rect original)
	{
		// On a 2048x1536 screen, x 512 becomes 1024 and height 100 becomes 200.
		original.x = Screen.width * original.x/1024f;
		original.y = Screen.height * original.y/768f;		
		original.width = Screen.width * original.width/1024f;
		original.height = Screen.height * original.height/768f;		
		return original;
	}
	
	Vector2 screenRelativeVector2(Vector2 original)
	{		
		// Uses a different reference size from screenRelativeRect; on a 1834-wide screen, x 458.5
		// becomes 917.
		original.x = Screen.width * original.x/917f;
		original.y = Screen.height * original.y/688f;		
		return original;
	}
		
}
