using UnityEngine;

/// <summary>
/// Handle of a looping sound from SoriJojulja.PlayLoop; the caller passes it back each frame.
/// </summary>
public class SoriJeryo
{
    public AudioSource Source;
}
