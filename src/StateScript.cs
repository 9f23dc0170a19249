/*
 * Runs the editing and playback screen for a star system of looping audio planets. It loads the
 * galaxy's save index and a bundled music catalog into two Scroll_Menu lists, draws the HUD on
 * every OnGUI pass, and turns clicks into planet previews, saves, loads, list reordering and
 * playback. Each system is written as its own XML file in the galaxy folder, and Saves.xml holds
 * the ordered list of names that feeds both the save menu and the playback order. Much of the
 * state is static, so other scripts can call Save, Load, setSelection and calculatePlayLength
 * without holding a reference. Playback chains the saved systems with Invoke, and StopPlayback
 * reloads the system that was open when play started.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System;


public class StateScript : MonoBehaviour {

	/// <summary>
	/// Read here to block menu edits and list reordering. This class sets it false in goToMainMenu
	/// and nowhere sets it true.
	/// </summary>
	public static bool playing = false;
	/// <summary>
	/// Also serves as the mode flag. "Play" means the editing HUD is shown; "Stop" means playback
	/// is running and touch gestures steer the camera. It is compared as text everywhere, so the
	/// exact strings matter.
	/// </summary>
	public static string playString = "Play";
	public static bool pause = false;
	/// <summary>
	/// While false, catalog items at index 10 and above are drawn with a lock, and clicking one
	/// starts a purchase instead of creating a planet. HasPayed sets it.
	/// </summary>
	public static bool Payed = false;
	/// <summary>
	/// "Star" or an empty string means an unsaved default system. Save swaps it for the first free
	/// Star_N name, and Load treats it as a fresh empty star.
	/// </summary>
	public static string systemName = "Star";
	/// <summary>
	/// Subfolder under the persistent data path that holds this galaxy's Saves.xml and system
	/// files.
	/// </summary>
	public static string galaxyName = string.Empty;
	/// <summary>
	/// In-memory copy of Saves.xml. The order of its root's children is both the save menu order
	/// and the playback order, so every change is written straight back to disk.
	/// </summary>
	public static XmlDocument currentSaves = new XmlDocument();
	
	/// <summary>
	/// Captured when play starts so StopPlayback can reload the system being edited.
	/// </summary>
	private string startSystemName;

	//GameObject being interacted with
	private static Transform selected;
	private static string selectedName;
	private static int selectedIndex;
	public static GameObject Star;
	public static Transform BlackHole;


	/// <summary>
	/// Text asset read from Resources in Awake and parsed into musicXml, the catalog of styles and
	/// samples.
	/// </summary>
	private static TextAsset musicSource;
	/// <summary>
	/// Last single-finger touch position, used to get the drag delta in each Moved phase.
	/// </summary>
	private Vector3 lastMouse;
	/// <summary>
	/// Squared pixel distance between two fingers at the last pinch step.
	/// </summary>
	private float lastTouchDist;

	private static XmlDocument musicXml = new XmlDocument();
	/// <summary>
	/// Position of the open system among the root's save children, used by the reorder arrows.
	/// </summary>
	private static int currentSaveIndex = 0;
	/// <summary>
	/// Index of the next save playSequence will load. StopPlayback resets it to 0.
	/// </summary>
	private int playIndex;
	

	/// <summary>
	/// Holds save_menu.readMouse() from the current GUI pass, which is negative when nothing was
	/// clicked. It is assigned inside the if condition in OnGUI.
	/// </summary>
	public static int saveIndex = -1;
	/// <summary>
	/// Common loop length, in whole seconds, that every planet's clip fits into. It starts at 1
	/// because the fit step in calculatePlayLength takes remainders by it.
	/// </summary>
	public static int playLength = 1; // in seconds
	public static bool fadeIn = false;
	public static bool fadeOut = false;
	/// <summary>
	/// Divided by playLength * rotations to give the fill ratio of the progress bar and the star's
	/// colour shift.
	/// </summary>
	public static float playTime = 0; // also in seconds
	public static bool sfx = true;
	/// <summary>
	/// Loop count, kept between 1 and 20 by the properties buttons and saved as the Loops
	/// attribute.
	/// </summary>
	public static int rotations = 1;

	public GUISkin menuSkin;

	/// <summary>
	/// Preview planet shown at (12, 5.5, 0) at scale 2.5. Update turns the halo light on and off to
	/// follow it.
	/// </summary>
	private static GameObject newPlanet;
	public static AudioClip click;
	public static AudioClip Chime;

	//on the go music changing variables
	private float playingAngleTheta;
	/// <summary>
	/// Horizontal camera angle built up the same way. It defines the axis the vertical drag rotates
	/// around.
	/// </summary>
	private float playingAnglePhi;

	public Transform main_light;
	

	//GUI Components AND GUI stuff
	private Texture2D backButton;
	private Texture2D progressBar;
	private bool drawProgressBar;
	public int boxWidthPercent = 20;
	public int boxHeightPercent = 30;
	private float planet_menu_position;
	public Transform explosion;
	public Texture2D favSelect;
	public Texture2D favUnselect;
	public static bool tutorial = false;

	public GUIStyle buttonStyle;
	public GUIStyle PlayButtonStyle;
	public GUIStyle StopButtonStyle;
	public GUIStyle MenuButtonStyle;
	public GUIStyle NewButtonStyle;
	public GUIStyle SaveButtonStyle;
	public GUIStyle DrawButtonStyle;
	public Texture2D HUD_Border;
	public Texture2D HUD_Properties;
	public Texture2D HUD_BackButton;
	public Texture2D HUD_SavesArrows;
	public Texture2D HUD_Properties_Name;
	public Texture2D HUD_Properties_Name_Planet;
	public Texture2D HUD_Properties_Time;
	public Texture2D HUD_Properties_Other;
	public Texture2D HUD_Lock;
	public GameObject planetHalo;
	/// <summary>
	/// Debounce for menu clicks. It goes false once a click acts and comes back true on a pass
	/// where save_menu reports no click, so one press does not fire on every frame.
	/// </summary>
	private bool menuBlock = true;
	public int menuCoeficiant = 10;
	/// <summary>
	/// Right-side catalog strip. Its size comes from Screen dimensions read when the component is
	/// constructed, not when it is drawn.
	/// </summary>
	private Scroll_Menu planet_menu = new Scroll_Menu((int)(Screen.width * 0.91f),
	                                                   (int)(Screen.height * 0.05f),
													   (int)(Screen.width * 0.082f),
													   (int)(Screen.height * 0.95f),
													   true,
													   true);
	/// <summary>
	/// Left-side list of saved systems, with text labels turned on in Awake.
	/// </summary>
	private Scroll_Menu save_menu = new Scroll_Menu((int)(Screen.width * 0.015f),
	                                                (int)(Screen.height * 0.391f),
													(int)(Screen.width * 0.082f),
	                                                (int)(Screen.height * 0.447f),
													false,
													true);

	private Vector2 propertiesPosition;
	private Vector2 propertiesOffset;
	/// <summary>
	/// Toggled by the menu button to show the SFX and Main Menu popup.
	/// </summary>
	private bool showMenu = false;


	/// <summary>
	/// Requires galaxyName to be set before this scene loads, because both load paths are built
	/// from it.
	/// </summary>
	void Awake () 
	{
		Star = GameObject.FindGameObjectWithTag("Star");
		// With a null resolver, loading Saves.xml does not fetch external DTDs or entities.
		currentSaves.XmlResolver = null;
		currentSaves.Load(Application.persistentDataPath + "/Saves/" + galaxyName + "/Saves.xml");
		musicSource = Resources.Load("MusicXml") as TextAsset;
		musicXml.LoadXml(musicSource.text);
		// The catalog opens at the style level. OnGUI's switch maps style indices 0–6 to category
		// node paths.
		planet_menu.setXmlFile(musicXml, "//Styles//Style");
		planet_menu.setIconHeightScale(0.803f);
		planet_menu.setItemGap((int)(Screen.height * 0.031f));
		save_menu.setXmlFile(currentSaves, "//save");
		save_menu.setIconHeightScale(1.245f);
		save_menu.setItemGap((int)(Screen.width * 0.014f));
		save_menu.useText(true);
		propertiesPosition = new Vector2(Screen.width * 0.73f, 0);

		setCameraOrth();
	}
	
	// Use this for initialization
	void Start () {
		// The click clip goes on the main camera's AudioSource. The back button plays it when sfx
		// is on.
		click = Resources.Load("Music/SFX/DS_Sounds_ButtonPress") as AudioClip;
		Camera.mainCamera.audio.clip = click;
		progressBar = Resources.Load("HUD/Bar") as Texture2D;
		BlackHole = GameObject.Find("Black_Hole").transform;
		if(tutorial)
		{
			transform.GetComponent<TutorialOver>().enabled = true;
			transform.GetComponent<Tutorial>().enabled = true;
		}
		planetHalo.light.enabled = false;
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The halo is lit only while a preview planet exists at full 2.5 scale. The else branch
		// turns it off otherwise.
		if(newPlanet && !planetHalo.light.enabled)
		{
			if(newPlanet.transform.localScale.x >= 2.5f)
			{
				planetHalo.light.enabled = true;
			}
		}
		else if(!newPlanet || newPlanet.transform.localScale.x < 2.5f)
		{
			if(planetHalo.light.enabled)
			{
				planetHalo.light.enabled = false;
			}
		}
		// Gestures work only during playback. LookAt runs every frame so the star stays centred
		// whatever the rotations do.
		if (playString == "Stop" && Input.touchCount > 0) // If play button is showing stop, you may use gestures.
		{
			Camera.mainCamera.transform.LookAt(Star.transform.position);
			
			// TOUCH 
			if (Input.touchCount == 1) 
			{
				// Just save input since its a new touch
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					lastMouse = Input.GetTouch(0).position;
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					//Hacky way to save how much the camera has been rotated
					Quaternion rot = Quaternion.AngleAxis(playingAnglePhi, Vector3.up);
					
					// If the up/down rotations dont exceed 80 degrees rotate them
					if((playingAngleTheta > -80 && Input.GetTouch(0).position.y - lastMouse.y < 0) || 
					  (playingAngleTheta < 98 && Input.GetTouch(0).position.y - lastMouse.y > 0))
					{
						// The pixel delta is used directly as degrees, so a 10-pixel drag tilts
						// the camera 10 degrees.
						Camera.mainCamera.transform.RotateAround(Star.transform.position,
						                                         (rot * Vector3.right),
						                                         Input.GetTouch(0).position.y - lastMouse.y);
						playingAngleTheta += Input.GetTouch(0).position.y - lastMouse.y;
					}
					
					
					//Make sure camera cant exceed 80 degrees up or down, needed because of fast controll changes
					if(playingAngleTheta < -80)
					{
						Camera.mainCamera.transform.RotateAround(Star.transform.position,
						                                         (rot * Vector3.right),
						                                         -80 - playingAngleTheta);
						playingAngleTheta = -80;
					}
					if(playingAngleTheta > 80)
					{
						Camera.mainCamera.transform.RotateAround(Star.transform.position,
						                                         (rot * Vector3.right),
						                                         80 - playingAngleTheta);
						playingAngleTheta = 80;
					}
					
					// Rotate camera about star and save how much it has rotated
					Camera.mainCamera.transform.RotateAround(Star.transform.position, 
					                                         Vector3.up, 
					                                         Input.GetTouch(0).position.x - lastMouse.x);
					
					playingAnglePhi += Input.GetTouch(0).position.x - lastMouse.x;
					
					lastMouse = Input.GetTouch(0).position;
				}
			}
			
			// Pinch zoom. mag is the squared distance from camera to star.
			if(Input.touchCount == 2)
			{
				Vector3 vec = Star.transform.position - Camera.mainCamera.transform.position;
				float mag = vec.sqrMagnitude;
				
				// The baseline distance is stored when the second finger lands, so the first Moved
				// step compares against it.
				if(Input.touches[1].phase == TouchPhase.Began)
				{
					lastTouchDist = (Input.touches[0].position - Input.touches[1].position).sqrMagnitude;
				}
				
				if((Input.touches[0].phase == TouchPhase.Moved) ||
				   (Input.touches[1].phase == TouchPhase.Moved))
				{
					float touchDist = (Input.touches[0].position - Input.touches[1].position).sqrMagnitude;
					// The change in squared finger spacing is scaled by 1/100. Fingers going from
					// 100 to 200 px apart change it by 30000, which takes 300 off mag and moves
					// the camera closer.
					mag -= ((touchDist - lastTouchDist)/100);
					// Zoom is applied only while the new distance stays between 12 and 60 units
					// (the square roots of 144 and 3600).
					if(mag> 144 && mag < 3600)
					{
						Camera.mainCamera.transform.position = Star.transform.position - Mathf.Sqrt(mag) * vec.normalized; 
					}
					lastTouchDist = (Input.touches[0].position - Input.touches[1].position).sqrMagnitude;
				}
			}
			
		}
		
		//back button return
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// goToMainMenu saves the current system before leaving the scene.
			goToMainMenu();
		}
	}
	
	/// <summary>
	/// Clicking this object's own collider clears the planet selection, closes the popup and turns
	/// off the halo.
	/// </summary>
	void OnMouseDown()
	{
		selected = null;
		selectedIndex = -1;
		showMenu = false;
		planetHalo.light.enabled = false;
	}
	
	/// <summary>
	/// Returns the Euclidean length of the vector, the same value as Vector3.magnitude.
	/// </summary>
	public static float abs(Vector3 vec)
	{
		return Mathf.Sqrt(vec.x * vec.x + vec.y * vec.y + vec.z * vec.z);
	}
	
	/// <summary>
	/// Static entry point for other scripts to select a planet and its orbit index.
	/// </summary>
	public static void setSelection(Transform obj, int index)
	{
		selected = obj;
		// Takes the text between the first underscore and the first '(' of the object name, so
		// "Planet_Bass(Clone)" gives "Bass". A name with no underscore throws.
		selectedName = obj.name.Split('_')[1].Split('(')[0];
		selectedIndex = index;
		// An object at scale 0.5 gets a full-size 2.5 copy at the preview spot, which replaces any
		// earlier preview.
		if(obj.localScale.x == 0.5)
		{
			Destroy(newPlanet);
			newPlanet = Instantiate(obj.gameObject) as GameObject;
			newPlanet.transform.localScale = new Vector3(2.5f,2.5f,2.5f);
			newPlanet.transform.position = new Vector3(12,5.5f,0);
			newPlanet.name = obj.name;
		}
	}
	
	public static Transform getSelected()
	{
		return selected;
	}
	
	/// <summary>
	/// Writes the system's planets to &lt;name&gt;.xml and registers the name in Saves.xml,
	/// selecting the entry in the save menu either way.
	/// </summary>
	public static void Save(string name, Transform star)
	{
		// The method is static, so it finds the save menu through the GameObject named
		// "GameState".
		Scroll_Menu currentSavesMenu = GameObject.Find("GameState").GetComponent<StateScript>().save_menu;
		
		// Save if it has more than the star
		if(star.GetComponent<SunScript>().numberOfPlanets > 0)
		{
			// If name is default then name it star_2, star_3 etc... if that already has a file
			if(name == "Star" || name == string.Empty)
			{
				// The default name becomes Star_1, Star_2 and so on, taking the first one with no
				// existing file.
				int i =1;
				name = "Star_" + i;
				while(File.Exists(Application.persistentDataPath + "/Saves/" + galaxyName + "/" + name + ".xml"))
				{
					i++;
					name = "Star_" + i;
				}
			}
			
			//save file as an xml files with same format as musicxml
			string fileData = "<system>\n" + "<star Name = \"";
			fileData += System.Security.SecurityElement.Escape(name);
			fileData+="\" "+ "Fade" + " = \"";
			// Fade packs two flags into one number: 1 for fade-in, 2 for fade-out, 3 for both.
			int fade = 0;
			if(fadeIn) fade +=1;
			if(fadeOut) fade+=2;
			fileData += fade;
			fileData += "\" " + "Loops" + " = \"" + rotations;
			fileData += "\" />\n" +"<planets>";
			SunScript script = star.GetComponent<SunScript>();
			for(int i = 0; i < script.orbits.Length; i++ )
			{
				if(script.orbits[i].assigned)
				{
					fileData+="\n<planet ";
					fileData+="Name" + " = \"" + script.orbits[i].getPlanet().name + "\" ";
					fileData+="Orbit" + " = \"" + script.orbits[i].getRadius();
					// Clip is stored as the name's prefix before the first underscore plus "s/"
					// and the clip name, so "Beat_1" becomes "Beats/Beat_1". Load prepends the
					// samples folder to this.
					fileData+= "\" Clip" + " = \"" + script.orbits[i].getPlanet().audio.clip.name.Split('_')[0] + "s/" + script.orbits[i].getPlanet().audio.clip.name;
					fileData+= "\" Pitch" + " = \"" + XmlConvert.ToString(script.orbits[i].getPlanet().audio.pitch);		
					fileData+= "\" Volume" + " = \"" + XmlConvert.ToString(script.orbits[i].getPlanet().GetComponent<PlanetScript>().baseVolume);
					fileData+= "\" />";
				}
			}
			
			fileData += "\n"+ "</planets>" +"\n"+"</system>";
			
			XmlDocument doc = new XmlDocument();
			// Parsing the built string checks that it is well-formed before anything is written to
			// disk.
			doc.LoadXml(fileData);
			
			// Slashes and backslashes in the name become underscores so the name cannot reach
			// another folder. Load and DeleteFile use the same mapping.
			doc.Save (Application.persistentDataPath + "/Saves/" + galaxyName + "/" + name.Replace('/','_').Replace('\\','_') + ".xml");
			
			XmlNode root = currentSaves.DocumentElement;
			bool found = false;
			int xmlPosition = 0;
			// Matches on each save's first attribute, which is Name. xmlPosition ends at the index
			// of the match, or at the child count if there is none.
			foreach(XmlNode s in root.ChildNodes)
			{
				if(s.Attributes[0].Value == name)
				{
					found = true;
					break;
				}
				xmlPosition++;
			}
			// A new name is appended, the index file is rewritten, and the menu selects the last
			// item, which is the new one.
			if(!found && name != "Star")
			{
				star.name = name;
				XmlElement newSave = currentSaves.CreateElement("save");
				newSave.SetAttribute("Name", name);
				newSave.SetAttribute("Icon","DS_HUD_TrackButton-01");
				root.AppendChild(newSave);
				currentSaves.Save(Application.persistentDataPath + "/Saves/" + galaxyName + "/Saves.xml");
				currentSavesMenu.setXmlFile(currentSaves, "//save");
				currentSavesMenu.setSelected(currentSavesMenu.getNodeCount()-1);
				currentSaveIndex = currentSavesMenu.getSelected();
			}
			else
			{
				// An existing name is selected in place and the list order stays the same.
				currentSavesMenu.setSelected(xmlPosition);
			}
			
			
		}
		systemName = name;
		
	}
	/// <summary>
	/// Creates a fresh Star prefab, resets timing and selection, then rebuilds planets from the
	/// file. Callers delete the old star before calling this.
	/// </summary>
	public static void Load(string fileName)
	{
		string name = fileName.Replace('/','_').Replace('\\','_');
		GameObject star = Instantiate(Resources.Load("Star")) as GameObject;
		int fade = 0;
		// Each planet's calculatePlayLength call widens playLength from this starting value of 1.
		playLength = 1; // acount for 0 length
		playTime = 0;
		fadeIn = false;
		fadeOut = false;
		selected = null;
		selectedIndex = -1;
		// Default names skip the file entirely and give an empty star named "Star".
		if(fileName != "Star" && fileName != string.Empty)
		{
			//start loading
			XmlTextReader reader = new XmlTextReader (Application.persistentDataPath + "/Saves/" + galaxyName + "/" + name + ".xml");
			reader.XmlResolver = null;
			try
			{
				// The first Read moves onto the first node. The loop then visits each node after
				// it.
				reader.Read();
			
				while(reader.Read())
				{
					// MoveToContent skips whitespace and other non-content nodes so the
					// element-name checks see real elements.
					reader.MoveToContent();
					if(reader.Name == "star")
					{
						star.name = reader.GetAttribute(0);
						// Decodes the Fade bits written by Save: 1 or 3 sets fade-in, 2 or 3 sets
						// fade-out.
						fade = XmlConvert.ToInt32(reader.GetAttribute(1));
						if(fade == 1 || fade == 3)
							fadeIn = true;
						if(fade == 2 || fade == 3)
							fadeOut = true;
						rotations = XmlConvert.ToInt32(reader.GetAttribute(2));
					}
				
					if(reader.Name == "planet")
					{
						// Attributes by position: 0 is the prefab name, 1 the orbit, 2 the clip
						// path, 3 the pitch, 4 the volume, in the order Save writes them.
						GameObject planet = Instantiate(Resources.Load(reader.GetAttribute(0))) as GameObject;
						planet.name = reader.GetAttribute(0);
						int orbit = XmlConvert.ToInt32(reader.GetAttribute(1));
						PlanetScript aPlanet = planet.GetComponent<PlanetScript>();
						planet.transform.parent = star.transform;
						AudioSource planetAudio = planet.AddComponent("AudioSource") as AudioSource;
						planetAudio.playOnAwake = false;
						planetAudio.clip = Resources.Load("Music/Planet Audio Samples/" + reader.GetAttribute(2)) as AudioClip;
						planetAudio.pitch = (float)XmlConvert.ToDouble(reader.GetAttribute(3));
						planetAudio.volume = (float)XmlConvert.ToDouble(reader.GetAttribute(4));
						aPlanet.baseVolume = (float)XmlConvert.ToDouble(reader.GetAttribute(4));
						// The pitch must be set before this call, because the fit uses clip length
						// times pitch.
						calculatePlayLength(planetAudio);
						aPlanet.changeOrbit(orbit);
					}
				}
			}
			finally
			{
				// The reader is closed even when parsing fails. The exception still goes up to the
				// caller.
				reader.Close();
			}
		}
		else
		{
			star.name = "Star";
		}
		// Star now points to the new object, which later GUI calls and playSequence use.
		systemName = star.name;
		Star = star;
		
	}
	
	// This is nasty but thats what happens when you dont know a good library
	void OnGUI()
	{
		// If a save was added or removed elsewhere, the node count no longer matches and the save
		// menu is rebound.
		XmlNodeList documentList = currentSaves.SelectNodes("//save");
		//Update save_menu automatically if something changed
		if(save_menu.getNodeCount() != documentList.Count)
		{
			save_menu.setXmlFile(currentSaves, "//save", false);
		}

		GUI.skin = menuSkin;
		if(playString == "Play")
		{		
			//HUD_Border
			GUI.DrawTexture(new Rect(0, 
				                0, 
				                Screen.width,
				                Screen.height), HUD_Border);




			// The slider and the menu share one 0–1 scroll value. It is read from the menu, shown,
			// then written back.
			planet_menu_position = planet_menu.getPosition();
			planet_menu_position = GUI.VerticalSlider(new Rect(Screen.width * 0.87f, Screen.height * 0.05f,
				                                                Screen.width * 0.03f, Screen.height * 0.8f),
				                                          planet_menu_position,
				                                          0.0f, 1.0f);
			planet_menu.setPosition(planet_menu_position);
			planet_menu.Draw();
			if(!Payed)
			{
				// offsets[0] is the item index and offsets[1] its screen y. Items at index 10 and
				// above get a lock icon.
				foreach(int[] offsets in planet_menu.getOffsetsOfNodesOnScreen())	
				{

					if(offsets[0] >= 10)
					{
						GUI.DrawTexture(new Rect(Screen.width * 0.909f, 
						                         offsets[1],
						                         Screen.width * 0.081f,
						                         Screen.width * 0.065f), HUD_Lock);
					}
				}
			}
			// Returns the clicked item's index, or a negative value when nothing was clicked.
			int selectedInt = planet_menu.readMouse();

			// This is the {[, Logic to chose if its a style, if its a file, or if its a directory
			if(planet_menu.getXmlNodes() == "Style")
			{
				switch(selectedInt)
				{
				case 0:
					planet_menu.setXmlNodes("//BaseLines//Bass");
					planet_menu.setRect(new Rect(Screen.width * 0.91f, 
					                             Screen.height * 0.05f,
						                         Screen.width * 0.082f,
					                             Screen.height * 0.8f));
					planet_menu.SetUseSound(false);
					break;
				case 1:
					planet_menu.setXmlNodes("//Beats//Beat");
					planet_menu.setRect(new Rect(Screen.width * 0.91f, 
					                             Screen.height * 0.05f,
					                             Screen.width * 0.082f,
					                             Screen.height * 0.8f));
					planet_menu.SetUseSound(false);
					break;
				case 2:
					planet_menu.setXmlNodes("//Dubs//Dub");
					planet_menu.setRect(new Rect(Screen.width * 0.91f, 
					                             Screen.height * 0.05f,
					                             Screen.width * 0.082f,
					                             Screen.height * 0.8f));
					planet_menu.SetUseSound(false);
					break;
				case 3:
					planet_menu.setXmlNodes("//Percussions//Percussion");
					planet_menu.setRect(new Rect(Screen.width * 0.91f, 
					                             Screen.height * 0.05f,
					                             Screen.width * 0.082f,
					                             Screen.height * 0.8f));
					planet_menu.SetUseSound(false);
					break;
				case 4:
					planet_menu.setXmlNodes("//Fxs//Fx");
					planet_menu.setRect(new Rect(Screen.width * 0.91f, 
					                             Screen.height * 0.05f,
					                             Screen.width * 0.082f,
					                             Screen.height * 0.8f));
					planet_menu.SetUseSound(false);
					break;
				case 5:
					planet_menu.setXmlNodes("//Organss//Organ");
					planet_menu.setRect(new Rect(Screen.width * 0.91f, 
					                             Screen.height * 0.05f,
					                             Screen.width * 0.082f,
					                             Screen.height * 0.8f));
					planet_menu.SetUseSound(false);
					break;
				case 6:
					planet_menu.setXmlNodes("//Synthss//Synth");
					planet_menu.setRect(new Rect(Screen.width * 0.91f, 
					                             Screen.height * 0.05f,
					                             Screen.width * 0.082f,
					                             Screen.height * 0.8f));
					planet_menu.SetUseSound(false);
					break;
				default:
					break;
				}
			}
				else
				{
					// if file is selected and menu is clicked
					//hacky -1 detection
					if(selectedInt >= 0 && menuBlock && !playing && (Payed || selectedInt < 10))
					{
						//if new Planet is at full size && the same planet is being selected then we dont remove the planet
						if(newPlanet != null)
						{
							// The old preview is stopped and destroyed only when it is at full 2.5
							// scale.
							if(newPlanet.transform.localScale.x == 2.5f)
							{
								newPlanet.audio.Stop();
								Destroy(newPlanet);
							}
						}
						// Attribute 1 names the prefab. The clip comes from the folder named after
						// the current parent node plus attribute 2.
						newPlanet = Instantiate(Resources.Load(planet_menu.getNodeAttribute(selectedInt, 1))) as GameObject;
						newPlanet.name = planet_menu.getNodeAttribute(selectedInt, 1);
						AudioSource tempSource = newPlanet.AddComponent("AudioSource") as AudioSource;
						tempSource.loop = false;
						tempSource.playOnAwake = false;
						tempSource.clip = Resources.Load("Music/Planet Audio Samples/" + planet_menu.getParentNode().Name + "/" + planet_menu.getNodeAttribute(selectedInt, 2)) as AudioClip;
						// Stretches pitch so that length times pitch is a whole number. A 3.8 s
						// clip gets pitch 1 + 0.2/3.8 ≈ 1.0526, and 3.8 × 1.0526 = 4.0, which
						// calculatePlayLength then rounds.
						tempSource.pitch = (float)(1 + ((Math.Round(tempSource.clip.length) - tempSource.clip.length) / tempSource.clip.length));
						newPlanet.GetComponent<PlanetScript>().baseVolume = 1;
						newPlanet.transform.localScale = new Vector3(2.5f,2.5f,2.5f);
						newPlanet.transform.position = new Vector3(12,5.5f,0);
						selected = newPlanet.transform;
						selectedName = newPlanet.name.Split('_')[1].Split('(')[0];
						selectedIndex = -1;
						tempSource.Play();
						menuBlock = false;
					}
					else if(selectedInt >= 10 && !Payed)
					{ 
						AndroidPurchases.PurchaseItem(AndroidPurchases.PurchasableItems[0]);
					}
					else
					{
						GUI.DrawTexture(new Rect(Screen.width * 0.91f, Screen.height * 0.862f, 
						                         Screen.width * 0.082f,Screen.width * 0.065f), HUD_BackButton);
						if(GUI.Button(new Rect(Screen.width * 0.91f, Screen.height * 0.862f, 
						                       Screen.width * 0.082f, Screen.width * 0.065f),
						              string.Empty,
						              buttonStyle))
						{
							planet_menu.goUpLevel();
							planet_menu.setRect(new Rect(Screen.width * 0.91f, 
							                             Screen.height * 0.05f,
							                             Screen.width * 0.082f,
							                             Screen.height * 0.95f));
							// If a note has been selected
							if(newPlanet != null)
							{
								//if new Planet is at full size 
								if(newPlanet.transform.localScale.x == 2.5f)
								{
									newPlanet.audio.Stop();
									Destroy(newPlanet);
								}
							}
							planet_menu.SetUseSound(true);
							planet_menu.setItemGap((int)(Screen.height * 0.031f));
							if(sfx)
								Camera.mainCamera.audio.Play();
						}
					}
				}
			// Switching saves: the open system is saved if it has planets, its star is cleared,
			// and the clicked save is loaded. The index is checked against the child count.
			if((saveIndex = save_menu.readMouse()) >= 0 && saveIndex < currentSaves.FirstChild.ChildNodes.Count && menuBlock && playString == "Play")
			{
				SunScript sun = Star.GetComponent<SunScript>();
				if(sun.numberOfPlanets > 0)
				{
					Save(systemName, Star.transform);
				}

				sun.Stop();
				sun.Delete();

				currentSaveIndex = saveIndex;
				Load(save_menu.getNodeAttribute(saveIndex, 0));
				save_menu.setSelected(saveIndex);
				menuBlock = false;
			}

			//Unnecessary logic
			if(saveIndex < 0 && !menuBlock)
			{
				menuBlock = true;
			}

			// re-order the save List Interface
			if(save_menu.getSelected() >= 0 && save_menu.selectedOnScreen() && systemName != "Star" && !playing)
			{
				GUI.DrawTexture(new Rect(Screen.width * 0.095f, save_menu.getRelativeSelectedOffset() + Screen.height * 0.391f,
				                         Screen.width * 0.036f,Screen.width * 0.102f), HUD_SavesArrows);
				if(currentSaveIndex > 0 && GUI.Button(new Rect(Screen.width * 0.095f, save_menu.getRelativeSelectedOffset() + Screen.height * 0.391f,
				                                               Screen.width * 0.036f,Screen.height * 0.058f),
				                                      string.Empty,
				                                      buttonStyle))
				{
					// Both nodes are cloned before replacing. With order A,B and index 1, B'
					// replaces A to give B',B, then A' replaces the child at index 1 to give
					// B',A'.
					XmlNode left = currentSaves.FirstChild.ChildNodes[currentSaveIndex-1].Clone();
					XmlNode right = currentSaves.FirstChild.ChildNodes[currentSaveIndex].Clone();
					currentSaves.FirstChild.ReplaceChild(right, currentSaves.FirstChild.ChildNodes[currentSaveIndex-1]);
					currentSaves.FirstChild.ReplaceChild(left, currentSaves.FirstChild.ChildNodes[currentSaveIndex]);
					save_menu.setXmlFile(currentSaves, "//save");
					currentSaves.Save(Application.persistentDataPath + "/Saves/" + galaxyName  + "/Saves.xml");
					// The index and the menu selection both move with the swapped entry so the
					// arrows follow it.
					currentSaveIndex--;
					save_menu.decrementSelected(1);
				}
				
				if(currentSaveIndex < currentSaves.FirstChild.ChildNodes.Count - 1 && 
				   GUI.Button(new Rect(Screen.width * 0.095f, save_menu.getRelativeSelectedOffset() + Screen.height * 0.505f,
				                       Screen.width * 0.036f,Screen.height * 0.058f),
				              string.Empty,
				              buttonStyle))
				{
					// Mirror of the swap above with the next sibling, moving the entry one place
					// down.
					XmlNode left = currentSaves.FirstChild.ChildNodes[currentSaveIndex+1].Clone();
					XmlNode right = currentSaves.FirstChild.ChildNodes[currentSaveIndex].Clone();
					currentSaves.FirstChild.ReplaceChild(right, currentSaves.FirstChild.ChildNodes[currentSaveIndex+1]);
					currentSaves.FirstChild.ReplaceChild(left, currentSaves.FirstChild.ChildNodes[currentSaveIndex]);
					save_menu.setXmlFile(currentSaves, "//save");
					currentSaves.Save(Application.persistentDataPath + "/Saves/" + galaxyName  + "/Saves.xml");
					currentSaveIndex++;
					save_menu.incrementSelected(1);
				}
			}

			if(GUI.Button(new Rect(Screen.width * 0.015f, Screen.height * 0.859f,
			                       Screen.width * 0.082f, Screen.height * 0.109f),
			              string.Empty,
			              SaveButtonStyle))
			{
				Save(systemName, Star.transform);
			}
			// New system: saves the current one if it has planets, clears the star, and loads the
			// empty default.
			if(GUI.Button(new Rect(Screen.width * 0.015f, Screen.height * 0.273f,
			                       Screen.width * 0.082f, Screen.height * 0.109f),
			              string.Empty,
			              NewButtonStyle))
			{
				SunScript sun = Star.GetComponent<SunScript>();
				if(sun.numberOfPlanets > 0)
				{
					Save(systemName, Star.transform);
				}
				
				sun.Stop();
				sun.Delete();
				currentSaveIndex = save_menu.getSelected();
				Load(string.Empty);
			}

			//Disables edit stuff while playing
			if(playing)
			{
				GUI.Box(new Rect(Screen.width * 0.138f, Screen.height * 0.917f, 
				                 Screen.width * 0.724f, Screen.height * 0.083f),
				        "You can't edit your system while it is playing");
			}

			propertiesBox(documentList);

			//Draw Menu if exists
			if(GUI.Button(new Rect(Screen.width * 0.015f, Screen.height * 0.009f, 
			                       Screen.width * 0.082f, Screen.height * 0.109f),
			              string.Empty,
			              MenuButtonStyle))
			{
				showMenu = !showMenu;
			}
		
			if(showMenu)
			{
				GUI.DrawTexture(new Rect(Screen.width * 0.4f, Screen.height * 0.3f,
				                         Screen.width * 0.2f, Screen.height * 0.4f),
				                       HUD_Properties);
				// Registers the popup area with OnTouch.addMask while it is shown.
				OnTouch.addMask(new Rect(Screen.width * 0.4f, Screen.height * 0.3f,
				                         Screen.width * 0.2f, Screen.height * 0.4f));
				GUI.Box(new Rect(Screen.width * 0.42f, Screen.height * 0.3f,
				                 Screen.width * 0.16f, Screen.height * 0.11f),
				        "SFX " + (sfx ? "On": "Off"));
				bool temp = sfx;
				sfx = GUI.Toggle(new Rect(Screen.width * 0.472f, Screen.height * 0.4f,
				                          Screen.width * 0.056f, Screen.width * 0.056f),
				                 sfx,
				                 string.Empty);
				// PlayerPrefs is written only when the toggle actually changes.
				if(temp != sfx)
				{
					PlayerPrefs.SetInt("Sfx", sfx ? 1 : 0);
				}
				if(GUI.Button(new Rect(Screen.width * 0.42f, Screen.height * 0.56f,
				                       Screen.width * 0.16f, Screen.height * 0.11f),
				              "Main Menu",
				              DrawButtonStyle))
				{
					goToMainMenu();
				}
			}
		
		}
		//END OF if playString = Play
		else if(playString == "Stop") // Warning wile playing black screen is top and bottom of media player
		{
			//Black Screen Play
			GUI.Box(new Rect(Screen.width * 0.138f, Screen.height * 0.917f, 
			                 Screen.width * 0.724f, Screen.height * 0.083f),
			        "Touch to move / Pinch to Zoom.");
		}
		
		//player button
		if(GUI.Button(new Rect(Screen.width * 0.015f, Screen.height * 0.141f, 
		                       Screen.width * 0.082f, Screen.height * 0.109f),
		              string.Empty,
		              playString == "Play" ? PlayButtonStyle : StopButtonStyle) && !pause) 
		{
			// Starting playback saves the open system first so it is in the list. It then switches
			// to a perspective camera at (0,0,-40), darkens the main light and lights the star.
			if (playString == "Play")
			{
				
				//Prepare to play
				Save (systemName, Star.transform); 
				playString = "Stop";  
				startSystemName = systemName; //save current system name to reset when playback is stopped
				Camera.mainCamera.orthographic = false;
				Camera.mainCamera.transform.position = new Vector3(0,0,-40);
				main_light.light.intensity = 0;
				Star.GetComponentInChildren<Light>().intensity = 3;

				drawProgressBar = true;
				// The preview planet is removed so it does not show during playback.
				Destroy(newPlanet);
				save_menu.jumpToStart();


				BlackHole.GetComponent<BlackHoleMovement>().Disable();

				playSequence();
			}
			else
			{
				StopPlayback();
			}
		}

		//Draw Progress Bar
		if(drawProgressBar)
		{
			// Example: playTime 3, playLength 4 and rotations 2 give a ratio of 0.375.
			int barLength = (int)(Screen.width * 0.1025f);
			float barLengthRatio = (playTime / (playLength*rotations));//mod current
			int length = 0;
			foreach(int[] positions in save_menu.getOffsetsOfNodesOnScreen())
			{
				if(length == 0)
				{
					// The first on-screen save slot gets a bar whose top edge moves down as the
					// ratio grows, so it shrinks toward the slot's bottom. Later slots get full
					// bars.
					int temp = (int)(Screen.height * 0.391f + (barLength * barLengthRatio));
					GUI.DrawTexture(new Rect(Screen.width * 0.015f, 
					                        temp,
					                        Screen.width * 0.082f,
					                        Screen.height * 0.391f + barLength -temp),
					                progressBar);
				}
				else
				{
					GUI.DrawTexture(new Rect(Screen.width * 0.015f, 
					                         positions[1],
					                         Screen.width * 0.082f,
					                         barLength),
					                progressBar);
				}
				length++;
			}

			//Warning hard coded BS below.
				Star.transform.FindChild("Star_Object").localScale = new Vector3(1+(2f)*barLengthRatio,1+((2f)*barLengthRatio),1+((2f)*barLengthRatio));
				Star.transform.FindChild("Star_Object").renderer.material.color = new Color(1,0.922f*(1-barLengthRatio),0.44f*(1-barLengthRatio),1);
				Star.transform.FindChild("Star Light").light.color = new Color(1,1-barLengthRatio,1-barLengthRatio,1);
				Star.transform.GetComponent<LensFlare>().color = new Color(1,1-barLengthRatio,1-barLengthRatio,1);
				Star.transform.GetComponent<LensFlare>().brightness = 0.9f*(1-barLengthRatio/2);
		}
		// The save menu is drawn after the bars so it appears on top of them.
		save_menu.Draw();
	}
	
	/// <summary>
	/// Each call replaces the star with the save at playIndex, plays it, and schedules itself again
	/// after playLength * rotations seconds, using the values that Load just set.
	/// </summary>
	void playSequence()
	{
		if(playIndex < currentSaves.SelectNodes("//save").Count)
		{
			SunScript script = Star.GetComponent<SunScript>();
			if(playIndex > 0)
			{

				// From the second system on, the save menu steps forward and an explosion plays
				// where the star sits.
				save_menu.forceGoForward();
				explosion.position = Star.transform.position;
				explosion.GetComponent<ParticleSystem>().Play();
			}
			script.Stop();
			script.Delete();
			
			Debug.Log(playIndex);
			Debug.Log(currentSaves.SelectNodes("//save")[playIndex].Attributes[0].Value);
			StateScript.Load(currentSaves.SelectNodes("//save")[playIndex].Attributes[0].Value);
			
			// The collider is turned off during playback. StopPlayback turns it back on.
			Star.GetComponent<SphereCollider>().enabled = false;
			script = Star.GetComponent<SunScript>();
			script.Play();
			
			playIndex++;
			Invoke("playSequence", playLength * rotations);
		}
		else
		{
			// When the list runs out, a final explosion plays and playback stops.
			explosion.position = Star.transform.position;
			explosion.GetComponent<ParticleSystem>().Play();
			StopPlayback();
		}
	}

	/// <summary>
	/// Cancelling the pending Invoke first stops a scheduled playSequence from loading another
	/// system after this reset.
	/// </summary>
	void StopPlayback()
	{
		SunScript script = Star.GetComponent<SunScript>();
		script.Stop();
		script.Delete();
		playIndex = 0;
		CancelInvoke("playSequence");
		playString = "Play";
		// Load resets playLength and the fade flags and then refits them from the reloaded
		// system's planets.
		StateScript.Load(startSystemName);
		save_menu.itemOffset = 0;
		setCameraOrth();
		main_light.light.intensity = 0.5f;
		Star.GetComponentInChildren<Light>().intensity = 0;
		Star.GetComponent<SphereCollider>().enabled = true;
		playingAngleTheta = 0;
		playingAnglePhi = 0;
		drawProgressBar = false;

		//Reset BlackHoleMovement
		BlackHole.GetComponent<BlackHoleMovement>().Enable();
		BlackHole.GetComponent<BlackHoleMovement>().ResetToStart();
	}
	
	/// <summary>
	/// Removes the saved entry whose name matches systemName, if any, deletes its file, rewrites
	/// Saves.xml, and then loads the empty default.
	/// </summary>
	public static void DeleteFile()
	{
		XmlNodeList documentList = currentSaves.SelectNodes("//save");
		int deleteNode = -1;
		for(int i = 0; i < documentList.Count; i++)
		{
			// With duplicate names, the last match in the list is the one removed.
			if(documentList[i].Attributes[0].Value == systemName)
				deleteNode = i;
		}
		if(deleteNode >= 0)
		{
			File.Delete (Application.persistentDataPath + "/Saves/" + galaxyName + "/" + systemName.Replace('/','_').Replace('\\','_') + ".xml");
			documentList[deleteNode].ParentNode.RemoveChild(documentList[deleteNode]);
			currentSaves.Save(Application.persistentDataPath + "/Saves/" + galaxyName + "/Saves.xml");
		}
		Load("Star");
	}

	/// <summary>
	/// Draws the top properties bar. With nothing selected it edits the system; with a planet
	/// selected it edits that planet.
	/// </summary>
	private void propertiesBox(XmlNodeList nodes)
	{
		// The whole top strip is registered with OnTouch.addMask.
		OnTouch.addMask(new Rect(Screen.width * 0.129f, 0,
		                         Screen.width * 0.871f, Screen.height * 0.13f));
		GUI.DrawTexture(new Rect(Screen.width * 0.129f, Screen.height * 0.021f,
		                         Screen.width * 0.26f, Screen.height * 0.088f),
		                HUD_Properties_Name);
		GUI.DrawTexture(new Rect(Screen.width * 0.435f, Screen.height * 0.021f,
		                         Screen.width * 0.148f, Screen.height * 0.088f),
		                HUD_Properties_Time);
		GUI.DrawTexture(new Rect(Screen.width * 0.694f, Screen.height * 0.021f,
		                         Screen.width * 0.095f, Screen.height * 0.088f),
		                HUD_Properties_Other);

		if(selected == null)
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.129f, Screen.height * 0.021f,
			                         Screen.width * 0.26f, Screen.height * 0.088f),
			                HUD_Properties_Name);

			//UNHIGHLIGHT HIGHLIGHTED PLANET
			if(newPlanet)
			{
				// With no selection, any preview planet is destroyed.
				Destroy(newPlanet);
				newPlanet = null;
			}
			
			// The name field writes systemName directly, and the next Save uses it as the file
			// name.
			systemName = GUI.TextField(new Rect(Screen.width * 0.129f, Screen.height * 0.021f,
			                                    Screen.width * 0.26f, Screen.height * 0.088f),
			                           systemName);

			GUI.Box(new Rect(Screen.width * 0.435f, Screen.height * 0.021f,
			                 Screen.width * 0.148f, Screen.height * 0.088f),
			        playLength*rotations + " Seconds");
			GUI.Box(new Rect(Screen.width * 0.694f, Screen.height * 0.021f,
			                 Screen.width * 0.095f, Screen.height * 0.088f),
					"Loops\n" + rotations);
			if(GUI.Button(new Rect(Screen.width * 0.611f, Screen.height * 0.021f,
			                       Screen.width * 0.066f, Screen.height * 0.088f),
			              "-"))
			{
				// The - and + buttons keep rotations between 1 and 20.
				if(rotations > 1)
					rotations -= 1;
			}
			if(GUI.Button(new Rect(Screen.width * 0.805f, Screen.height * 0.021f,
			                       Screen.width * 0.066f, Screen.height * 0.088f),
			              "+"))
			{
				if(rotations < 20)
					rotations += 1;
			}
		}
		else
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.129f, Screen.height * 0.021f,
			                         Screen.width * 0.26f, Screen.height * 0.088f),
			                HUD_Properties_Name_Planet);
			GUI.Box(new Rect(Screen.width * 0.129f, Screen.height * 0.021f,
			                 Screen.width * 0.26f, Screen.height * 0.088f),
			        selected.audio.clip.name);

			PlanetScript planet = selected.GetComponent<PlanetScript>();

			GUI.Box(new Rect(Screen.width * 0.694f, Screen.height * 0.021f,
			                 Screen.width * 0.095f, Screen.height * 0.088f),
			        "VOLUME\n" + Math.Round(100 * planet.baseVolume) + "%");
			if(GUI.Button(new Rect(Screen.width * 0.611f, Screen.height * 0.021f,
			                       Screen.width * 0.066f, Screen.height * 0.088f),
			              "-"))
			{
				planet.addVolume(-0.1f);
			}
			if(GUI.Button(new Rect(Screen.width * 0.805f, Screen.height * 0.021f,
			                       Screen.width * 0.066f, Screen.height * 0.088f),
			              "+"))
			{
				planet.addVolume(0.1f);
			}
			GUI.Box(new Rect(Screen.width * 0.435f, Screen.height * 0.021f,
			                 Screen.width * 0.148f, Screen.height * 0.088f),
			        Math.Round(selected.audio.clip.length * selected.audio.pitch) + " Seconds");
		}
	}
	
	/// <summary>
	/// Saves, then resets the static state so the next visit to this scene starts clean, clears the
	/// menu scripts' flags, and loads scene index 1.
	/// </summary>
	public void goToMainMenu()
	{
		Save(systemName, Star.transform);
		pause = false;
		playing = false;
		playString = "Play";
		systemName = "Star";
		galaxyName = string.Empty;
		tutorial = false;
		
		selected = null;
		selectedName = string.Empty;
		selectedIndex = -1;
		currentSaves = new XmlDocument();
		currentSaveIndex = 0;
		saveIndex = -1;
		playLength = 1;
		playTime = 0;
		fadeIn = false;
		fadeOut = false;
		rotations = 1;

		
		Menu_Script.drawIndicators = true;
		Menu_Script.scrollLock = false;
		Menu_Gui_Script.enterGalaxyName = false;
		Menu_Gui_Script.drawLoadMenu = false;
		Menu_Gui_Script.showDeletePrompt = false;
		
		Application.LoadLevel(1);
	}
	
	/// <summary>
	/// Grows playLength to a multiple that this clip's rounded length divides. From 1, a 4 s clip
	/// gives 4 (4 &gt; 1 and 4 % 1 == 0). A 6 s clip then steps m through 4, 8 and 12, and 12 % 6
	/// == 0 gives 12.
	/// </summary>
	public static void calculatePlayLength(AudioSource audio)
	{
		int length = (int)Mathf.Round(audio.clip.length * audio.pitch);
		//sloppy "fit" procedure.
		if(audio.clip.length > playLength && length % playLength == 0)
		{
			playLength = length;
		}
		else
		{
			// Adds playLength until the clip length divides the total. With playLength 12 and a 3
			// s clip, 12 already fits and nothing changes.
			int m = playLength;
			while(m % length != 0)
			{
				m += playLength;
			}
			playLength = m;
		}	
	}

	//FULL CALCULATION DOESNT CHANGE VOLUME
	public static void calculatePlayLengthFull() 
	{
		playLength = 1;
		foreach(Orbit orbit in Star.GetComponent<SunScript>().orbits)
		{
			if(orbit.assigned)
			{
				int length = (int)Mathf.Round(orbit.getPlanet().audio.clip.length * orbit.getPlanet().audio.pitch);
				//sloppy "fit" procedure.
				if(orbit.getPlanet().audio.clip.length > playLength && length % playLength == 0)
				{
					playLength = length;
				}
				else
				{
					int m = playLength;
					while(m % length != 0)
					{
						m += playLength;
					}
					playLength = m;
				}	
			}
		}
	}

	/// <summary>
	/// Restores the editing view: an unrotated orthographic camera at (11.5, 0, -20).
	/// </summary>
	public static void setCameraOrth()
	{
		Camera.mainCamera.orthographic = true;
		Camera.mainCamera.transform.eulerAngles = Vector3.zero;
		Camera.mainCamera.transform.position = new Vector3(11.5f, 0, -20);
		// Sets the size from the aspect ratio. On a 1920×1080 screen, 1080 × 16 / 1920 = 9, so the
		// size is 10.
		Camera.mainCamera.orthographicSize = 1 + (float)Screen.height * 16/Screen.width;
	}

	/// <summary>
	/// Unlocks the paid catalog items and stores the flag in PlayerPrefs under "HasPayed".
	/// </summary>
	public void HasPayed()
	{
		Payed = true;
		PlayerPrefs.SetInt("HasPayed", 1);
	}
}
