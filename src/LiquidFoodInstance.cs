/*
 * Holds one piece of liquid food: its display mesh, transforms and bounds, its color, and the
 * seasoning and cooking amounts that feed its score. Constructors clone and recolor a blueprint
 * mesh and set both transforms to identity, so RootComputeAABB measures the mesh in its own space.
 * Spice, tool and merge methods change the taste and cooking fields, and EvaluateInstanceTaste
 * turns them into a score using thresholds from a JuingongEumsikPyungga and the EumsikJojulja
 * singleton. Render draws DisplayMesh in the color held in liquidColor, which SetColor and
 * RootAddSpiceSplat change.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LiquidFoodInstance {

    /// <summary>
    /// Neutral gray with zero alpha, written to every vertex of a mesh cloned from a blueprint.
    /// </summary>
    private static Color32 OrgColor = new Color32(127, 127, 127, 0);

    public Mesh DisplayMesh;
    public Vector2[] HullTriangles;
    public float HullArea;
    public int FixtureCount;
    public LiquidFoodGameObject Object;
    public Vector3 ObjectPositions;
    public Quaternion ObjectRotation;
    public int OriginInstanceID;
    public Matrix4x4 localTransform;
    public Matrix4x4 objectTransform;
    public Matrix4x4 worldTransform;
    /// <summary>
    /// Both constructors point this at the instance itself.
    /// </summary>
    public LiquidFoodInstance rootFoodInstance;
    public BoxCollider attachmentCollider;
    public Bounds rootAABB;
    public Vector3 rootAABBCenter;
    public Vector3 rootAABBSize;

    public float foodEvalVal;
    public Color LiquidColor = Color.clear;

    public Color LiquidBoiledColor = Color.clear;
    public Color LiquidFryedColor = Color.clear;
    public Color LiquidBakedColor = Color.clear;
    public Color LiquidDeepFryedColor = Color.clear;

    public float Salty;
    public float Peppery;
    public float Hot;
    public float Sour;
    public float Soy;
    public float Ketchup;
    public float Dressing;
    public float Fryed;
    public float Baked;
    public float Boiled;
    public bool Sliced;
    public float DeepFryed;

    Material backMaterial;
    Material frontMaterial;
    Material frontTex2Material;

    int _Blend;
    int _ModColor;
    int _MainTex;
    int _SecTex;
    int _ModColorBlend;
    int _SplatOffset;
    

    public GiguHyogwa PrimaryEffect = 0;
    public float Heat = 0;

    private Vector2 splatOffset;
    Color liquidColor;
    /// <summary>
    /// Carries the _Color value for each draw of this instance; Render fills it from liquidColor.
    /// </summary>
    private MaterialPropertyBlock mBlock;


    //루트 리퀴드 조각 인스턴스 생성
    public LiquidFoodInstance(Color color)
    {
        // DisplayMesh is left unset here, so the caller has to assign it before drawing or
        // computing bounds.
        liquidColor = color;

        mBlock = new MaterialPropertyBlock();

        objectTransform = Matrix4x4.identity;
        localTransform = Matrix4x4.identity;
        rootFoodInstance = this;

        FixtureCount = 0;
        //내려가는 식재료 조각의 머터리얼
        frontMaterial = new Material(Singleton<EumsikJojulja>.Instance.Liquid);
        backMaterial = new Material(Singleton<EumsikJojulja>.Instance.Liquid);
    }

    //2번째 식칼로 그린선의 위아래로 나누어진 조각의 식재료물을 위한 생성자
    public LiquidFoodInstance(Mesh liquid, int originInstanceID, bool constructFromBlueprint)
    {
        // When constructFromBlueprint is false, DisplayMesh stays unset and must be assigned
        // before GetBounds, RootComputeAABB or Render run.
        mBlock = new MaterialPropertyBlock();
        OriginInstanceID = originInstanceID;


        //앞뒤 처럼 씌우기 위한 레이어?
        objectTransform = Matrix4x4.identity;
        localTransform = Matrix4x4.identity;

        if (constructFromBlueprint)
        {
            //객체 복사
            DisplayMesh = liquid.Clone();
            // Every vertex color is reset to OrgColor, so the clone keeps no vertex color from its
            // source.
            Color32[] colors = new Color32[DisplayMesh.vertexCount];

            for (int i = 0; i < DisplayMesh.vertexCount; i++)
            {
                colors[i] = OrgColor;
            }
            
            DisplayMesh.colors32 = colors;
            // Runs while objectTransform is still identity, so rootAABB holds the mesh's own
            // bounds.
            RootComputeAABB();
        }

        rootFoodInstance = this;

        FixtureCount = 0;
        //내려가는 식재료 조각의 머터리얼
        frontMaterial = new Material(Singleton<EumsikJojulja>.Instance.Liquid);
        backMaterial = new Material(Singleton<EumsikJojulja>.Instance.Liquid);
    }

    /// <summary>
    /// Copies the five colors straight from the blueprint, overwriting anything the two
    /// AddCookingState methods had summed into them.
    /// </summary>
    public void GetLiquidFoodColor(EumsikGakChae EumsikGakChae)
    {
        LiquidColor = EumsikGakChae.OriginBlueprint.LiquidColor;
        LiquidBoiledColor = EumsikGakChae.OriginBlueprint.LiquidBoiledColor;
        LiquidFryedColor = EumsikGakChae.OriginBlueprint.LiquidFryedColor;
        LiquidBakedColor = EumsikGakChae.OriginBlueprint.LiquidBakedColor;
        LiquidDeepFryedColor = EumsikGakChae.OriginBlueprint.LiquidDeepFryedColor;
    }


    //조각물 식재료 인스턴스 구성
    public void AddCookingStateFromFoodinst(EumsikGakChae EumsikGakChae)
    {
        // The piece's evaluation is added only while a JuingongJojulja instance exists; otherwise
        // foodEvalVal is unchanged.
        if(Singleton<JuingongJojulja>.Instance!=null)
            foodEvalVal += EumsikGakChae.RootEvaluateFood(Singleton<JuingongJojulja>.Instance.FoodEvaluation, true);

        // Colors are summed per channel, so merging two pieces with red 0.4 each gives 0.8;
        // LiquidColor itself is not touched here.
        LiquidBoiledColor += EumsikGakChae.OriginBlueprint.LiquidBoiledColor;
        LiquidFryedColor += EumsikGakChae.OriginBlueprint.LiquidFryedColor;
        LiquidBakedColor += EumsikGakChae.OriginBlueprint.LiquidBakedColor;
        LiquidDeepFryedColor += EumsikGakChae.OriginBlueprint.LiquidDeepFryedColor;

        //물 뿌린거, 한번에 뿌리는 양 만큼 늘림
        Salty += EumsikGakChae.Salty;
        Peppery += EumsikGakChae.Peppery;
        Hot += EumsikGakChae.Hot;
        Sour += EumsikGakChae.Sour;
        Soy += EumsikGakChae.Soy;
        Ketchup += EumsikGakChae.Ketchup;
        Dressing += EumsikGakChae.Dressing;
        Fryed += EumsikGakChae.Fryed;
        Boiled += EumsikGakChae.Boiled;
        Baked += EumsikGakChae.Baked;
        DeepFryed += EumsikGakChae.DeepFryed;
    }
    /// <summary>
    /// Merges another liquid piece into this one by summing its colors, evaluation and each taste
    /// and cooking amount; Sliced and Heat are not carried over. Sums are not clamped, so a
    /// seasoning can go past 1 here even though AddSpiceTaste caps it at 1.
    /// </summary>
    public void AddCookingStateFromLqdFoodinst(LiquidFoodInstance other)
    {
        LiquidBoiledColor += other.LiquidBoiledColor;
        LiquidFryedColor += other.LiquidFryedColor;
        LiquidBakedColor += other.LiquidBakedColor;
        LiquidDeepFryedColor += other.LiquidDeepFryedColor;

        foodEvalVal += other.foodEvalVal;

        Salty += other.Salty;
        Peppery += other.Peppery;
        Hot += other.Hot;
        Sour += other.Sour;
        Soy += other.Soy;
        Ketchup += other.Ketchup;
        Dressing += other.Dressing;
        Fryed += other.Fryed;
        Boiled += other.Boiled;
        Baked += other.Baked;
        DeepFryed += other.DeepFryed;
    }


    public void SetColor(Color color)
    {
        liquidColor = color;
    }

    public Color GetColor()
    {
        return liquidColor;
    }

    //식재료를 구성하는 삼각형들 alias
    public void ConstructHullTriangleFromMesh(Mesh hull)
    {
        // Reads the index list of submesh 0 and walks it in threes, so it expects a triangle list
        // whose length is a multiple of three.
        int[] triangles = hull.GetIndices(0);
        Vector3[] vertices = hull.vertices;
        HullTriangles = new Vector2[triangles.Length];

        HullArea = 0;

        for (int i = 0; i < triangles.Length; i++)
        {
            if (i % 3 == 0)
            {
                Vector3 v1 = vertices[triangles[i + 0]];
                Vector3 v2 = vertices[triangles[i + 1]];
                Vector3 v3 = vertices[triangles[i + 2]];

                // Area of the triangle projected onto the xy plane, with z ignored; for (0,0),
                // (1,0), (0,1) the bracket sums to 1 and the area is 0.5.
                HullArea += Math.Abs(v1.x * (v2.y - v3.y) + v2.x * (v3.y - v1.y) + v3.x * (v1.y - v2.y)) * 0.5f;
            }
            Vector3 vertex = vertices[triangles[i]];
            // Each indexed vertex is stored in index order as a Vector2, dropping z, so
            // HullTriangles holds three entries per triangle.
            HullTriangles[i] = vertex;
        }
    }


    //칼 후 나누어진 크기만큼 조각 랜더
    public void RootRender(ref Matrix4x4 parentTransform, int layer, ref int renderQueue, bool UseBackRender)
    {
        Render(ref parentTransform, layer, ref renderQueue, UseBackRender);
    }

    public void Render(ref Matrix4x4 parentTransform, int layer, ref int renderQueue, bool UseBackRender)
    {
		// Takes the parent matrix as the world transform. The caller's renderQueue goes up by two:
		// entering with 3000, backMaterial gets 3001 and the caller reads back 3002.
		worldTransform = parentTransform ; 
		
		//삭세시 랜더식 (식재료 찌개 완성품 뒷배경 같은 듯)
		backMaterial.renderQueue = renderQueue += 1;
			
        //랜던식
		renderQueue += 1;
        mBlock.SetColor("_Color", liquidColor);

            worldTransform = parentTransform;
            // The front is drawn at queue 4000, whatever renderQueue holds.
            DrawFront(ref worldTransform, 4000, layer);
    }

    void DrawFront(ref Matrix4x4 storedWorldTransform, int setRenderQueue, int layer)
    {
        Material mat = frontMaterial;
        mat.renderQueue = setRenderQueue;
        // The values in mBlock override the material's color for this draw only, leaving
        // frontMaterial itself unchanged.
        Graphics.DrawMesh(DisplayMesh, storedWorldTransform, mat, layer, null, 0, mBlock);
    }

    public Vector2 GetColliderPos()
    {
        // Prefers the collider on Object and falls back to attachmentCollider; the Vector3 center
        // becomes a Vector2, losing z.
        if (Object != null)
        {
            return Object.GetComponent<Collider>().bounds.center;
        }
        else
        {
            return attachmentCollider.bounds.center;
        }
    }

    public void RootAddSpiceTaste(SpiceTaste taste, float multiplier)
    {
        AddSpiceTaste(taste, multiplier);
    }

    /// <summary>
    /// Each call adds 0.01 times multiplier to Salty, or 0.05 times multiplier to the other
    /// seasonings, clamped to 0..1. From 0 with multiplier 4, pepper reaches 1 after five calls
    /// while salt needs twenty-five. A taste not listed changes nothing.
    /// </summary>
    internal void AddSpiceTaste(SpiceTaste taste, float multiplier)
    {
        // 기본 값(1)에서 fullTaste되는 값은 게임밸런스에 맞춰서 조절해주세요.
        bool fullTaste = false;
        switch (taste)
        {
            case SpiceTaste.SALT:
                var oldSalty = Salty;
                Salty = Mathf.Clamp01(Salty + 0.01f * multiplier);
                fullTaste = oldSalty < 1 && Salty >= 1;
                break;
            case SpiceTaste.PEPPER:
                var oldPepper = Peppery;
                Peppery = Mathf.Clamp01(Peppery + 0.05f * multiplier);
                fullTaste = oldPepper < 1 && Peppery >= 1;
                break;
            case SpiceTaste.HOT_SAUCE:
                var oldHot = Hot;
                Hot = Mathf.Clamp01(Hot + 0.05f * multiplier);
                fullTaste = oldHot < 1 && Hot >= 1;
                break;
            case SpiceTaste.LEMON:
                var oldSour = Sour;
                Sour = Mathf.Clamp01(Sour + 0.05f * multiplier);
                fullTaste = oldSour < 1 && Sour >= 1;
                break;
            case SpiceTaste.SOY:
                var oldSoy = Soy;
                Soy = Mathf.Clamp01(Soy + 0.05f * multiplier);
                fullTaste = oldSoy < 1 && Soy >= 1;
                break;
            case SpiceTaste.KETCHUP:
                var oldKetchup = Ketchup;
                Ketchup = Mathf.Clamp01(Ketchup + 0.05f * multiplier);
                fullTaste = oldKetchup < 1 && Ketchup >= 1;
                break;
            case SpiceTaste.DRESSING:
                var oldDressing = Dressing;
                Dressing = Mathf.Clamp01(Dressing + 0.05f * multiplier);
                fullTaste = oldDressing < 1 && Dressing >= 1;
                break;
        }
    }


    // 칵테일소스?를 곰국에 뿌리고 싶으면 LiquidFoodGameObject에 넣지 않아도 될
    internal void RootAddSpiceSplat(Color32 color, Vector3 intersection, bool projectIntersection)
    {
        // Needs Object to be set. Moves its tgColor 5% of the way toward color while keeping
        // tgColor's alpha (red 0 toward 1 becomes 0.05), then copies the result into liquidColor
        // so the next Render shows it.
        LiquidFoodGameObject liquidObject = Object;
        float lerpSec = 0.05f;
        Color tCol = color;
        tCol.a = liquidObject.tgColor.a;
        liquidObject.tgColor = Color.Lerp(liquidObject.tgColor, tCol, lerpSec);
        liquidColor = liquidObject.tgColor;
    }

    internal void CookEffectLqdColor(float cookedVal)
    {
        //lerp to right coloring of each cooking method
        LiquidFoodGameObject liquidObject = Object;

        // Moves Object.tgColor toward the fried color of Object.Instance by cookedVal, which
        // Color.Lerp clamps to 0..1; unlike RootAddSpiceSplat, liquidColor is not updated.
        liquidObject.tgColor = Color.Lerp(liquidObject.tgColor, liquidObject.Instance.LiquidFryedColor, cookedVal);
    }

    public EumsikGop RootEvaluateOverSpice()
    {
        return EvaluateOverSpice();
    }

    public EumsikGop EvaluateOverSpice()
    {
        // Checks pepper, then hot, then sour, and returns the first one at 1 or more, so a piece
        // full of both pepper and hot reports PEPPERY; salt, soy, ketchup and dressing never count
        // as too much.
        if (Peppery >= 1)
            return EumsikGop.PEPPERY;

        if (Hot >= 1)
            return EumsikGop.HOT;

        if (Sour >= 1)
            return EumsikGop.SOUR;

        return EumsikGop.NONE;
    }


    public float RootEvaluateFood(JuingongEumsikPyungga FoodEvaluation, bool useRawValues)
    {
        // instanceCount is filled but not returned; the result is this instance's score alone.
        int instanceCount = 0;
        float val = 0;
        EvaluateFood(FoodEvaluation, ref val, ref instanceCount, useRawValues);
        return val;
    }

    public void EvaluateFood(JuingongEumsikPyungga foodEvaluation, ref float scoreSum, ref int instanceCount, bool useRawValues)
    {
        instanceCount += 1;
        scoreSum += EvaluateInstanceTaste(foodEvaluation, useRawValues);
    }

    public float EvaluateInstanceTaste(JuingongEumsikPyungga foodEvaluation, bool useRawValues)
    {
        //주 재료값(곰국)
        float val = foodEvalVal;
        // The score is foodEvalVal plus a fixed bonus for each seasoning at or above its
        // threshold, each cooking method past its threshold, and Sliced. With foodEvalVal 10,
        // Salty past a threshold worth 2 and Fryed past one worth 3, the result is 15.
        float tasteVal = 0;

        //추가된 식재료들에 의한 mg 식재료 값?
        if (Salty >= foodEvaluation.SaltThreshold)
            tasteVal += foodEvaluation.SaltValue;
        if (Peppery >= foodEvaluation.PepperThreshold)
            tasteVal += foodEvaluation.PepperValue;
        if (Hot >= foodEvaluation.HotThreshold)
            tasteVal += foodEvaluation.HotValue;
        if (Sour >= foodEvaluation.SourThreshold)
            tasteVal += foodEvaluation.SourValue;
        if (Soy >= foodEvaluation.SoyThreshold)
            tasteVal += foodEvaluation.SoyValue;
        if (Ketchup >= foodEvaluation.KetchupThreshold)
            tasteVal += foodEvaluation.KetchupValue;
        if (Dressing >= foodEvaluation.DressingThreshold)
            tasteVal += foodEvaluation.DressingValue;

        float cookingVal = 0;
        // Cooking thresholds come from the EumsikJojulja singleton, while seasoning thresholds
        // come from foodEvaluation.
        var eumsik = Singleton<EumsikJojulja>.Instance;

        if (Fryed >= eumsik.FryedThreshold)
            cookingVal += foodEvaluation.Fryed;
        if (Boiled >= eumsik.BoiledThreshold)
            cookingVal += foodEvaluation.Boiled;
        if (Baked >= eumsik.BakedThreshold)
            cookingVal += foodEvaluation.Baked;
        if (Sliced)
            cookingVal += foodEvaluation.Sliced;
        if (DeepFryed >= eumsik.DeepFrydedThreshold)
            cookingVal += foodEvaluation.DeepFryed;

        return val + tasteVal + cookingVal;
    }

    public void RootComputeAABB()
    {
        // Stores the bounds and caches their center and size in separate fields.
        rootAABB = GetBounds();
        rootAABBCenter = rootAABB.center;
        rootAABBSize = rootAABB.size;
    }

    public Bounds GetBounds()
    {
        Matrix4x4 frontxform = objectTransform;
        // Transforms all eight corners of the mesh bounds by objectTransform and keeps their
        // per-axis min and max, giving an axis-aligned box around the transformed box.
        Bounds aabb = DisplayMesh.bounds;
        Vector3 vmin = aabb.min;
        Vector3 vmax = aabb.max;
        // These start values give way to the corners only while the transformed coordinates stay
        // inside ±9990.
        Vector3 newMin = new Vector3(9990, 9990, 9990);
        Vector3 newMax = new Vector3(-9990, -9990, -9990);
        List<Vector3> boundsCorners = new List<Vector3>();

        boundsCorners.Add(new Vector3(vmin.x, vmin.y, vmin.z));
        boundsCorners.Add(new Vector3(vmin.x, vmax.y, vmin.z));
        boundsCorners.Add(new Vector3(vmax.x, vmax.y, vmin.z));
        boundsCorners.Add(new Vector3(vmax.x, vmin.y, vmin.z));
        boundsCorners.Add(new Vector3(vmin.x, vmin.y, vmax.z));
        boundsCorners.Add(new Vector3(vmin.x, vmax.y, vmax.z));
        boundsCorners.Add(new Vector3(vmax.x, vmax.y, vmax.z));
        boundsCorners.Add(new Vector3(vmax.x, vmin.y, vmax.z));

        foreach (Vector3 corner in boundsCorners)
        {
            Vector3 c = frontxform.MultiplyPoint3x4(corner);
            newMin = Vector3.Min(newMin, c);
            newMax = Vector3.Max(newMax, c);
        }

        aabb.SetMinMax(newMin, newMax);
        return aabb;
    }

    /// <summary>
    /// 조리기구 사용에 따른 수치?
    /// </summary>
    public void ApplyToolEffect(float amount, GiguHyogwa effect)
    {
        // PrimaryEffect is recorded for any effect, even one no case handles.
        PrimaryEffect = effect;
        switch (effect)
        {
            case GiguHyogwa.FRYING:
                Fryed = Mathf.Clamp01(Fryed + amount);
                Heat = 1;
                // Frying and baking exclude each other: once either reaches 1, the other is reset
                // to 0.
                if (Fryed == 1)
                    Baked = 0; //하나만 할 수 있게.
                break;
            case GiguHyogwa.BOILING:
                Boiled = Mathf.Clamp01(Boiled + amount);
                // Boiling raises Heat by the frame time on each call, so per-frame calls take
                // about a second to reach 1; the other effects set it to 1 at once.
                Heat = Mathf.Clamp01(Heat + 1 * Time.deltaTime);
                break;
            case GiguHyogwa.BAKEING:
                Baked = Mathf.Clamp01(Baked + amount);
                Heat = 1;
                if (Baked == 1)
                    Fryed = 0; //하나만 할 수 있게.
                break;
            case GiguHyogwa.DEEP_FRYING:
                DeepFryed = Mathf.Clamp01(DeepFryed + amount);
                // Deep frying turns boiled amount into deep-fried amount: with amount 0.2, Boiled
                // 0.5 drops to 0.3 while DeepFryed rises by 0.2.
                Boiled = Mathf.Clamp01(Boiled - amount);
                Heat = 1;
                break;

        }
    }
    /// <summary>
    /// 적용되는 효과를 조리기구에 따라 반영
    /// </summary>
    public void RootApplyToolEffect(float amount, GiguHyogwa effect)
    {
        ApplyToolEffect(amount, effect);
    }
}
