using UnityEngine;

/// <summary>
/// Full-screen sprite in front of the view that fades it to white, back to clear from white, or to
/// black over FadeTime, and tells when a fade to white or to clear has ended. Once clear, the sprite
/// is switched off.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class FadingJojulja : MonoBehaviour
{
    public event System.Action FadedToWhite;
    public event System.Action FadedToClear;

    public float FadeTime = 0.5f;

    enum Fade { None, White, Clear, Black }

    SpriteRenderer sprite;
    Fade fade = Fade.None;
    Color from;
    Color to;
    float time;

    void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    public void FadeToWhite()
    {
        Begin(Fade.White, Color.white);
    }

    public void FadeToClearFromWhite()
    {
        sprite.enabled = true;
        sprite.color = Color.white;
        Begin(Fade.Clear, new Color(1f, 1f, 1f, 0f));
    }

    public void FadeToBlack()
    {
        Begin(Fade.Black, Color.black);
    }

    void Begin(Fade next, Color target)
    {
        // A fade starts from what is on screen; a switched-off sprite is clear.
        from = sprite.enabled ? sprite.color : new Color(target.r, target.g, target.b, 0f);
        to = target;
        sprite.enabled = true;
        sprite.color = from;
        time = 0f;
        fade = next;
    }

    void Update()
    {
        if (fade == Fade.None)
            return;
        time += Time.deltaTime;
        float k = Mathf.Clamp01(time / FadeTime);
        sprite.color = Color.Lerp(from, to, k);
        if (k < 1f)
            return;
        Fade ended = fade;
        fade = Fade.None;
        if (ended == Fade.Clear)
        {
            sprite.enabled = false;
            if (FadedToClear != null)
                FadedToClear();
        }
        else if (ended == Fade.White)
        {
            if (FadedToWhite != null)
                FadedToWhite();
        }
    }
}
