/*
 * Handles clicks on menu objects, each told apart by its GameObject name, and runs the camera
 * flight that the Start button triggers. After Start, Update accelerates the camera along the
 * fixed offset toward the BlackHole-tagged object, playing the camera's audio if sfx is on, until
 * the camera's z reaches 11. It then either builds an empty tutorial save and loads scene 2, or
 * flips the camera view after half a second.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;

public class Main_Menu_Button_Script : MonoBehaviour {

  private GameObject Blackhole;

  private bool start;

  private Vector3 cameraToHole;

  private float velocity;

  public float acceleration = 0.5f;

	// Use this for initialization
	void Start () {
		Blackhole = GameObject.FindGameObjectWithTag("BlackHole");
    cameraToHole = Blackhole.transform.position-Camera.main.transform.position;
	}

	// Update is called once per frame
	void Update () {
    // velocity grows every frame, so the flight speeds up; cameraToHole is not normalized, so a
    // longer offset also moves faster.
    if(start && Camera.main.transform.position.z < 11) {
      if (!Camera.main.audio.isPlaying && StateScript.sfx)
        Camera.main.audio.Play();

      velocity += acceleration*Time.deltaTime;
      Camera.main.transform.position += cameraToHole * velocity * Time.deltaTime; 
    } else if (start) {
      start = false;
      velocity = 0;
      if (PlayerPrefs.GetInt ("Use Tutorial", 1) == 1) {
        GoToTutorial();
      } else {
        //Nice flow
        StartCoroutine("MoveCameraToNextLevelAfter", 0.5f);
      }
    }
	}

	void OnMouseDown() {
    switch(transform.name){
      case "Start":
        start = true;
        Menu_Script.drawIndicators = false;
        Menu_Script.scrollLock = true;
        break;
      case "Tutorial":
        // Flips the stored flag between 1 and 0, treating a missing key as 1.
        PlayerPrefs.SetInt ("Use Tutorial", PlayerPrefs.GetInt ("Use Tutorial", 1) == 1 ? 0 : 1);
        break;
      case "SFX Volume":
        StateScript.sfx ^= true;
        PlayerPrefs.SetInt("Sfx", StateScript.sfx ? 1 : 0);
        break;
      case "Advanced Options":
        Camera.mainCamera.cullingMask = ~((1 << 8) | (1 << 10));
        Menu_Gui_Script.showDeletePrompt = true;
        Menu_Script.scrollLock = true;
        Menu_Script.drawIndicators = false;
        break;
      case "RingTrigger":
        Application.LoadLevel(3);
        break;
    }
	}

  IEnumerator MoveCameraToNextLevelAfter(float time) {
    yield return new WaitForSeconds(time);
    MoveCameraToNextLevel();
  }

  public static void MoveCameraToNextLevel() {
    Vector3 temp;
    temp = Camera.mainCamera.transform.eulerAngles;
    // Alternates the camera between yaw 0 and 180; at 180 the cosine is -1, so z becomes 2.25+0.75
    // = 3, and at 0 it becomes -2.25+0.75 = -1.5.
    temp.y = temp.y > 100 ? 0 : 180;
    Camera.mainCamera.transform.eulerAngles = temp;
    const float radius = 2.25F;
    Camera.main.transform.position = new Vector3(0,0,-radius*Mathf.Cos(Camera.main.transform.eulerAngles.y*Mathf.Deg2Rad)+0.75F);
  }

  void GoToTutorial() {
    StateScript.galaxyName = "Tutorial";
    // Removes any earlier tutorial save folder so each tutorial starts from an empty saves list.
    if (Directory.Exists(Application.persistentDataPath + "/Saves/Tutorial"))
      Directory.Delete(Application.persistentDataPath + "/Saves/Tutorial", true);
    Directory.CreateDirectory(Application.persistentDataPath+"/Saves/Tutorial/");
    XmlDocument doc = new XmlDocument();
    doc.LoadXml("<saves>\n</saves>");
    doc.Save(Application.persistentDataPath+"/Saves/Tutorial/Saves.xml");
    StateScript.tutorial = true;
    PlayerPrefs.SetInt ("Use Tutorial", 0);
    Application.LoadLevel(2);
  }
}
