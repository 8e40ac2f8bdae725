using UnityEngine;

/// <summary>
/// A kitchen tool icon's highlight: its Animation plays aniClip while a plate is held over it, and
/// idleClip otherwise.
/// </summary>
public class JubangGiguAni : MonoBehaviour
{
    public Animation anim;
    public string aniClip = "giguAni";
    public string idleClip = "giguIdle";

    private void Awake()
    {
        if (anim == null)
            anim = GetComponent<Animation>();
    }

    public void PlayAnimation()
    {
        anim.Play(aniClip);
    }

    public void PlayIdleAnimation()
    {
        anim.Play(idleClip);
    }

    public float GetAniLen()
    {
        return anim.GetClip(aniClip).length;
    }
}
