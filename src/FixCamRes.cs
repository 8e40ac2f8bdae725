/*
 * Fits every camera to a 5:3 area centred on the screen. It compares width/5 with height/3 to find
 * the longer axis and squeezes each camera's viewport along it. UpdateResolution also places two
 * m_objBackScissor copies whose cameras cover the bars left on either side.
 * UpdateGameCamResolution squeezes only the GameCamera's viewport and adds no bars. When the two
 * ratios are equal, nothing changes.
 */
using UnityEngine;


public class FixCamRes : Singleton<FixCamRes>
{
	public GameObject m_objBackScissor;

	public static FixCamRes self = null;

	void Awake()
	{
	}

	public void UpdateResolution()
	{
		Debug.Log ("updateResolution");
		Camera[] _cams = Camera.allCameras;


		// Width and height in units of a 5:3 frame; whichever is larger marks the axis with spare
		// pixels.
		float r0 = Screen.width / 5f;

		float r1 = Screen.height/ 3f;

		if(r0 > r1)
		{
			// f is the fraction of the width for each side bar: at 1920x1080, r0=384 and r1=360,
			// so f=12/384=0.03125.
			float f = (r0 - r1) * 0.5f;
			f /= r0;

			foreach (Camera cam in _cams)
			{
				// Each rect is mapped into the middle 1-2f of the screen: x becomes f+x*0.9375 and
				// width is multiplied by 0.9375, so a full-screen camera spans 0.03125 to 0.96875.
				cam.rect = new Rect(Screen.width * f / Screen.width + cam.rect.x * (1.0f - 2 * f),cam.rect.y,cam.rect.width * (1.0f - 2 * f), cam.rect.height);
			}
			GameObject sc0 = Instantiate(m_objBackScissor);
			// Screen.width*f/Screen.width is just f, so each bar is f wide, one at the left edge
			// and one ending at the right edge.
			sc0.GetComponent<Camera>().rect = new Rect(0, 0, Screen.width * f / Screen.width, 1);
			GameObject sc1 = Instantiate(m_objBackScissor);
			sc1.GetComponent<Camera>().rect = new Rect((Screen.width - Screen.width * f) / Screen.width, 0, Screen.width * f / Screen.width, 1);
		}
		else if(r1 > r0)
		{
			// Same as the wide case, applied to height: f is the fraction of the height for the
			// top and bottom bars.
			float f = (r1 - r0) * 0.5f;
			f /= r1;
			foreach (Camera cam in _cams)
			{
				cam.rect = new Rect( cam.rect.x, Screen.height* f / Screen.height + cam.rect.y*(1.0f-2 * f), cam.rect.width, cam.rect.height *(1.0f-2 * f));
			}
			GameObject sc0 = Instantiate(m_objBackScissor);
			sc0.GetComponent<Camera>().rect = new Rect(0, 0,1, Screen.height * f / Screen.height);
			GameObject sc1 = Instantiate(m_objBackScissor);
			sc1.GetComponent<Camera>().rect = new Rect(0, (Screen.height - Screen.height * f) / Screen.height, 1, Screen.height * f / Screen.height);
		}
	}

	public void UpdateGameCamResolution()
	{
		Debug.Log ("updateResolution");
		Camera[] _cams = Camera.allCameras;
		float r0 = Screen.width / 5f;

		float r1 = Screen.height/ 3f;

		if(r0 > r1)
		{
			float f = (r0 - r1) * 0.5f;
			f /= r0;
			Camera cam = Singleton<GameCamera>.Instance.getCam();
			cam.rect = new Rect(Screen.width * f / Screen.width + cam.rect.x * (1.0f - 2 * f),cam.rect.y,cam.rect.width * (1.0f - 2 * f), cam.rect.height);
		}
		else if(r1 > r0)
		{
			float f = (r1 - r0) * 0.5f;
			f /= r1;
			Camera cam = Singleton<GameCamera>.Instance.getCam();
			cam.rect = new Rect( cam.rect.x, Screen.height* f / Screen.height + cam.rect.y*(1.0f-2 * f), cam.rect.width, cam.rect.height *(1.0f-2 * f));
		}
	}
}
