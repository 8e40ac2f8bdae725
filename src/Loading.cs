/*
 * Fades in, waits a second, then loads "UI" in the background with activation held back. Once
 * progress reaches 0.9 it waits half a second and fades to white, and the end of that fade lets
 * the scene activate.
 */
using UnityEngine;
using System.Collections;



public class Loading : MonoBehaviour {

	
	FadingJojulja fadeScript;

	AsyncOperation async;

	public Animation loadingObjectAnimation;

	// Use this for initialization
	void Start () 
	{
		fadeScript = GetComponent<FadingJojulja>();

		fadeScript.FadedToClear += StartLoading;

		fadeScript.FadedToWhite += StartNextScene;

		fadeScript.FadeToClearFromWhite();
	}

	void OnDestroy()
	{
		fadeScript.FadedToClear -= StartLoading;

		fadeScript.FadedToWhite -= StartNextScene;

	}
	

	void StartLoading()
	{
		StartCoroutine(Load());
	}

	IEnumerator Load()
	{

		 yield return new WaitForSeconds(1.0f);
		 
		 
		 
		async = Application.LoadLevelAsync("UI");
		async.allowSceneActivation = false;

		// Unity holds progress at 0.9 while allowSceneActivation is false, so the loop ends there
		// rather than at isDone.
		while(!async.isDone && async.progress < 0.9f)
		{
			yield return null;
		}

		yield return new WaitForSeconds(0.5f);
		
		fadeScript.FadeToWhite();
	}

	void StartNextScene()
	{
		async.allowSceneActivation = true;
	}
}
