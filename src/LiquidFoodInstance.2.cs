using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Holds a poured liquid's mesh, materials, colours per cooking method, seasoning and cooking
/// levels, and its score. The Root methods just forward.
/// </summary>
public class LiquidFoodInstance {

    private static Color32 OrgColor = new Color32(127, 127, 127, 0);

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
    public LiquidFoodInstance rootFoodInstance;
    public BoxCollider attachmentCollider;
    public Bounds rootAABB;
    public Vector3 rootAABBCenter;
    public Vector3 rootAABBSize;

    public GiguHyogwa PrimaryEffect = 0;
    public float Heat = 0;

    private Vector2 splatOffset;
    Color liquidColor;
    private MaterialPropertyBlock mBlock;


    //루트 리퀴드 조각 인스턴스 생성
    public LiquidFoodInstance(Color color)
    {
        // The root-instance constructor leaves DisplayMesh null, so assign a mesh before drawing
        // or computing bounds.
        liquidColor = color;

        mBlock = new MaterialPropertyBlock();

        objectTransform = Matrix4x4.identity;
        localTransform = Matrix4x4.identity;
        rootFoodInstance = this;

        FixtureCount = 0;
        //내려가는 식재료 조각의 머터리얼
        frontMaterial = new Material(Singleton<EumsikJojulja>.Instance.Liquid);
        // Both materials are per-instance copies of EumsikJojulja's Liquid material, so
        // EumsikJojulja must already exist.
        backMaterial = new Material(Singleton<EumsikJojulja>.Instance.Liquid);
    }

    //2번째 식칼로 그린선의 위아래로 나누어진 조각의 식재료물을 위한 생성자
    public LiquidFoodInstance(Mesh liquid, int originInstanceID, bool contructFromBlueprint)
    {
        mBlock = new MaterialPropertyBlock();
        OriginInstanceID = originInstanceID;


        //앞뒤 처럼 씌우기 위한 레이어?
        objectTransform = Matrix4x4.identity;
        localTransform = Matrix4x4.identity;

        if (contructFromBlueprint)
        {
            //객체 복사
            DisplayMesh = liquid.Clone();
            Color32[] colors = new Color32[DisplayMesh.vertexCount];

            for (int i = 0; i < DisplayMesh.vertexCount; i++)
            {
                colors[i] = OrgColor;
            }

            DisplayMesh.colors32 = colors;
            // objectTransform is identity at this point, so the cached bounds equal the mesh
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
    /// Assigns and so replaces the five colours, whereas the AddCookingState methods add to them.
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
        // foodEvalVal grows only when a JuingongJojulja instance exists.
        if (Singleton<JuingongJojulja>.Instance != null)
            foodEvalVal += EumsikGakChae.RootEvaluateFood(Singleton<JuingongJojulja>.Instance.FoodEvaluation, true);

        LiquidBoiledColor += EumsikGakChae.OriginBlueprint.LiquidBoiledColor;
        LiquidFryedColor += EumsikGakChae.OriginBlueprint.LiquidFryedColor;
        LiquidBakedColor += EumsikGakChae.OriginBlueprint.LiquidBakedColor;
        LiquidDeepFryedColor += EumsikGakChae.OriginBlueprint.LiquidDeepFryedColor;

        //물 뿌린거, 한번에 뿌리는 양 만큼 늘림
        Salty += EumsikGakChae.Salty;
        // Unclamped sums: two pieces at 0.6 give 1.2. Color sums are also unclamped per channel.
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
    /// Sums another liquid's colours, score and levels into this one. LiquidColor, the render
    /// colour and Sliced are left as they are.
    /// </summary>
    public void AddCookingStateFromLqdFoodinst(LiquidFoodInstance EumsikGakChae)
    {
        LiquidBoiledColor += EumsikGakChae.LiquidBoiledColor;
        LiquidFryedColor += EumsikGakChae.LiquidFryedColor;
        LiquidBakedColor += EumsikGakChae.LiquidBakedColor;
        LiquidDeepFryedColor += EumsikGakChae.LiquidDeepFryedColor;

        foodEvalVal += EumsikGakChae.foodEvalVal;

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
        // Reads submesh 0 only, and expects a triangle list whose index count is a multiple of
        // three.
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

                // Area in the xy plane. Abs makes winding irrelevant: (0,0), (2,0), (0,2) gives 2.
                HullArea += Math.Abs(v1.x * (v2.y - v3.y) + v2.x * (v3.y - v1.y) + v3.x * (v1.y - v2.y)) * 0.5f;
            }
            Vector3 vertex = vertices[triangles[i]];
            HullTriangles[i] = vertex;
        }
    }


    //칼 후 나누어진 크기만큼 조각 랜더
    public void RootRender(ref Matrix4x4 parentTransform, int layer, ref int renderQueue, bool UseBackRender)
    {
        Render(ref parentTransform, layer, ref renderQueue, UseBackRender);
    }

