using UnityEngine;

/// <summary>
/// Singleton holder for the camera that renders the on-screen buttons.
/// </summary>
public class GUICamera : Singleton<GUICamera> {

    public Camera Cam;
	// Use this for initialization
	void Start () {
        Cam = GetComponent<Camera>();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public Camera getCam(){
		return Cam;
	}
}
