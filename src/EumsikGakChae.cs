/*
 * Per-instance state for one piece of food built from an EumsikBoksa blueprint: a cloned display
 * mesh whose vertex colours carry spice splats and boiling tint, a 2D hull with its area,
 * transforms and bounds, and scalar seasoning and cooking levels. Tool and spice calls raise those
 * levels within 0..1. Each render, DrawFront picks a texture pair and blend from them, and
 * EvaluateInstanceTaste turns them into a score against a JuingongEumsikPyungga. Shader property
 * ids and cooking thresholds come from the EumsikJojulja singleton, and camera access for splats
 * goes through GameCamera. The Root-prefixed methods delegate to the same work on this instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EumsikGakChae
{
	/// <summary>
	/// Vertex colour every cloned mesh starts with; RootAddSpiceSplat compares only its RGB to tell
	/// untouched vertices from tinted ones, and the zero alpha means no splat weight yet.
	/// </summary>
	private static Color32 OrgColor = new Color32(255, 255, 255, 0);
	public EumsikBoksa OriginBlueprint;    // 설계도
	public Mesh DisplayMesh;                // 출력될 Mesh
	/// <summary>
	/// One entry per hull index, so every three consecutive points form a triangle; each vertex's z
	/// is dropped.
	/// </summary>
	public Vector2[] HullTriangles;         // 메시 위부분 외곽선 데이터
	/// <summary>
	/// Sum of the hull triangle areas measured in the x-y plane.
	/// </summary>
	public float HullArea;                  // 윗 면적
	public int FixtureCount = 0;
	public EumsikMulchae Object;           // 객체 참조
	public Vector3 ObjectPositions;
	public Quaternion ObjectRotation;
	public int OriginInstanceID;            // 원본 인스턴스 
	public Matrix4x4 localTransform;
	public Matrix4x4 objectTransform;
	/// <summary>
	/// Cached parent * objectTransform from the last Render call.
	/// </summary>
	private Matrix4x4 worldTransform;
	/// <summary>
	/// Set to this instance by the constructor; RootAddSpiceSplat reads its Object transform and
	/// rootAABBSize.
	/// </summary>
	public EumsikGakChae rootFoodInstance;  // 상위 식재료 객체
	public BoxCollider attachmentCollider;
	public Bounds rootAABB;
	public Vector3 rootAABBCenter;
	public Vector3 rootAABBSize;
	public float foodEvalVal;               // 식재료 가치

	public float Salty;
	public float Peppery;
	public float Hot;
	public float Sour;                     // 들어간 양념 정도
	public float Soy;
	public float Ketchup;
	public float Dressing;
	public float Fryed;
	public float Baked;
	public float Boiled;
	public float IsCooked;                   // 요리 상태
	public bool Sliced;                    // 잘렸는지
	public float DeepFryed;
	public Material frontMaterial;
	
	/// <summary>
	/// Shader property ids copied from the EumsikJojulja singleton in the constructor and used by
	/// DrawFront to set textures and blend.
	/// </summary>
	private int _Blend, _ModColor, _MainTex, _SecTex, _ModColorBlend, _SplatOffset;

	public GiguHyogwa PrimaryEffect;
	public float Heat;                 // 열!
	private Vector2 splatOffset;
	public bool isPiece = false;       // 식재료 조각

	public bool egg__isSkinOff = false;

	/// <summary>
	/// With constructFromBlueprint false, DisplayMesh stays null, while GetBounds, DrawFront and
	/// the colour methods all read DisplayMesh. The material and blueprint texture are set in both
	/// cases, so blueprint.Texture is read either way.
	/// </summary>
	public EumsikGakChae(EumsikBoksa blueprint, int originInstanceID, bool constructFromBlueprint)
	{
		OriginBlueprint = blueprint;
		OriginInstanceID = originInstanceID;

		this.objectTransform = this.localTransform = Matrix4x4.identity;
		
		if (constructFromBlueprint)
		{
			// Cloning lets each instance recolour its own vertices without changing the blueprint
			// mesh.
			DisplayMesh = MeshExtensions.Clone(OriginBlueprint.DisplayMesh); //원본 식재료 Mesh를 복제해서 출력
			
			Color32[] rawColors = new Color32[DisplayMesh.vertexCount];
			for(int i = 0; i < DisplayMesh.vertexCount; i++)
			{
				rawColors[i] = OrgColor;
			}
			DisplayMesh.colors32 = rawColors;

			// Runs after the clone because RootComputeAABB reads the DisplayMesh bounds.
			ConstructHullTriangleFromMesh(OriginBlueprint.HullMesh);
			RootComputeAABB();         // 경계 계산
		}
		else
		{
			DisplayMesh = null; //Root식재료는 출력할 필요 없음.
		}

		rootFoodInstance = this; //상위 식재료 로 설정
		FixtureCount = 0;
		
		// Each instance gets its own material, so the textures and blend that DrawFront sets apply
		// only to this food.
		frontMaterial = new Material(Singleton<EumsikJojulja>.Instance.FoodFrontMaterial);
		frontMaterial.mainTexture = blueprint.Texture.GetTexture(); //기본 텍스쳐로 설정
		_MainTex = Singleton<EumsikJojulja>.Instance._MainTex;
		_SecTex = Singleton<EumsikJojulja>.Instance._SecTex;
		_Blend = Singleton<EumsikJojulja>.Instance._Blend;
		_ModColor = Singleton<EumsikJojulja>.Instance._ModColor;
		_ModColorBlend = Singleton<EumsikJojulja>.Instance._ModColorBlend;
		_SplatOffset = Singleton<EumsikJojulja>.Instance._SplatOffset;
	}

	/// <summary>
	/// Expects submesh 0 to be a triangle list whose index count is a multiple of three, since each
	/// group start reads i+1 and i+2.
	/// </summary>
	public void ConstructHullTriangleFromMesh(Mesh hull)
	{
		int[] hullMeshIndices = hull.GetIndices(0); //0번 인덱스 가져오기
		Vector3[] vertices = hull.vertices;  //Hull 메쉬의 정점 좌표 가져오기

		HullTriangles = new Vector2[hullMeshIndices.Length];

		HullArea = 0f;
		for (int i = 0; i < hullMeshIndices.Length; i++)
		{
			if (i % 3 == 0) //trangles[0], trangles[1], trangles[2], trangles[3]...
			{
				//삼각 그룹으로 point 설정. 
				// i % 3 == 0 => 0, 3, 6, 9... 3개씩 증가 (넓이)
				Vector3 vec1 = vertices[hullMeshIndices[i]];
				Vector3 vec2 = vertices[hullMeshIndices[i + 1]];
				Vector3 vec3 = vertices[hullMeshIndices[i + 2]];

				// Shoelace formula on x and y: for points (0,0), (2,0), (0,2) this gives |0 +
				// 2*(2-0) + 0| * 0.5 = 2.
				HullArea += Math.Abs( vec1.x * (vec2.y - vec3.y) + vec2.x * (vec3.y - vec1.y) + vec3.x * (vec1.y - vec2.y)) * 0.5f;
			}

			// The Vector3 to Vector2 conversion keeps only x and y.
			Vector3 point = vertices[hullMeshIndices[i]];
			HullTriangles[i] = point; // 정점 목록
		}
	}

	/// <summary>
	/// Delegates straight to Render; renderQueue is passed by reference so that successive draws
	/// get increasing queue values.
	/// </summary>
	public void RootRender(ref Matrix4x4 parentTransform, int layer, ref int renderQueue, bool UseBackRender)
	{
		Render(ref parentTransform, layer, ref renderQueue, UseBackRender);
	}

	//게임로직과 연관된 부분
	public void Render(ref Matrix4x4 parentTransform, int layer, ref int renderQueue, bool UseBackRender)
	{
		// Parent times object matrix, so the object transform is applied to mesh vertices first.
		worldTransform = parentTransform * objectTransform;  //월드 좌표계로 보기 위해 transform
		//Root부터 localObject 식재료로 transform 과정

		int actualRenderQueue = ++renderQueue;
		
		// renderQueue is incremented before use: a caller passing 3000 draws this food at 3001 and
		// gets 3001 back.
		DrawFront(ref this.worldTransform, actualRenderQueue, layer);
	}

	/// <summary>
	/// Copies the seasoning levels, cooking levels and PrimaryEffect; Heat, IsCooked, Sliced and
	/// the vertex colours are left unchanged.
	/// </summary>
	public void CopyCookingState(EumsikGakChae EumsikGakChae)
	{
		Salty = EumsikGakChae.Salty;
		Peppery = EumsikGakChae.Peppery;
		Hot = EumsikGakChae.Hot;
		Sour = EumsikGakChae.Sour;
		this.Soy = EumsikGakChae.Soy;
		this.Ketchup = EumsikGakChae.Ketchup;
		this.Dressing = EumsikGakChae.Dressing;
		Fryed = EumsikGakChae.Fryed;
		Boiled = EumsikGakChae.Boiled;
		Baked = EumsikGakChae.Baked;
		DeepFryed = EumsikGakChae.DeepFryed;
		PrimaryEffect = EumsikGakChae.PrimaryEffect;
	}

	/// <summary>
	/// Chooses a main texture, a secondary texture and a blend factor from the cooking levels, then
	/// queues the mesh with Graphics.DrawMesh on the given layer.
	/// </summary>
	private void DrawFront(ref Matrix4x4 storedWorldTransform, int setRenderQueue, int layer)
	{
		Material mat = this.frontMaterial;

		// Deep frying takes precedence over the other branches; when none of the three levels is
		// set, both slots get the raw texture with blend 0.
		if(this.Fryed != 0 || this.Baked != 0 || this.DeepFryed != 0)
		{
			if(this.DeepFryed != 0)
			{
				mat.SetTexture(_MainTex, OriginBlueprint.DeepFryedTexture.GetTexture());
			
				// The secondary texture shows the stronger of frying and baking, or the raw
				// texture if neither is set; a tie goes to baked.
				if(Fryed == 0 && Baked == 0)
					mat.SetTexture(_SecTex, OriginBlueprint.Texture.GetTexture());
				else if (Fryed > Baked) //튀겼거나
					mat.SetTexture(_SecTex, OriginBlueprint.FryedTexture.GetTexture());
				else //굽거나
					mat.SetTexture(_SecTex, OriginBlueprint.BakedTexture.GetTexture());

				// The blend falls as deep frying rises: DeepFryed 0.3 gives 0.7.
				mat.SetFloat(_Blend, 1f - this.DeepFryed);
			}
			else if(this.Fryed != 0 && this.Baked != 0) //튀기면서 굽기도 했을 때
			{
				// When both are present, PrimaryEffect decides: FRYING makes fried the secondary
				// texture blended by Fryed; any other effect makes baked the secondary texture
				// blended by Baked.
				if(PrimaryEffect == GiguHyogwa.FRYING)
				{
					mat.SetTexture(_MainTex, OriginBlueprint.BakedTexture.GetTexture());
					mat.SetTexture(_SecTex, OriginBlueprint.FryedTexture.GetTexture());
					mat.SetFloat(_Blend, Fryed);
				}
				else
				{
					mat.SetTexture(_MainTex, OriginBlueprint.FryedTexture.GetTexture());
					mat.SetTexture(_SecTex, OriginBlueprint.BakedTexture.GetTexture());
					mat.SetFloat(_Blend, Baked);
				}
			}
			else if(this.Fryed != 0) //튀김만 했을 때
			{
				mat.SetTexture(_MainTex, OriginBlueprint.Texture.GetTexture());
				mat.SetTexture(_SecTex, OriginBlueprint.FryedTexture.GetTexture());
				mat.SetFloat(_Blend, Fryed);
			}
			else if(this.Baked != 0) //굽기
			{
				mat.SetTexture(_MainTex, OriginBlueprint.Texture.GetTexture());
				mat.SetTexture(_SecTex, OriginBlueprint.BakedTexture.GetTexture());
				mat.SetFloat(_Blend, Baked);
			}
		}
		else
		{
			mat.SetFloat(_Blend, 0f);
			mat.SetTexture(_MainTex, OriginBlueprint.Texture.GetTexture());
			mat.SetTexture(_SecTex, OriginBlueprint.Texture.GetTexture());
		}

		// Applied on every draw because Render hands out a new queue value with each call.
		mat.renderQueue = setRenderQueue;

		Graphics.DrawMesh(this.DisplayMesh, storedWorldTransform, mat, layer);
	}

	public Vector2 GetColliderPos() //충돌체의 position 값을 가져옴.
	{
		// Prefers the collider on Object; without an Object, attachmentCollider is used. Only the
		// x and y of the bounds centre are returned.
		if(Object != null)
		{
			Vector3 center = Object.GetComponent<Collider>().bounds.center;
			return new Vector2(center.x, center.y);
		}
		else
		{
			Vector3 center = attachmentCollider.bounds.center;
			return new Vector2(center.x, center.y);
		}
	}

	/// <summary>
	/// Caches the transformed bounds with their centre and size; RootAddSpiceSplat sizes its brush
	/// from rootAABBSize.
	/// </summary>
	public void RootComputeAABB()
	{
		rootAABB = GetBounds();
		rootAABBCenter = rootAABB.center;
		rootAABBSize = rootAABB.size;
	}

	public void RootAddSpiceTaste(SpiceTaste taste, float multiplier)
	{
		AddSpiceTaste(taste, multiplier);
	}

	/// <summary>
	/// Adds to one seasoning level, clamped to 0..1; salt grows by 0.01 per unit of multiplier and
	/// the others by 0.05. Example: Salty 0.995 with multiplier 1 becomes 1.005, clamped to 1.
	/// Tastes without a case change nothing.
	/// </summary>
	internal void AddSpiceTaste(SpiceTaste taste, float multiplier)
	{
		bool needInvalidate = false;
		
		switch(taste)
		{
			case SpiceTaste.SALT:
				float orgSalt = Salty;
				Salty = Mathf.Clamp01(Salty + (0.01f * multiplier));
				if (orgSalt < 1 && Salty >= 1)
					needInvalidate = true;
				break;
			case SpiceTaste.PEPPER:
				float orgPepper = Peppery;
				Peppery = Mathf.Clamp01(Peppery + (0.05f * multiplier));
				if (orgPepper < 1 && Peppery >= 1)
					needInvalidate = true;
				break;
			case SpiceTaste.HOT_SAUCE:
				float orgHot = Hot;
				Hot = Mathf.Clamp01(Hot + (0.05f * multiplier));
				if (orgHot < 1 && Hot >= 1)
					needInvalidate = true;
				break;
			case SpiceTaste.LEMON:
				float orgSour = Sour;
				Sour = Mathf.Clamp01(Sour + (0.05f * multiplier));
				if (orgSour < 1 && Sour >= 1)
					needInvalidate = true;
				break;
			case SpiceTaste.SOY:
				float orgSoy = Soy;
				Soy = Mathf.Clamp01(Soy + (0.05f * multiplier));
				if (orgSoy < 1 && Soy >= 1)
					needInvalidate = true;
				break;
			case SpiceTaste.KETCHUP:
				float orgKetchup = Ketchup;
				Ketchup = Mathf.Clamp01(Ketchup + (0.05f * multiplier));
				if (orgKetchup < 1 && Ketchup >= 1)
					needInvalidate = true;
				break;
			case SpiceTaste.DRESSING:
				float orgDressing = Dressing;
				Dressing = Mathf.Clamp01(Dressing + (0.05f * multiplier));
				if (orgDressing < 1 && Dressing >= 1)
					needInvalidate = true;
				break;
		}
	}

	/// <summary>
	/// Paints a spice colour onto the display mesh vertices near a world point; reads Object and
	/// rootFoodInstance.Object, so both must be set.
	/// </summary>
	internal void RootAddSpiceSplat(Color32 color, Vector3 intersection, bool projectIntersection)
	{
		Vector3[] vertices = DisplayMesh.vertices;
		Color32[] colors = DisplayMesh.colors32;
		
		// Ray from the camera through the point's screen position, so a projected hit lands on the
		// surface facing the camera.
		Ray ray = Singleton<GameCamera>.Instance.getCam().ScreenPointToRay(Singleton<GameCamera>.Instance.getCam().WorldToScreenPoint(intersection));
		RaycastHit hit;
		// Only when projecting, the point snaps to where that ray hits this object's MeshCollider
		// within 1000 units; otherwise the given point is used.
		if(projectIntersection && Object.GetComponent<MeshCollider>().Raycast(ray, out hit, 1000))
		{
			intersection = hit.point;
		}
		
		// World to root local, then undo this instance's objectTransform, giving a point in
		// DisplayMesh vertex space.
		Matrix4x4 matrix = objectTransform.inverse * rootFoodInstance.Object.trans.worldToLocalMatrix;

		Vector3 p = matrix.MultiplyPoint(intersection);
		// Half the root AABB height plus half its depth: size y 2 and z 4 give 3, which is then
		// scaled by TrayItemThresholdOffset. The result is compared against squared distances.
		float characteristicLength = (float)((rootFoodInstance.rootAABBSize.y * 0.5) + (rootFoodInstance.rootAABBSize.z * 0.5));
		float overThresh = characteristicLength * Singleton<GiguJojulja>.Instance.TrayItemThresholdOffset;
		
		// Projected splats tint four times faster than unprojected ones.
		float lerpMt = (projectIntersection ? 0.4f : 0.1f);
		
		int add = 20;
		int setMaximum = 150;
		
		for (int i = 0; i < vertices.Length; i++)
		{
			float vert_p = (p - vertices[i]).sqrMagnitude;
			if(vert_p < overThresh)
			{
				// Untouched vertices, whose RGB is still the starting white, take the spice colour
				// outright; others move 40% or 10% toward it, truncated to a byte: 200 toward 250
				// at 0.4 gives 220.
				if (colors[i].r == OrgColor.r && colors[i].g == OrgColor.g && colors[i].b == OrgColor.b)
				{
					colors[i].r = color.r;
					colors[i].g = color.g;
					colors[i].b = color.b;
				}
				else
				{
					colors[i].r = (byte)Mathf.Lerp(colors[i].r, color.r, lerpMt);
					colors[i].g = (byte)Mathf.Lerp(colors[i].g, color.g, lerpMt);
					colors[i].b = (byte)Mathf.Lerp(colors[i].b, color.b, lerpMt);
				}

				int compoVal = colors[i].a;
				
				// Alpha rises by 20 per splat only while the result stays below 150, so from 0 it
				// goes 20, 40 and so on up to 140 and stops there.
				if (compoVal + add < setMaximum)
				{
					compoVal += add;
				}
				
				colors[i].a = compoVal <= 255 ? (byte)compoVal : (byte)255;
			}
		}
		
		// The colour array is a working copy and must be assigned back to reach the mesh.
		DisplayMesh.colors32 = colors;
	}

	/// <summary>
	/// Moves every vertex colour 10% toward a fixed RGB target and raises alpha by 1 while the
	/// result stays below 100, so alpha tops out at 99 from zero. Red from 200 gives 205.4, stored
	/// as 205.
	/// </summary>
	internal void AddBoiledColor() //메인 Food에만 입력됨
	{
		Vector3[] vertices = DisplayMesh.vertices;
		Color32[] colors = DisplayMesh.colors32;

		int add = 1;

		for (int i = 0; i < vertices.Length; i++)
		{
			colors[i].r = (byte)Mathf.Lerp(colors[i].r, 254, 0.1f);
			colors[i].g = (byte)Mathf.Lerp(colors[i].g, 81, 0.1f);
			colors[i].b = (byte)Mathf.Lerp(colors[i].b, 169, 0.1f);
			
			int compoVal = colors[i].a;
			
			if (compoVal + add < 100)
			{
				compoVal += add;
			}

			colors[i].a = compoVal <= 255 ? (byte)compoVal : (byte)255;
		}
		
		DisplayMesh.colors32 = colors;
	}
	
	public Color GetLiquidColor()
	{
		return OriginBlueprint.LiquidColor;
	}
	
	/// <summary>
	/// Delegates straight to EvaluateOverSpice on this instance.
	/// </summary>
	public EumsikGop RootEvaluateOverSpice(JuingongEumsikPyungga FoodEvaluation)
	{
		return EvaluateOverSpice(FoodEvaluation);
	}
	
	/// <summary>
	/// Reports the first seasoning at or over its threshold, checked in the order salt, pepper,
	/// hot, sour, so salt wins when several pass; soy, ketchup and dressing are not checked here.
	/// </summary>
	public EumsikGop EvaluateOverSpice(JuingongEumsikPyungga FoodEvaluation)
	{
		if(this.Salty >= FoodEvaluation.SaltThreshold)
		{
			return EumsikGop.SALTY;
		}
		if(this.Peppery >= FoodEvaluation.PepperThreshold)
		{
			return EumsikGop.PEPPERY;
		}
		if(this.Hot >= FoodEvaluation.HotThreshold)
		{
			return EumsikGop.HOT;
		}
		
		if(this.Sour >= FoodEvaluation.SourThreshold)
		{
			return EumsikGop.SOUR;
		}
		
		return EumsikGop.NONE;
	}

	/// <summary>
	/// Starts both totals at zero and evaluates only this instance, so the result equals
	/// EvaluateInstanceTaste; the count is discarded.
	/// </summary>
	public float RootEvaluateFood(JuingongEumsikPyungga FoodEvaluation, bool useRawValues)
	{
		int instanceCount = 0;
		float score = 0;

		EvaluateFood(FoodEvaluation, ref score, ref instanceCount, useRawValues);

		return score;
	}

	/// <summary>
	/// Accumulating form: adds one to instanceCount and adds this instance's taste to scoreSum.
	/// </summary>
	public void EvaluateFood(JuingongEumsikPyungga foodEvaluation, ref float scoreSum, ref int instanceCount, bool useRawValues)
	{
		instanceCount = instanceCount + 1; //일단 식재료 수 계산

		scoreSum = scoreSum + EvaluateInstanceTaste(foodEvaluation, useRawValues);
	}

	/// <summary>
	/// Score is the base value for the ingredient kind, plus each seasoning value whose level meets
	/// the evaluation's threshold, plus each cooking value whose level meets the EumsikJojulja
	/// threshold, plus the Sliced value if sliced, plus IsCooked. NONE and PARSLEY have no case and
	/// start from 0. Example: base 10, salt over threshold worth 2, fried over threshold worth 3
	/// and IsCooked 0 give 15.
	/// </summary>
	public float EvaluateInstanceTaste(JuingongEumsikPyungga foodEvaluation, bool useRawValues)
	{
		float score = 0;
		
		switch (this.OriginBlueprint.Type)
		{
			case EumsikJongryu.POTATO:
				score = foodEvaluation.Potato;
				break;
			case EumsikJongryu.BANANA:
				score = foodEvaluation.Banana;
				break;
			case EumsikJongryu.CARROT:
				score = foodEvaluation.Carrot;
				break;
			case EumsikJongryu.CHICKEN:
				score = foodEvaluation.Chicken;
				break;
			case EumsikJongryu.EGGPLANT:
				score = foodEvaluation.Eggplant;
				break;
			case EumsikJongryu.STEAK:
				score = foodEvaluation.Steak;
				break;
			case EumsikJongryu.BREAD:
				score = foodEvaluation.Bread;
				break;
			case EumsikJongryu.CORN:
				score = foodEvaluation.Corn;
				break;                                  //옥수수
			case EumsikJongryu.FISH:
				score = foodEvaluation.Fish;
				break;              //생선
			case EumsikJongryu.MUSHROOM:
				score = foodEvaluation.Meshroom;
				break;                                  //버섯
			case EumsikJongryu.ONION:
				score = foodEvaluation.Onion;
				break;              //양파
			case EumsikJongryu.ORANGE:
				score = foodEvaluation.Orange;
				break;              //오렌지
			case EumsikJongryu.SAUSAGE:
				score = foodEvaluation.Sausage;
				break;              //소세지
			case EumsikJongryu.SHRIMP:
				score = foodEvaluation.Shrimp;
				break;              //새우
			case EumsikJongryu.STRAWBERRY:
				score = foodEvaluation.Strawberry;
				break;          //딸기
			case EumsikJongryu.TOMATO:
				score = foodEvaluation.Tomato;
				break;              //토마토
			case EumsikJongryu.WATERMELON:
				score = foodEvaluation.Watermelon;
				break;      //수박
			case EumsikJongryu.ZUCCHINI:
				score = foodEvaluation.Zucchini;
				break;          //주키니
			case EumsikJongryu.KIWI:
				score = foodEvaluation.Kiwi;
				break;              //키위
			case EumsikJongryu.BACON:
				score = foodEvaluation.Bacon;
				break;              //베이컨
			case EumsikJongryu.EGG:
				score = foodEvaluation.Egg;
				break;                  //계란
			case EumsikJongryu.FRYEGG:
				score = foodEvaluation.fryEgg;
				break;              //계란후라이
		}

		float spiceSum = 0;
		if(Salty >= foodEvaluation.SaltThreshold)
		{
			spiceSum += foodEvaluation.SaltValue;                   //스파이스 섞인 점수 추가
		}
		if(Peppery >= foodEvaluation.PepperThreshold)
		{
			spiceSum += foodEvaluation.PepperValue;
		}
		if(Hot >= foodEvaluation.HotThreshold)
		{
			spiceSum += foodEvaluation.HotValue;
		}
		if(Sour >= foodEvaluation.SourThreshold)
		{
			spiceSum += foodEvaluation.SourValue;
		}
		if(Soy >= foodEvaluation.SoyThreshold)
		{
			spiceSum += foodEvaluation.SoyValue;
		}
		if(Ketchup >= foodEvaluation.KetchupThreshold)
		{
			spiceSum += foodEvaluation.KetchupValue;
		}
		if(Dressing >= foodEvaluation.DressingThreshold)
		{
			spiceSum += foodEvaluation.DressingValue;
		}

		float prepSum = 0;
		EumsikJojulja INSTANCE = Singleton<EumsikJojulja>.Instance;

		if(Fryed >= INSTANCE.FryedThreshold)
		{
			prepSum += foodEvaluation.Fryed;
		}
		if(Boiled >= INSTANCE.BoiledThreshold)
		{
			prepSum += foodEvaluation.Boiled;
		}
		if(Baked >= INSTANCE.BakedThreshold)
		{
			prepSum += foodEvaluation.Baked;
		}
		if(Sliced)
		{
			prepSum += foodEvaluation.Sliced;
		}
		if(DeepFryed >= INSTANCE.DeepFrydedThreshold)
		{
			prepSum += foodEvaluation.DeepFryed;
		}

		return score + spiceSum + prepSum + this.IsCooked;//산출된 가치
	}
	
	/// <summary>
	/// Records the effect as PrimaryEffect, which DrawFront reads, then raises that effect's level
	/// by amount, clamped to 0..1.
	/// </summary>
	public void ApplyToolEffect(float amount, GiguHyogwa effect)
	{
		PrimaryEffect = effect;
		
		switch (effect)
		{
			case GiguHyogwa.FRYING:
				Fryed = Mathf.Clamp01(Fryed + amount);
				Heat = 1; //프라이팬은 열에너지를 받음.
				// Frying and baking cancel each other on completion: reaching full fry clears
				// Baked, and reaching full bake clears Fryed.
				if (Fryed == 1) //100%가 되었을 때 Bake 초기화
					Baked = 0;
				break;
			case GiguHyogwa.BOILING:
				Boiled = Mathf.Clamp01(Boiled + amount);
				// Boiling warms gradually, by the frame time on each call, while the other effects
				// set Heat straight to 1.
				Heat = Mathf.Clamp01(Heat + (1 * Time.deltaTime));
				break;
			case GiguHyogwa.BAKEING:
				Baked = Mathf.Clamp01(Baked + amount);
				Heat = 1;
				if (Baked == 1)
					Fryed = 0;
				break;
			case GiguHyogwa.DEEP_FRYING:
				DeepFryed = Mathf.Clamp01(DeepFryed + amount);
				// Deep frying lowers Boiled by the same amount it adds to DeepFryed.
				Boiled = Mathf.Clamp01(Boiled - amount);
				Heat = 1;
				break;
		}
	}

	public void RootApplyToolEffect(float amount, GiguHyogwa effect)
	{
		ApplyToolEffect(amount, effect);
	}
	
	/// <summary>
	/// Axis-aligned box around the eight corners of the mesh bounds after objectTransform, so a
	/// rotation can enlarge it.
	/// </summary>
	public Bounds GetBounds()
	{
		Matrix4x4 transform = objectTransform;
		Bounds bounds = DisplayMesh.bounds;

		Vector3 min = bounds.min;
		Vector3 max = bounds.max;

		// Start values lie far outside the expected coordinates, so the first corner replaces
		// them.
		Vector3 transformedMin = new Vector3(9990f, 9990f, 9990f);
		Vector3 transformedMax = new Vector3(-9990f, -9990f, -9990f);

		List<Vector3> vertices = new List<Vector3> ();
		vertices.Add (min);
		vertices.Add (new Vector3(min.x, max.y, min.z));
		vertices.Add (new Vector3(max.x, max.y, min.z));
		vertices.Add (new Vector3(max.x, min.y, min.z));
		vertices.Add (new Vector3(min.x, min.y, max.z));
		vertices.Add (new Vector3(min.x, max.y, max.z));
		vertices.Add (new Vector3(max.x, max.y, max.z));
		vertices.Add (new Vector3(max.x, min.y, max.z));

		foreach (Vector3 boundVert in vertices)
		{
			Vector3 newPoint = transform.MultiplyPoint3x4 (boundVert);
			transformedMin = Vector3.Min(transformedMin, newPoint);
			transformedMax = Vector3.Max(transformedMax, newPoint);
		}
		
		bounds.SetMinMax(transformedMin, transformedMax);
		
		return bounds;
	}
}
