using UnityEngine;

/// <summary>
/// Singleton holder for the camera that renders the tray shelf and the items dragged over it.
/// </summary>
public class SunbanCamera : Singleton<SunbanCamera> {

    public Camera Cam;

	// Set in Awake (GUICamera uses Start) because SunbanJojulja.Start already reads the aspect.
	void Awake () {
        Cam = GetComponent<Camera>();
	}

	public Camera getCam(){
		return Cam;
	}
}
