/*
 * Plays a press animation on the button and, once the clip has run its full length, asks the
 * UnityAdsJojulja singleton to show a rewarded ad for the spawner passed to OnRelease. Start
 * caches the child Animation and the collider, and TouchFilter raycasts that collider along a
 * touch ray up to 1000 units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayAdsButton : MonoBehaviour
{

    public delegate void BackButtonHandler();
    public event BackButton.BackButtonHandler OnToolLoaded;

    protected MTouch touch;
    Renderer sprite;
    bool isVisible;
    Animation animation;
    Collider col;
    GiguJojulja curTool;
    bool isInJubang;
    public Animation anim;

    float moveY = 0.2f;
    public void Start()
    {
        animation = GetComponentInChildren<Animation>();
        isVisible = false;
        col = GetComponent<Collider>();

    }
    public void OnTouch(List<MTouch> touches)
    {
    }
    public void OnRelease(NangjangEumsikSpawner spawner)
    {
        Debug.Log("onRelease");
        StartCoroutine(ClickBtn(spawner));

    }

    protected bool TouchFilter(MTouch touch)
    {
        RaycastHit hit;
        return col.Raycast(touch.ToRay(), out hit, 1000f);
    }
  
    /// <summary>
    /// The wait is exactly the clip's length, so the ad starts only after the press animation ends.
    /// The anim field must be set in the Inspector and hold a clip with this name.
    /// </summary>
    IEnumerator ClickBtn(NangjangEumsikSpawner spawner)
    {
        anim.Play("buttonPlayAdsAnim");
        yield return new WaitForSeconds(anim.GetClip("buttonPlayAdsAnim").length);
        Singleton<UnityAdsJojulja>.Instance.ShowRewardAdExFood(spawner);
        yield return null;

    }
}
