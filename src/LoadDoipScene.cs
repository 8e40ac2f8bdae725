/*
 * Fades the scene in from white, then two seconds after that fade ends fades back to white, and
 * the end of that fade loads the "Doip" level. Start subscribes both handlers before starting the
 * first fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadDoipScene : MonoBehaviour {

	public FadingJojulja FadingJojulja;

	void Start () {
		FadingJojulja.FadedToWhite += Load;
		FadingJojulja.FadedToClear += LoadScene;
		FadeToClear ();
	}

	public void Load()
	{
		Application.LoadLevel ("Doip");
	}

    public void FadeToClear()
    {
        FadingJojulja.FadeToClearFromWhite();
    }

    public void FadeToWhite()
    {
        FadingJojulja.FadeToWhite();
    }

    public void LoadScene()
    {
        StartCoroutine(LoadSceneCo());
    }

    IEnumerator LoadSceneCo()
    {
		yield return new WaitForSeconds (2.0f);
        FadeToWhite();
        yield return null;

    }

}
