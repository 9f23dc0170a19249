/*
 * Draws a waveform line after the camera renders and shows a Back button that loads scene 1. The
 * line mixes saw, sine and square shapes, each weighted by a static volume, and its width in
 * periods comes from a static pitch. SiganlPlay writes these statics while the mouse drags.
 */
using UnityEngine;

public class ShowWave : MonoBehaviour {

	public Material mat;
	public static float volumeSaw=0;
	public static float volumeSine=0;
	public static float volumeSquare=0;
	public static float pitch=0;
	public GUISkin skin;
	public int sections = 512;
	void OnGUI()
	{
		GUI.skin = skin;

		if (GUI.Button(new Rect(Screen.width * 0.45f, 0, Screen.width * 0.1f, Screen.height * 0.1f), "Back") || Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(1);
		}
	}
	void OnPostRender () {
		GL.PushMatrix ();
		mat.SetPass (0);
		GL.LoadOrtho ();
		GL.Begin (GL.QUADS);
		GL.Color (Color.white);
		for(int i = 0; i < sections; i++){
			// x runs from 0 to 4π·pitch across the screen, so a pitch of 1 draws two periods.
			float x = i*4*Mathf.PI*pitch/sections;
			// Each quad is 0.01 tall in 0–1 ortho space, centred on 0.5 + 0.4·wave, so a wave of
			// ±1 spans 0.1 to 0.9.
			GL.Vertex(new Vector2((float)i/sections,0.505f + .4f*getWave(x)));
			GL.Vertex(new Vector2((float)(i+1)/sections,.505f + .4f*getWave(x)));
			GL.Vertex(new Vector2((float)(i+1)/sections,.495f + .4f*getWave(x)));
			GL.Vertex(new Vector2((float)i/sections,.495f + .4f*getWave(x)));
		}
		GL.End ();
		GL.PopMatrix ();
	}

	float Saw(float x){
		if (volumeSaw > 0) {
			// Maps x in [0, 2π) to [-1, 1); for example, x = π gives 0.
			return (x%(2*Mathf.PI))/Mathf.PI - 1;
		}
		else
			return 0;

	}
	float Square(float x){
		if (volumeSquare > 0) {
			// Where sin is exactly 0, Sign returns 1.
			return Mathf.Sign (Mathf.Sin (x));
		} else
			return 0;

	}
	float getWave(float x){
		return volumeSaw*Saw(x) +  volumeSine* Mathf.Sin (x) +  volumeSquare* Square (x);
	}
}
