using UnityEngine;

/// <summary>
/// One sound effect (효과): the clip SoriJojulja plays for it.
/// </summary>
[System.Serializable]
public class SoriHyogwa
{
    public AudioClip clip;
}
