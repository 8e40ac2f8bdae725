/*
 * Moves the bottom bone of a liquid stream toward the CupWater top bone while the stream runs, and
 * back to its starting spot otherwise. startStream and endStream switch the particle system and
 * the running flag together, and Update eases the bone each frame.
 */
using UnityEngine;

public class JungLiquidStream : MonoBehaviour
{
	private Color colorTarget;

	private float lastStreamTime;

	public bool running;

	private bool firstRun;

	public ParticleSystem streamParticle;

	private Material mat;

	private int _Color;

	private Color currentColor;

	private bool smallStream;

	private float firstRunTime;

	private JewsergiJojulja JewsergiJojulja;

	private int waterColor;

	public Transform BottomBone;

	private Vector3 targetBonePos;

	private Vector3 bonePos;

	private Vector3 orgBonePos;

	private void Start()
	{
		this.running = false;
		this.JewsergiJojulja = Singleton<JewsergiJojulja>.Instance;
		this.streamParticle.Stop();
		this.orgBonePos = this.BottomBone.position;
		this.bonePos = this.BottomBone.position;
	}

	private void Update()
	{
		if (this.running)
		{
			if (Singleton<CupWater>.Instance != null)
			{
				// If CupWater has no instance, the previous target is kept.
				this.targetBonePos = Singleton<CupWater>.Instance.topBone.position;
			}
		}
		else
		{
			this.targetBonePos = this.orgBonePos;
		}
		// Each frame closes a Time.deltaTime × 10 fraction of the gap, about a sixth at 60 fps.
		this.bonePos = Vector3.Lerp(this.bonePos, this.targetBonePos, Time.deltaTime * 10f);
		this.BottomBone.position = this.bonePos;
	}

	public void startStream()
	{
		this.streamParticle.Play();
		this.running = true;
	}

	public void endStream()
	{
		this.streamParticle.Stop();
		this.running = false;
	}
}
