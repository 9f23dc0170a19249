/*
 * Clicking the "Nebula" object opens the new-galaxy name box and clicking "Galaxy" opens the load
 * list, each only while the other is closed.
 */
using UnityEngine;

public class Nebula_Galaxy_Script : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
	}

    void OnMouseDown() {
        if(transform.name == "Nebula" && !Menu_Gui_Script.drawLoadMenu) {
            Menu_Gui_Script.enterGalaxyName = true;
        }
        if(transform.name == "Galaxy" && !Menu_Gui_Script.enterGalaxyName) {
            Menu_Gui_Script.drawLoadMenu = true;
        }
    }
}
