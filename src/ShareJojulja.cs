using System.Collections;
using UnityEngine;

/// <summary>
/// Shares a screenshot of the game through the phone's share sheet.
/// </summary>
public class ShareJojulja : Singleton<ShareJojulja>
{
    public void ButtonShare()
    {
        StartCoroutine(ShareCo());
    }

    IEnumerator ShareCo()
    {
        // The screen is read once the frame has been drawn.
        yield return new WaitForEndOfFrame();
        Texture2D shot = new Texture2D(Screen.width, Screen.height);
        shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        shot.Apply();
        ShareSheet.Share(shot, "screenshot.png");
    }
}
