using UnityEngine;

/// <summary>
/// One particle effect of ParticleHub: its system and the transform it fires from.
/// </summary>
[System.Serializable]
public struct ParticleHubEffect
{
    public ParticleSystem particles;
    public Transform trans;
}
