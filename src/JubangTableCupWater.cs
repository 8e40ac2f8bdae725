/*
 * Animates the liquid inside a cup: its level, colour and surface waves. Start reads the shared
 * mesh's vertices, normals and indices, takes its colour from the cup's liquid and fills to full
 * through FillUp(1). Each Update feeds the cup's movement into a decaying peak that sets the wave
 * height, eases the colour toward its target, and lowers the level while drinking. The renderer is
 * hidden once the level is below 0.05. Free vertices are rippled and flat normals are rebuilt. The
 * straw drives StartDrinking, StopDrinking and IsDrinkFinished.
 */
using UnityEngine;

public class JubangTableCupWater : MonoBehaviour
{
	public float res;
	
	private Vector3[] verticesOrg;

	private Vector3[] verticesBuffer;
	
	public float WarmupTime = 1f;

	public float MaxWaveHeight = 1f;

	public float MaxTimeSpeed = 5f;

	public Transform topBone;

	public float fill;

	private Vector3 orgP;
	
	private float topLen;

	private bool isDrinkStart;

	public float curHeight;
	
	private Material glassLiquidMat;

	private int waterColor;

	private Color currentColor;
	private Color colorTarget; 

	private float t;

	private Mesh mesh; 
	
	private MeshFilter mf;

	private int[] indices;

	private Vector3[] normals;

	public JubangTableCup jsCup;

	private Vector3 lastCupPos;

	private float peakMovement;
	private float mag;

	private bool isFillingStart;

	private void Start()
	{
		// The shared mesh is edited in place, which is why OnDestroy writes the original vertices
		// back.
		mesh = GetComponent<SkinnedMeshRenderer>().sharedMesh;
		verticesOrg = mesh.vertices;
		verticesBuffer = mesh.vertices;
		normals = mesh.normals;
		indices = mesh.GetIndices(0);
		
		isDrinkStart = false;

		orgP = topBone.localPosition;
		
		topLen = 0.07f;

		curHeight = 0f;
		
		glassLiquidMat = GetComponent<SkinnedMeshRenderer>().material;
		waterColor = Shader.PropertyToID("_Color");

		var liquidFood = jsCup.Instance;
		this.currentColor = liquidFood.GetColor();

		this.colorTarget = currentColor;

		lastCupPos = jsCup.transform.position;
		peakMovement = 0;
		
		curHeight = 1f;
		FillUp(curHeight);
		
		GetComponent<Renderer>().enabled = true;
	}

	private void FillUp(float top)
	{
		if (!isFillingStart)
		{
			isFillingStart = true;
		}
		
		// A level of 1 puts the bone at x = -0.07 with scale 1.43, and a level of 0 gives orgP.y
		// with scale 1; at 0.5 the scale is 1.215.
		var newP = MathHelper.Remap(top, 0, 1, orgP.y, -topLen);
		var newS = MathHelper.Remap(top, 0, 1, 1, 1.43f);
		topBone.localPosition = new Vector3(newP, topBone.localPosition.y, topBone.localPosition.z);
		topBone.localScale = new Vector3(newS, newS, newS);
	}

	private void GenerateInstance()
	{
		LiquidFoodInstance liquidFoodInstance = new LiquidFoodInstance(this.currentColor);
		Singleton<EumsikJojulja>.Instance.addTableLiquid(liquidFoodInstance);
	}

	private void Update()
	{
		var cupPos = jsCup.transform.position;
		var movement = (cupPos - lastCupPos).magnitude;

		if (movement > peakMovement)
		{
			peakMovement = movement;
		}
		
		// mag eases toward the movement peak, or toward 1 while drinking, but is clamped at
		// 0.0008, so waves top out at MaxWaveHeight*1.6.
		mag = Mathf.Clamp(Mathf.Lerp(mag, isDrinkStart ? 1 : peakMovement, Time.deltaTime), 0f, 0.0008f);
		
		currentColor = Color.Lerp(currentColor, colorTarget, 3 * Time.deltaTime);
		glassLiquidMat.SetColor(waterColor, currentColor);

		if (isDrinkStart)
		{
			if (curHeight > 0.001f)
			{
				// The level falls by 0.3 per second, so a full cup drops below the 0.05 cutoff in
				// about 3.2 seconds.
				curHeight -= Time.deltaTime * 0.3f;

				FillUp(curHeight);
			}
		}

		if (curHeight < 0.05f)
		{
			GetComponent<SkinnedMeshRenderer>().enabled = false;
		}
		
		t += Time.deltaTime * MaxTimeSpeed;

		var maxHeight = MaxWaveHeight*(mag*2000);

		for (var i = 0; i < verticesOrg.Length; i++)
		{
			var v = verticesOrg[i];
			// Vertices with any first-bone weight above 0.001 stay still; only those with none are
			// rippled.
			var weight =  mesh.boneWeights[i].weight1;

			if (weight > 0.001f)
			{
				weight = 0;
			}
			else
			{
				weight = 1;
			}
			
			v.y += Mathf.Sin(v.x* res+t)*maxHeight*weight;
			v.y += Mathf.Cos(v.z*res+t) * maxHeight*weight;

			verticesBuffer[i] = v;
		}

		mesh.vertices = verticesBuffer;
		
		// Each triangle's face normal is written to its three vertices, so a shared vertex keeps
		// the normal of the last triangle that touched it.
		for (int i = 0; i < indices.Length; i += 3)
		{
			int i1 = indices[i];
			int i2 = indices[i + 1];
			int i3 = indices[i + 2];
			Vector3 v1 = verticesBuffer[i1];
			Vector3 v2 = verticesBuffer[i2];
			Vector3 v3 = verticesBuffer[i3];
			Vector3 normal = Vector3.Cross(v2 - v1, v3 - v1).normalized;
			normals[i1] = normal;
			normals[i2] = normal;
			normals[i3] = normal;
		}
		mesh.normals = normals;

		lastCupPos = jsCup.transform.position;
		// The movement peak decays by 5% per frame, so waves die down once the cup stops.
		peakMovement *= 0.95f;
	}

	private void OnDestroy()
	{
		mesh.vertices = verticesOrg;
		// Reading .material in Start made a per-renderer copy, which is destroyed here.
		Destroy(glassLiquidMat);
	}

	public void UpdateColor(Color color)
	{
		colorTarget = color;
	}

	public Color GetColor()
	{
		return currentColor;
	}

	public void SetColor(Color color)
	{
		this.currentColor = color;
		this.colorTarget = color;
	}

	public void StartDrinking()
	{
		isDrinkStart = true;
	}

	public void StopDrinking()
	{
		isDrinkStart = false;
	}

	public bool IsDrinkFinished()
	{
		return curHeight < 0.05f;
	}
}
