/*
 * Loads hint boxes from an XML asset and shows each one while its trigger area is touched, keeping
 * it up while its countdown lasts. Start reads every box element, picks a background image from a
 * code and scales the view and trigger rectangles from the ScreenWidth by ScreenHeight design size
 * to the real screen. OnGUI always draws a HUD image but shows hints only when StateScript is
 * neither paused nor in its "Stop" play state. Showing the "Blackhole" hint pulls the black hole
 * to its end position; other hints, or none, send it back when it is there.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// One hint: text over an image in viewArea, shown while triggerArea is touched or while its timer
/// is still non-negative.
/// </summary>
class Box
{
	
	float MaxTime = 2f;
	/// <summary>
	/// Starts at -1, so a box stays hidden until first triggered. Draw then sets it to MaxTime, and
	/// countDown lowers it once a frame while the box is active.
	/// </summary>
	float time = -1f;
	private string ID;
	private Rect viewArea;
	private Rect triggerArea;
	private Texture2D image;
	private string text;
	private TextAnchor JustifyAnchor;
	
	public Box(string Id, Rect ViewArea, Rect TriggerArea, Texture2D Image, string Text, string Justify)
	{
		ID = Id;
		viewArea = ViewArea;
		triggerArea = TriggerArea;
		image = Image;
		// Underscores become the combining low line, which draws under the character before it.
		text = Text.Replace ("_", "\u0332");
		// The two-letter codes pick vertical U, M or B and horizontal L, C or R; any other code
		// centres the text.
		switch (Justify) {
		case "UL":
			JustifyAnchor = TextAnchor.UpperLeft;
			break;
		case "UC":
			JustifyAnchor = TextAnchor.UpperCenter;
			break;
		case "UR":
			JustifyAnchor = TextAnchor.UpperRight;
			break;
		case "ML":
			JustifyAnchor = TextAnchor.MiddleLeft;
			break;
		case "MC":
			JustifyAnchor = TextAnchor.MiddleCenter;
			break;
		case "MR":
			JustifyAnchor = TextAnchor.MiddleRight;
			break;
		case "BL":
			JustifyAnchor = TextAnchor.LowerLeft;
			break;
		case "BC":
			JustifyAnchor = TextAnchor.LowerCenter;
			break;
		case "BR":
			JustifyAnchor = TextAnchor.LowerRight;
			break;
		default:
			JustifyAnchor = TextAnchor.MiddleCenter;
			break;
		} 
	}
	
	public void Draw()
	{
		GUI.DrawTexture(viewArea, image);
		GUI.Box(viewArea, text);
		// Restarts the timer only once it has run out, so repeated draws while the box is visible
		// do not extend it.
		if (time<0)
		{
			time = MaxTime;	
		}	
	}
	
	public bool MouseOverTrigger()
	{
		if(Input.touchCount>0)
		{
			var touchPosition = Input.touches[0].position;
			// Touch y counts from the bottom and GUI rects from the top, so y is flipped before
			// the test. Only the first touch is checked.
			touchPosition.y = Screen.height-touchPosition.y;
			return triggerArea.Contains(touchPosition);
		}
		
		return false;

	}
	
	public string getID()
	{
		return ID;	
	}

    public GUISkin setJustify(GUISkin skin)
    {
        // Changes the shared skin's box alignment in place and returns the same skin, so each box
        // sets it just before drawing.
        skin.box.alignment = JustifyAnchor;
        return skin;
    }
	
	public void countDown()
	{
		time -= Time.deltaTime;	
		
	}
	public bool isOnTime()
	{
		return time>=0;
	}
}


public class TutorialOver : MonoBehaviour {
	
	
	public TextAsset tutorialXmlSource;
	public Texture2D[] images;
	public GUISkin skin;
	public Transform BlackHole;
	public Texture2D HUD_Tutorial;
	public float ScreenWidth;
	public float ScreenHeight;
	private XmlDocument tutorialXml = new XmlDocument() ;
	
	private Box[] boxes;

	private BlackHoleMovement BlackHoleScript;
	
	void Start()
	{
		tutorialXml.LoadXml(tutorialXmlSource.text);
		XmlNodeList nodes = tutorialXml.SelectNodes("//box");
		boxes = new Box[nodes.Count];
		Texture2D myImage;
		for(int i=0;i<nodes.Count;i++)
		{
			XmlAttributeCollection attributes = nodes[i].Attributes;
			// Attributes are read by position, not by name: 0 is the ID, 1 to 4 the view rect, 5
			// to 8 the trigger rect, 9 the image code and 10 the justify code. The XML must keep
			// that order.
			switch (attributes[9].Value)
			{
			// Codes 01 to 07 choose images 0 to 6; any other code also falls back to images[6].
			case "01":
				myImage = images[0];
				break;
			case "02":
				myImage = images[1];
				break;
			case "03":
				myImage = images[2];
				break;
			case "04":
				myImage = images[3];
				break;
			case "05":
				myImage = images[4];
				break;
			case "06":
				myImage = images[5];
				break;
			case "07":
				myImage = images[6];
				break;
			default:
				myImage = images[6];
				break;
			}
			// With ScreenWidth 1024 on a 2048-wide screen, an x of 100 becomes 200.
			Rect viewArea = new Rect(XmlConvert.ToInt32 (attributes[1].Value)*Screen.width/ScreenWidth,
			                         XmlConvert.ToInt32 (attributes[2].Value)*Screen.height/ScreenHeight, 
			                         XmlConvert.ToInt32 (attributes[3].Value)*Screen.width/ScreenWidth,
			                         XmlConvert.ToInt32 (attributes[4].Value)*Screen.height/ScreenHeight);
			Rect triggerArea = new Rect(XmlConvert.ToInt32 (attributes[5].Value)*Screen.width/ScreenWidth,
			                            XmlConvert.ToInt32 (attributes[6].Value)*Screen.height/ScreenHeight, 
			                            XmlConvert.ToInt32 (attributes[7].Value)*Screen.width/ScreenWidth,
			                            XmlConvert.ToInt32 (attributes[8].Value)*Screen.height/ScreenHeight);
			// The element's inner text becomes the hint text.
			boxes[i] = new Box(attributes[0].Value,viewArea, triggerArea, myImage, nodes[i].InnerText, attributes[10].Value);	

			BlackHoleScript = BlackHole.GetComponent<BlackHoleMovement>();
		}
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(Screen.width*0.72f,Screen.height*0.95f, Screen.width*0.16f,Screen.height*0.05f), HUD_Tutorial);
		
		if (StateScript.pause || StateScript.playString =="Stop")
		{
		}
		else
		{
			bool blackHoleHint = false;
			foreach (Box b in boxes) 
			{
				if (b.MouseOverTrigger() || b.isOnTime())
				{
					// The "New Planet" hint is drawn only while StateScript.getSelected() is true,
					// but its black hole handling and countdown still run.
					if ((StateScript.getSelected() && b.getID() == "New Planet")|| b.getID() != "New Planet") {
                        GUI.skin = b.setJustify(skin);
						b.Draw ();
					}
                    if (b.getID() == "Blackhole")
                    {
                        BlackHoleScript.MoveToEnd();
                        blackHoleHint = true;
                    }
                    else if (BlackHoleScript.isAtEnd && !blackHoleHint)
                    {
                        BlackHoleScript.MoveToStart();
                    }					
					// Counts down once a frame, in the repaint pass, while the box is active,
					// including while its trigger is held.
					if (Event.current.type == EventType.Repaint)
						b.countDown();
				}
                else if (BlackHoleScript.isAtEnd && !blackHoleHint)
                {
                    BlackHoleScript.MoveToStart();
                }
			
			}
		}
	}
}
