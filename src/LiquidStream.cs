/*
 * Drives the pouring stream. startStream plays the particles, sets their color and the mesh
 * material's color from JewsergiJojulja, and sets running. While running, each Update eases the
 * bottom bone's x toward a value taken from the cup water's top bone; once stopped, the bone jumps
 * back to where Start found it.
 */
using UnityEngine;

public class LiquidStream : Singleton<LiquidStream> {

	public ParticleSystem streamParticle;
	public Transform BottomBone;
	private Vector3 targetBonePosOrg;
	private Vector3 targetBonePos;
	private Vector3 bonePos;
	private Vector3 orgBonePos;

	public Transform meshTr;
	SkinnedMeshRenderer renderer;

	private Material tgMat;

	private Color colorTarget;

	private float lastStreamTime;

	public bool running;
	private bool firstRun;
	int _Color;

	public float minStreamLen;
	public float maxStreamLen;

	private Color currentColor;

	private bool smallStream;
    private float firstRunTime;

	private JewsergiJojulja JewsergiJojulja;


	// Use this for initialization
	void Start () {
		running = false;

		JewsergiJojulja = Singleton<JewsergiJojulja>.Instance; 
		streamParticle.Stop();
		orgBonePos = BottomBone.localPosition;
		bonePos = BottomBone.localPosition;
		renderer = meshTr.GetComponent<SkinnedMeshRenderer>();
		tgMat = renderer.material;
	}

    private int waterColor;

    void Update()
    {
        if (running)
        {
			if(Singleton<CupWater>.Instance != null)
				targetBonePosOrg = Singleton<CupWater>.Instance.topBone.localPosition;
            // Passes the cup bone's x to MathHelper.Remap with source range 0 to -0.07 and target
            // range -0.3 to 0; y and z stay at the bone's starting values.
            float targetX = MathHelper.Remap(targetBonePosOrg.x, 0f, -0.07f, -0.3f, 0);
            Vector3 newPos = new Vector3(targetX, orgBonePos.y, orgBonePos.z);
            // The factor is 0.5 at 60 frames per second; Vector3.Lerp clamps it at 1, so below 30
            // frames per second the bone snaps straight to the target.
            targetBonePos = Vector3.Lerp(targetBonePos, newPos, Time.deltaTime * 30.0f);
        }
        else
        {
            targetBonePos = orgBonePos;
        }

        BottomBone.localPosition = targetBonePos;
    }

	public void startStream()
	{
		streamParticle.Play();
		running = true;
		tgMat.SetColor("_Color",Singleton<JewsergiJojulja>.Instance.CalculateColor	());
		streamParticle.startColor = Singleton<JewsergiJojulja>.Instance.CalculateColor();

    }

	public void endStream()
	{
		streamParticle.Stop();
		running = false;

	}
}
