/*
 * Picks one skybox at random from the assigned materials at scene start.
 */
using UnityEngine;

public class BackgroundRandomiser : MonoBehaviour {

  public Material [] skyboxes;

	// Use this for initialization
	void Start () {
		RenderSettings.skybox = skyboxes[Random.Range(0,skyboxes.Length)];
	}
}
