using UnityEngine;

/// <summary>
/// The shared particle effects: each one is moved to where it is fired and emits a burst there.
/// </summary>
public class ParticleHub : Singleton<ParticleHub>
{
    public ParticleHubEffect DeepFryerBubbels;
    public ParticleHubEffect HuraiLiquidBubble;
    public ParticleHubEffect OvenFoodSmoke;
    public ParticleHubEffect OvenLiquidBubble;
    public ParticleHubEffect domaCutparticle;
    public ParticleHubEffect huraiOilbubble;

    void Awake()
    {
        SetTrans(ref DeepFryerBubbels);
        SetTrans(ref HuraiLiquidBubble);
        SetTrans(ref OvenFoodSmoke);
        SetTrans(ref OvenLiquidBubble);
        SetTrans(ref domaCutparticle);
        SetTrans(ref huraiOilbubble);
    }

    static void SetTrans(ref ParticleHubEffect effect)
    {
        if (effect.trans == null && effect.particles != null)
            effect.trans = effect.particles.transform;
    }

    /// <summary>
    /// One particle at the position, in the effect's own colour.
    /// </summary>
    public void FireEffect(ref ParticleHubEffect effect, Vector3 position)
    {
        effect.trans.position = position;
        effect.particles.Emit(1);
    }

    public void FireEffect(ref ParticleHubEffect effect, Vector3 position, Color color, int count)
    {
        effect.trans.position = position;
        effect.particles.startColor = color;
        effect.particles.Emit(count);
    }

    /// <summary>
    /// Stops the effect's emission; particles already out live on.
    /// </summary>
    public void StopEffect(ref ParticleHubEffect effect)
    {
        effect.particles.Stop();
    }
}