    /// <summary>
    /// Increments the caller's renderQueue by two per call. The front mesh is drawn at fixed queue
    /// 4000, with the colour passed through the property block.
    /// </summary>
    public void Render(ref Matrix4x4 parentTransform, int layer, ref int renderQueue, bool UseBackRender)
    {
        worldTransform = parentTransform;

        //삭세시 랜더식 (식재료 찌개 완성품 뒷배경 같은 듯)
        backMaterial.renderQueue = renderQueue += 1;

        //랜던식
        int front = renderQueue += 1;
        mBlock.SetColor("_Color", liquidColor);

        worldTransform = parentTransform;
        DrawFront(ref worldTransform, 4000, layer);
    }

    void DrawFront(ref Matrix4x4 storedWorldTransform, int setRenderQueue, int layer)
    {
        Material mat = frontMaterial;
        mat.renderQueue = setRenderQueue;
        // Lasts one frame, so this must be called each frame.
        Graphics.DrawMesh(DisplayMesh, storedWorldTransform, mat, layer, null, 0, mBlock);
    }

    public Vector2 GetColliderPos()
    {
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
    /// Results stay within 0..1. Salt steps 0.01 per unit multiplier and the others 0.05, so salt
    /// takes five times as many calls to fill.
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
        LiquidFoodGameObject a = Object;
        float lerpSec = 0.05f;
        Color tCol = color;
        tCol.a = a.tgColor.a;
        // Keeps the current alpha and moves RGB 5% per call: 0 toward 1 gives 0.05, then 0.0975.
        a.tgColor = Color.Lerp(a.tgColor, tCol, lerpSec);
        liquidColor = a.tgColor;
    }

    /// <summary>
    /// Color.Lerp clamps cookedVal to 0..1. Object must be set, and liquidColor is not changed
    /// here.
    /// </summary>
    internal void CookEffectLqdColor(float cookedVal)
    {
        //lerp to right coloring of each cooking method
        LiquidFoodGameObject a = Object;
        a.tgColor = Color.Lerp(a.tgColor, a.Instance.LiquidFryedColor, cookedVal);
    }

    public EumsikGop RootEvaluateOverSpice()
    {
        return EvaluateOverSpice();
    }

    /// <summary>
    /// Pepper is checked before hot and hot before sour. Other seasonings never report.
    /// </summary>
    public EumsikGop EvaluateOverSpice()
    {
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

    /// <summary>
    /// Each level at or above its threshold adds one fixed bonus to foodEvalVal. For example, 1
    /// plus SoyValue 2 plus Boiled 1 gives 4.
    /// </summary>
    public float EvaluateInstanceTaste(JuingongEumsikPyungga foodEvaluation, bool useRawValues)
    {
        //주 재료값(곰국)
        float val = foodEvalVal;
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
        // Cooking thresholds come from this singleton, which must exist; taste thresholds come
        // from foodEvaluation.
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
        rootAABB = GetBounds();
        rootAABBCenter = rootAABB.center;
        rootAABBSize = rootAABB.size;
    }

    /// <summary>
    /// Encloses the mesh bounds' corners after objectTransform, so rotation enlarges the box.
    /// </summary>
    public Bounds GetBounds()
    {
        Matrix4x4 frontxform = objectTransform;
        Bounds aabb = DisplayMesh.bounds;
        Vector3 vmin = aabb.min;
        Vector3 vmax = aabb.max;
        // Corners beyond ±9990 would leave a seed value in the result.
        Vector3 newMin = new Vector3(9990, 9990, 9990);
        Vector3 newMax = new Vector3(-9990, -9990, -9990);
        List<Vector3> boundsCorners = new List<Vector3>();

        boundsCorners.Add(new Vector3(vmin.x, vmin.y, vmin.z));
        boundsCorners.Add(new Vector3(vmin.x, vmax.y, vmin.z));
        boundsCorners.Add(new Vector3(vmax.x, vmax.y, vmin.z));
        boundsCorners.Add(new Vector3(vmax.x, vmin.y, vmin.z));
        boundsCorners.Add(new Vector3(vmax.x, vmax.y, vmax.z));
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
        PrimaryEffect = effect;
        switch (effect)
        {
            case GiguHyogwa.FRYING:
                Fryed = Mathf.Clamp01(Fryed + amount);
                Heat = 1;
                // Exact equality works because Clamp01 returns exactly 1. Full frying and full
                // baking clear each other.
                if (Fryed == 1)
                    Baked = 0; //하나만 할 수 있게.
                break;
            case GiguHyogwa.BOILING:
                Boiled = Mathf.Clamp01(Boiled + amount);
                // Rises by deltaTime per call, unlike the other effects, which set it to 1.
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
                // Boiled drops by the amount added to DeepFryed, floored at 0.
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
