/*
 * Keeps a food item at a fixed depth relative to the oven pan while the oven is closed, and emits
 * smoke while it does. SetRigid freezes the item's Z, stores its offset from the pan and starts
 * following. FinishRigid unfreezes it, and five seconds later DelaySmoke stops the following and
 * the smoke.
 */
using System.Collections;
using UnityEngine;

public class ObeunFood : MonoBehaviour
{
    private EumsikMulchae fgo;

    private Transform trans;
    private Rigidbody rigid;
    private bool isReleased = false;
    private float offsetZ = 0f;
    private float t;
    private float waveHeight;
    private Vector3 noise;
    private bool isAttached = false;
    private float random;
    private Transform obeunPan;

    private Vector2 BoilingJitterSpeed = new Vector2(1.0f, 6.5f);
    private Vector2 BoilingJitterAmount = new Vector2(0, 0.1f);

    void Start()
    {
        this.trans = transform;
        this.fgo = trans.GetComponent<EumsikMulchae>();
        rigid = GetComponent<Rigidbody>();
        this.offsetZ = 0;
        obeunPan = Singleton<ObeunJojulja>.Instance.ObeunPan.transform;
    }

    public void SetRigid()
    {
        rigid.constraints = RigidbodyConstraints.FreezePositionZ;
        // Stopping the coroutine by name cancels a pending DelaySmoke, so a quick reopen and close
        // does not end the smoke early.
        this.StopCoroutine("DelaySmoke");
        isReleased = true;

        this.offsetZ = this.obeunPan.position.z - this.trans.position.z;
    }

    public void FinishRigid()
    {
        rigid.constraints = RigidbodyConstraints.None;
        this.StartCoroutine("DelaySmoke");
    }

    void FixedUpdate()
    {
        if (isReleased)
        {
            // Each physics step, Z is rewritten as pan Z minus the stored offset, so the food
            // keeps its depth as the pan slides.
            trans.position = new Vector3(trans.position.x, trans.position.y, obeunPan.position.z - this.offsetZ);
        }
    }

    private void Update()
    {
        if (isReleased)
        {
            // Smoke fires only on every fifth frame.
            if (Time.frameCount % 5 == 0)
            {
                Singleton<ParticleHub>.Instance.FireEffect(ref Singleton<ParticleHub>.Instance.OvenFoodSmoke, trans.position);
            }
        }
        else
        {
            Singleton<ParticleHub>.Instance.StopEffect(ref Singleton<ParticleHub>.Instance.OvenFoodSmoke);
        }
    }

    IEnumerator DelaySmoke()
    {
        yield return new WaitForSeconds(5f);

        isReleased = false;
        yield return null;
    }
}
