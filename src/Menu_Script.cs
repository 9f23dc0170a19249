/*
 * Tracks and moves the menu camera between three fixed x positions: -21 for credits, 0 for the
 * main menu and 21 for options. Each frame it picks the highlighted indicator textures that
 * Menu_Gui_Script draws. Left and right moves wrap around the ends. Static flags here gate
 * Menu_Gui_Script's drawing. deleteUserData rebuilds the save folders and rebinds
 * Menu_Gui_Script's static index and load list.
 */
using System;
using System.IO;
using UnityEngine;


/// <summary>
/// Use 'moveCameraToPosition' to indicate which of the three positions
/// to direct the camera to.
/// </summary>
public class Menu_Script : MonoBehaviour
{
	private int startX;
	public Texture2D buttonCreditsOn;
    public Texture2D buttonCreditsOff;
    public Texture2D buttonPlayOn;
    public Texture2D buttonPlayOff;
    public Texture2D buttonOptionsOn;
    public Texture2D buttonOptionsOff;
    /// <summary>
    /// Cleared and restored by Menu_Gui_Script; while false, the screen indicators and social
    /// buttons are not drawn.
    /// </summary>
    public static bool drawIndicators = true;
	public static bool scrolling;
	public static bool scrollLock;

    // Update is called once per frame
    void Update()
    {
        // ±12.5 is the midpoint between screens, so a camera partway through a move already
        // highlights the screen it is closer to; for example, x = 13 highlights options.
        if (Camera.mainCamera.transform.position.x < -12.5f)
        {
            Menu_Gui_Script.leftIndicator = buttonCreditsOn;
            Menu_Gui_Script.middleIndicator = buttonPlayOff;
            Menu_Gui_Script.rightIndicator = buttonOptionsOff;
        }
        else if (Camera.mainCamera.transform.position.x > 12.5f)
        {
            Menu_Gui_Script.leftIndicator = buttonCreditsOff;
            Menu_Gui_Script.middleIndicator = buttonPlayOff;
            Menu_Gui_Script.rightIndicator = buttonOptionsOn;
        }
        else
        {
            Menu_Gui_Script.leftIndicator = buttonCreditsOff;
            Menu_Gui_Script.middleIndicator = buttonPlayOn;
            Menu_Gui_Script.rightIndicator = buttonOptionsOff;
        }
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}

    }

    /// <summary>
    /// Uses the same ±12.5 thresholds as Update and returns -1, 0 or 1.
    /// </summary>
    public static int getCurrentPosition() {
        if (Camera.mainCamera.transform.position.x > 12.5f) {
            return 1;
        }
        if (Camera.mainCamera.transform.position.x < -12.5f) {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// The values -2 and 2 wrap to the far end (-2 becomes 1, 2 becomes -1). Any other value
    /// outside -1..1 matches no case and leaves the camera where it is.
    /// </summary>
    public static void moveCameraToPosition(int pos) {
        //-2 & 2 programmed in just in case they attempt to scroll further in than the screens
        if (pos == -2) {
            pos = 1;
        }
        else if (pos == 2) {
            pos = -1;
        }

        // Every case resets y to 0 and z to -1.5, which is the position Menu_Gui_Script checks
        // before showing the unlock button.
        switch (pos) {
            //Middle (Main Menu)
            case 0:
                Camera.mainCamera.transform.position = new Vector3(0, 0, -1.5f);
                break;
            //Right (Options Menu)
            case 1:
                Camera.mainCamera.transform.position = new Vector3(21, 0, -1.5f);
                break;
            //Left (Credits Menu
            case -1:
                Camera.mainCamera.transform.position = new Vector3(-21, 0, -1.5f);
                break;
        }
    }

	/// <summary>
	/// Moves the camera one screen to the left
	/// </summary>
    public static void moveCameraLeft() {
        // From the leftmost screen this wraps to options: -21 jumps to 21. Otherwise it steps
        // left, so 0 becomes -21. The exact comparison means any other x simply shifts by -21.
        if (Camera.mainCamera.transform.position.x != -21) {
            Camera.mainCamera.transform.position += new Vector3(-21, 0, 0);
        }
        else {
            moveCameraToPosition(1);
        }
    }

	/// <summary>
	/// Moves the camera one screen to the right
	/// </summary>
    public static void moveCameraRight() {
        if (Camera.mainCamera.transform.position.x != 21) {
            Camera.mainCamera.transform.position += new Vector3(21, 0, 0);
        }
        else {
            moveCameraToPosition(-1);
        }
    }


    /// <summary>
    /// Returns true only if every step completes. Any exception is logged and returns false, which
    /// may leave the folders part-way rebuilt.
    /// </summary>
    public static bool deleteUserData() {
        try {
            // The recursive delete removes every galaxy folder and the index together.
            Directory.Delete(Application.persistentDataPath + "/Saves", true);
            Directory.CreateDirectory(Application.persistentDataPath + "/Saves");

            string empty = "<saves>\n</saves>";
            File.WriteAllText(@Application.persistentDataPath + "/Saves/Saves.xml", empty);

            // A Tutorial folder with its own empty index is recreated. Unlike user-created
            // galaxies, it is not added as an entry in the top-level index.
            Directory.CreateDirectory(Application.persistentDataPath + "/Saves/Tutorial");
            File.WriteAllText(Application.persistentDataPath + "/Saves/Tutorial/Saves.xml", empty);

            // The shared document is reloaded and the list rebound, so the open menu stops listing
            // deleted galaxies.
            Menu_Gui_Script.savedFiles.Load(@Application.persistentDataPath + "/Saves/Saves.xml");
            Menu_Gui_Script.loadMenu.setXmlFile(Menu_Gui_Script.savedFiles, "//save");

            Debug.Log("Your files were deleted");

            return true;
        } catch (Exception e) {
            Debug.Log("Your files were not deleted");
            Debug.LogError(e.Message);
            return false;
        }
    }
}
