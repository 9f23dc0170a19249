/*
 * Runs the main menu's immediate-mode GUI on top of a camera that slides between three screens:
 * credits on the left, play in the middle, options on the right. Start loads the purchase state,
 * the sound preference and the save index, creating a Saves folder and an empty index on first
 * run. Nebula_Galaxy_Script clicks raise static flags that open the new-galaxy name box or the
 * load list. Menu_Script sets the indicator textures and moves the camera. Either dialog stores
 * the chosen name in StateScript.galaxyName before loading scene 2.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;

public class Menu_Gui_Script : MonoBehaviour {

    /// <summary>
    /// Static so that Menu_Script.deleteUserData can reload the same index after wiping the saves.
    /// Its first child is the &lt;saves&gt; root, and each &lt;save&gt; element under it is one
    /// galaxy.
    /// </summary>
    public static XmlDocument savedFiles = new XmlDocument();
    public Texture2D facebook;
    public Texture2D twitter;
    public GUISkin skin;
	
    /// <summary>
    /// Both this flag and drawLoadMenu are raised by Nebula_Galaxy_Script clicks, which check the
    /// other flag so only one dialog opens at a time. They are cleared by the Start and list
    /// buttons or by the back button.
    /// </summary>
    public static bool enterGalaxyName = false;
    /// <summary>
    /// Set when Start is pressed with a rejected name; while true, a warning label shows under the
    /// text field.
    /// </summary>
    private bool nameInUse = false;
    public static Scroll_Menu loadMenu;
    public static bool drawLoadMenu = false;
    /// <summary>
    /// Reassigned every frame by Menu_Script.Update, so whichever screen the camera is nearest gets
    /// its "on" texture.
    /// </summary>
    public static Texture2D leftIndicator, middleIndicator, rightIndicator;
    public GUIStyle boxStyle;
    /// <summary>
    /// While this flag or either result flag below is set, the options toggles are hidden and only
    /// the dialog is drawn.
    /// </summary>
    public static bool showDeletePrompt = false;
    private bool deletedSuccessful = false;
    private bool deletedFailed = false;

    public Texture2D HUD_Continue, HUD_New, HUD_Start,
                     SFX_ON, SFX_OFF, TUTORIAL_ON, TUTORIAL_OFF,
                     HUD_DeleteBox, HUD_Unlock;

    public GUIStyle SfxToggle, TutorialToggle;
    public Transform SfxTitle;
    public Transform TutorialTitle;
    
    //Back button
    public GUIStyle BackButtonStyle;

    // Use this for initialization
    void Start() {
        AndroidPurchases.Load();

        //Load IAP state
        StateScript.Payed = PlayerPrefs.GetInt("HasPayed", 0) == 1;

        //Setup Load Menu object
        loadMenu = new Scroll_Menu((int)(Screen.width * 0.22f), (int)(Screen.height * 0.417f),
                                   (int)(Screen.width * 0.56f), (int)(Screen.height * 0.167f), true, true, true);
        //If we don't currently have a saves folder, make one
        if( !Directory.Exists(Application.persistentDataPath + @"/Saves") ) {
            // The Saves folder and its index are created together, and only when the folder is
            // missing.
            Directory.CreateDirectory(Application.persistentDataPath + @"/Saves");

            string empty = "<saves></saves>";
            File.WriteAllText(@Application.persistentDataPath + "/Saves/Saves.xml", empty);
        }
        // Start must run before OnGUI or deleteUserData touch loadMenu, because loadMenu is only
        // built here.
        savedFiles.Load(@Application.persistentDataPath + "/Saves/Saves.xml");
        // The XPath "//save" selects every save element, so each list entry lines up by index with
        // savedFiles.FirstChild.ChildNodes.
        loadMenu.setXmlFile(savedFiles, "//save");
        loadMenu.useText(true);
        loadMenu.setIconPath("Main Menu/");
        //Load user preferences
        StateScript.sfx = PlayerPrefs.GetInt("Sfx", 1) == 1;
 
    }

    /// <summary>
    /// Swaps a title's texture only when it shows the opposite state, so a texture that matches
    /// neither pair is left alone. The tutorial preference is read from PlayerPrefs each frame and
    /// is not cached.
    /// </summary>
    void Update()
    {
        if (StateScript.sfx && SfxTitle.renderer.material.mainTexture == SFX_OFF)
        {
            SfxTitle.renderer.material.mainTexture = SFX_ON;
        }
        else if (!StateScript.sfx && SfxTitle.renderer.material.mainTexture == SFX_ON)
        {
            SfxTitle.renderer.material.mainTexture = SFX_OFF;
        }

        if ((PlayerPrefs.GetInt("Use Tutorial", 1) == 1) && (TutorialTitle.renderer.material.mainTexture == TUTORIAL_OFF)) {
            TutorialTitle.renderer.material.mainTexture = TUTORIAL_ON;
        }
        else if ((PlayerPrefs.GetInt("Use Tutorial", 1) != 1) && (TutorialTitle.renderer.material.mainTexture == TUTORIAL_ON)) {
            TutorialTitle.renderer.material.mainTexture = TUTORIAL_OFF;
        }
    }
    
    /// <summary>
    /// Unity can call this several times per frame, so every dialog is driven by the flags above
    /// and not by local state.
    /// </summary>
    void OnGUI() {
        GUI.skin = skin;
        //If we have scrolled in, draw indicators, otherwise everything is disabled
        if (Menu_Script.drawIndicators) {
            //Left indicator
            if (GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0.85f, Screen.width * 0.08f, Screen.width * 0.08f), leftIndicator)) {
                Menu_Script.moveCameraToPosition(-1);
            }
            //Middle Indicator
            if (GUI.Button(new Rect(Screen.width * 0.46f, Screen.height * 0.85f, Screen.width * 0.08f, Screen.width * 0.08f), middleIndicator)) {
                Menu_Script.moveCameraToPosition(0);
            }
            //Right Indicator
            if (GUI.Button(new Rect(Screen.width * 0.57f, Screen.height * 0.85f, Screen.width * 0.08f, Screen.width * 0.08f), rightIndicator)) {
                Menu_Script.moveCameraToPosition(1);
            }

           // Width and height both scale with screen width, which keeps each social button square.
           if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height - 0.09f * Screen.width, 0.08f * Screen.width, 0.08f * Screen.width), twitter))
           {
               Application.OpenURL("https://twitter.com/ExampleStudio");
           }
            if (GUI.Button(new Rect(Screen.width * 0.11f, Screen.height - 0.09f * Screen.width, 0.08f * Screen.width, 0.08f * Screen.width), facebook))
            {
                Application.OpenURL("http://www.facebook.com/ExampleStudio");
            }
        }

        //Draw the input box for if we want a new galaxy
        if (enterGalaxyName) {
            GUI.DrawTexture(
                new Rect(Screen.width * 0.35f, Screen.height * 0.25f, Screen.width * 0.3f, Screen.height * 0.5f),
                HUD_New
            );
            // Edits StateScript.galaxyName directly, so the typed name survives between GUI calls
            // and is the value the Start button checks.
            StateScript.galaxyName = GUI.TextField(new Rect(Screen.width * 0.375f, Screen.height * 0.3f, Screen.width * 0.25f, Screen.height * 0.15f), StateScript.galaxyName);

            //Check for NameInUse
            if (nameInUse) {
                GUI.Label(new Rect(Screen.width * 0.37f, Screen.height * 0.43f, Screen.width * 0.26f, Screen.height * 0.2f), 
                    "Save with that name exists already!\nPlease choose another name.");
            }
            //Button to create the new galaxy and move to the next scene
            if (GUI.Button (new Rect(Screen.width * 0.4f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.15f), HUD_Start)) {
                //A valid name
                if ( Path.GetFileName(StateScript.galaxyName) == StateScript.galaxyName && !Directory.Exists(Application.persistentDataPath + @"/Saves/" + StateScript.galaxyName) ) {
                    // A name is accepted only if Path.GetFileName leaves it unchanged, which
                    // rejects any directory separator, and only if no galaxy folder of that name
                    // exists. Each galaxy gets its own folder holding its own empty Saves.xml.
                    Directory.CreateDirectory(Application.persistentDataPath + @"/Saves/" + StateScript.galaxyName);

                    XmlDocument newDoc = new XmlDocument();
                    newDoc.LoadXml("<saves>\n</saves>");
                    newDoc.Save(@Application.persistentDataPath + "/Saves/" + StateScript.galaxyName + "/Saves.xml");
                    enterGalaxyName = false;

                    //Don't forget to add the parent save to the xml document
                    XmlElement newEl = savedFiles.CreateElement("save");
                    newEl.SetAttribute("Name", StateScript.galaxyName);
                    newEl.SetAttribute("Icon", "Galaxy Selection Icon");
                    // The new entry is appended to the root and saved at once, so the load list
                    // shows it on the next visit.
                    savedFiles.FirstChild.AppendChild(newEl);
                    savedFiles.Save(@Application.persistentDataPath + "/Saves/Saves.xml");

                    // Scene 2 reads which galaxy to open from StateScript.galaxyName.
                    Application.LoadLevel(2);
                } else {
                    // Covers both an existing folder and a name containing a path separator,
                    // though the label mentions only the first case.
                    nameInUse = true;
                }
            }
        }
        //Draw the load from list box
        if (drawLoadMenu) {
            // The backdrop uses the same rectangle that Start gave loadMenu, so the list sits
            // inside it.
            GUI.DrawTexture(
                new Rect(Screen.width * 0.22f, Screen.height * 0.417f, Screen.width * 0.56f, Screen.height * 0.167f),
                HUD_Continue
            );
            loadMenu.Draw();
            //Read what the user has thrown at it
            int buttonPressed = loadMenu.readMouse();
            //A number lower than zero means nothing was pressed.
            //Greater means scroll (which we don't need to worry about at this time)
            if (buttonPressed >= 0 && buttonPressed < savedFiles.FirstChild.ChildNodes.Count) {
                // The upper bound in the check above guards this index. Attributes[0] is the first
                // attribute, which is Name for entries created by this script.
                StateScript.galaxyName = savedFiles.FirstChild.ChildNodes[buttonPressed].Attributes[0].Value;
                drawLoadMenu = false;
                if ( StateScript.sfx ) {
                    // Plays the third AudioSource on the main camera, and only when sound effects
                    // are on.
                    Camera.main.GetComponents<AudioSource>()[2].Play();
                }
                Application.LoadLevel(2);
            }
        }

        //If we aren't scrolling
        if (Camera.mainCamera.transform.position.x == 21f && !Menu_Script.scrolling && !showDeletePrompt && !deletedSuccessful && !deletedFailed) {
            // The old value is kept so that the Sfx key is written only when the toggle really
            // changes. The toggles appear only at x == 21, the options screen position set by
            // moveCameraToPosition(1).
            bool temp = StateScript.sfx;

            StateScript.sfx = GUI.Toggle(
                new Rect(Screen.width * 0.472f, Screen.height * 0.22f, Screen.width * 0.056f, Screen.width * 0.056f),
                StateScript.sfx,
                "",
                SfxToggle
            );

            // Unlike Sfx, this setting is written back on every GUI call, even when it has not
            // changed.
            PlayerPrefs.SetInt("Use Tutorial", GUI.Toggle(
                new Rect(Screen.width * 0.472f, Screen.height * 0.51f, Screen.width * 0.056f, Screen.width * 0.056f),
                PlayerPrefs.GetInt("Use Tutorial", 1) == 1,
                "",
                TutorialToggle
            ) ? 1 : 0);

            //Check for change before writing
            //This stops us overwriting something else in the player prefs when we don't have to
            if (temp != StateScript.sfx) {
                PlayerPrefs.SetInt("Sfx", StateScript.sfx ? 1 : 0);
            }
        }
        //Half way to load menu
        if (Camera.mainCamera.transform.position.x == 0f) {
            // The unlock button appears only at the exact middle position (0, 0, -1.5) set by
            // moveCameraToPosition(0), and only while unpaid. It buys the first purchasable item.
            if (Camera.mainCamera.transform.position.z == -1.5f && !StateScript.Payed ) {
                if (GUI.Button(new Rect(Screen.width * 0.85f, 0, Screen.width * 0.15f, Screen.height * 0.15f), HUD_Unlock))
				{
                    AndroidPurchases.PurchaseItem(AndroidPurchases.PurchasableItems[0]);
                }
            }
        }

        // The confirm box and both result boxes pass a full-screen rectangle to OnTouch.addMask on
        // every call while they are shown.
        if (showDeletePrompt) {
            OnTouch.addMask(new Rect(0, 0, Screen.width, Screen.height));
            GUI.DrawTexture(
                new Rect(Screen.width * 0.35f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.4f), 
                HUD_DeleteBox);
            GUI.Label(
                new Rect(Screen.width * 0.35f, Screen.height * 0.31f, Screen.width * 0.3f, Screen.height * 0.1f),
                "Are you sure you want to delete all your songs?");
            if (GUI.Button(
                new Rect(Screen.width * 0.4f, Screen.height * 0.43f, Screen.width * 0.2f, Screen.height * 0.1f),
                "I'm sure!")) {
                showDeletePrompt = false;
                // The prompt is cleared first, and then exactly one result flag is set, which
                // picks the follow-up box.
                if (Menu_Script.deleteUserData()) {
                    deletedSuccessful = true;
                }
                else {
                    deletedFailed = true;
                }
            }
            if (GUI.Button(
                new Rect(Screen.width * 0.4f, Screen.height * 0.55f, Screen.width * 0.2f, Screen.height * 0.1f),
                "No!\nI don't.")) {
                showDeletePrompt = false;
                Menu_Script.scrollLock = false;
                // Closing any of the three boxes restores the same state: scrolling unlocked,
                // indicators shown, and a culling mask of every layer except layer 8 (-1 has all
                // bits set; XOR with 256 clears bit 8).
                Camera.mainCamera.cullingMask = -1 ^ 256;
                Menu_Script.drawIndicators = true;
            }
        }
        // The success box stays until Ok is pressed, and the options toggles stay hidden until
        // then.
        if (deletedSuccessful) {
            OnTouch.addMask(new Rect(0, 0, Screen.width, Screen.height));
            GUI.DrawTexture(
                new Rect(Screen.width * 0.35f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.4f), 
                HUD_DeleteBox);
            GUI.Label(
                new Rect(Screen.width * 0.35f, Screen.height * 0.35f, Screen.width * 0.3f, Screen.height * 0.1f),
                "All user data had been deleted.");
            if (GUI.Button(
                new Rect(Screen.width * 0.4f, Screen.height * 0.55f, Screen.width * 0.2f, Screen.height * 0.1f), "Ok")) {
                deletedSuccessful = false;
                Menu_Script.scrollLock = false;
                Camera.mainCamera.cullingMask = -1 ^ 256;
                Menu_Script.drawIndicators = true;
            }
        }
        if (deletedFailed) {
            OnTouch.addMask(new Rect(0, 0, Screen.width, Screen.height));
            GUI.DrawTexture(
                new Rect(Screen.width * 0.35f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.4f), 
                HUD_DeleteBox);
            GUI.Label(
                new Rect(Screen.width * 0.35f, Screen.height * 0.35f, Screen.width * 0.3f, Screen.height * 0.1f),
                "Delete failed.");
            if (GUI.Button(
                new Rect(Screen.width * 0.4f, Screen.height * 0.55f, Screen.width * 0.2f, Screen.height * 0.1f), "Ok")) {
                deletedFailed = false;
                Menu_Script.scrollLock = false;
                Camera.mainCamera.cullingMask = -1 ^ 256;
                Menu_Script.drawIndicators = true;
            }
        }
        //Button to go back to splash screen when not in galaxy select
        if (Camera.mainCamera.transform.eulerAngles.y > 100f) {
            // Shown when the camera's yaw is over 100 degrees. Each press closes one thing: first
            // an open name box, then an open load list, and only when neither is open does it
            // leave the galaxy view.
            if (GUI.Button(new Rect(0, 0, Screen.width * 0.08f, Screen.width * 0.08f), "", BackButtonStyle)) {
                if (enterGalaxyName) {
                    enterGalaxyName = false;
                }
                else if (drawLoadMenu) {
                    drawLoadMenu = false;
                }
                else {
                    drawLoadMenu = false;
                    enterGalaxyName = false;
                    // The indicators and scrolling are restored here, after the camera move is
                    // requested.
                    Main_Menu_Button_Script.MoveCameraToNextLevel();
                    Menu_Script.drawIndicators = true;
                    Menu_Script.scrollLock = false;
                }
            }
        }
    }

    void OnApplicationQuit() {
        // Stops billing when the application quits.
        AndroidPurchases.StopInAppBilling();
    }

    /// <summary>
    /// Public entry point that marks the game as paid. It writes to the same HasPayed key that
    /// Start reads, so the state persists across launches.
    /// </summary>
    public void HasPayed() {
        StateScript.Payed = true;
        PlayerPrefs.SetInt("HasPayed", 1);
    }
}
