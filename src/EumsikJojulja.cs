using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The food registry and factory: builds food instances from blueprints and food objects in the
/// world, keeps the lists of live, table and liquid foods, hands presses to the food under the
/// finger, draws the foods each frame, and cuts them for the knife.
/// </summary>
public class EumsikJojulja : Singleton<EumsikJojulja>
{
    public delegate void OnFoodGameObjectSpawnedHandler(EumsikMulchae fgo);
    public delegate Vector3 ComputeFoodPositionHandler(EumsikMulchae fgo);

    public event OnFoodGameObjectSpawnedHandler OnFoodGameObjectSpawned;
    public event ComputeFoodPositionHandler OnComputeFoodSpawnPosition;
    public event System.Action<LiquidFoodGameObject> OnLiquidObjectSpawned;

    // Foods with an object in the world, and those of them on the current table (dining table or tool).
    public List<EumsikGakChae> activeFood = new List<EumsikGakChae>();
    public List<EumsikGakChae> tableFood = new List<EumsikGakChae>();
    public List<LiquidFoodInstance> tableLiquidFood = new List<LiquidFoodInstance>();

    // Materials
    public Material FoodFrontMaterial;
    public Material Liquid;

    // Shader ids of FoodFrontMaterial's properties
    public int _MainTex = Shader.PropertyToID("_MainTex");
    public int _SecTex = Shader.PropertyToID("_SecTex");
    public int _Blend = Shader.PropertyToID("_Blend");
    public int _ModColor = Shader.PropertyToID("_ModColor");
    public int _ModColorBlend = Shader.PropertyToID("_ModColorBlend");
    public int _SplatOffset = Shader.PropertyToID("_SplatOffset");

    // Cooking levels at which a food counts as fried, boiled, baked or deep-fried.
    public float FryedThreshold = 0.5f;
    public float BoiledThreshold = 0.5f;
    public float BakedThreshold = 0.5f;
    public float DeepFrydedThreshold = 0.5f;

    public float FridgeFoodScale = 1f;
    public float LiftingDelay = 0.2f;

    // Render queues: table foods from FoodRenderBase, fridge shelves from RenderBase, and what must
    // stay on top (dragged shelf items, tray and kitchen plates) from MaxRenderQueue.
    public static int FoodRenderBase = 3000;
    public static int RenderBase = 3100;
    public static int MaxRenderQueue = 3500;

    // Pieces of a cut food are spread this far apart along the cut's normal.
    public float SliceGap = 0.01f;

    private int nextInstanceID = 1;

    private void Start()
    {
        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.FOOD);
    }

    private void OnDestroy()
    {
        if (Singleton<TouchSystem>.Instance != null)
        {
            Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
        }
    }

    public EumsikGakChae CreateFoodInstance(EumsikBoksa blueprint)
    {
        return new EumsikGakChae(blueprint, nextInstanceID++, true);
    }

    /// <summary>
    /// A food put on the table where it is given. In the dining room a shelf item hangs just before
    /// the camera, so the food is put where that screen point meets the table's depth
    /// (GroundMarker) and falls from there.
    /// </summary>
    public EumsikMulchae CreateTableFood(EumsikGakChae instance, MTouch touch, Vector3 position, Quaternion rotation, int layer)
    {
        if (Singleton<GiguJojulja>.Instance == null && Singleton<GroundMarker>.Instance != null && Singleton<TouchSystem>.Instance.MainCamera != null)
        {
            Transform cam = Singleton<TouchSystem>.Instance.MainCamera.transform;
            Plane table = new Plane(Vector3.back, Singleton<GroundMarker>.Instance.transform.position);
            Ray ray = new Ray(cam.position, position - cam.position);
            float distance;
            if (table.Raycast(ray, out distance))
            {
                position = ray.GetPoint(distance);
            }
        }
        return CreateFood(instance, touch, position, rotation, false, true, layer);
    }

    /// <summary>
    /// Makes the food's object (drag, box collider, rigid body) held by the touch (none when null).
    /// Unless the position is known, the tool may move it (OnComputeFoodSpawnPosition). The food
    /// appears at once whatever quickInit says.
    /// </summary>
    public EumsikMulchae CreateFood(EumsikGakChae instance, MTouch touch, Vector3 position, Quaternion rotation, bool quickInit, bool fromKnownPosition, int layer)
    {
        GameObject go = new GameObject("Food " + instance.OriginBlueprint.Type);
        go.transform.position = position;
        go.transform.rotation = rotation;
        go.AddComponent<BoxCollider>();
        go.AddComponent<Rigidbody>();
        EumsikKkulGi drag = go.AddComponent<EumsikKkulGi>();
        EumsikMulchae fgo = go.AddComponent<EumsikMulchae>();
        fgo.Init(instance, layer);

        activeFood.Add(instance);
        tableFood.Add(instance);

        if (!fromKnownPosition && OnComputeFoodSpawnPosition != null)
        {
            fgo.trans.position = OnComputeFoodSpawnPosition(fgo);
            fgo.floatPos = fgo.trans.position;
        }
        drag.TakeTouch(touch);

        if (OnFoodGameObjectSpawned != null)
        {
            OnFoodGameObjectSpawned(fgo);
        }
        return fgo;
    }

    /// <summary>
    /// The selected food is drawn last, over the others.
    /// </summary>
    public void SelectFood(EumsikGakChae instance)
    {
        if (activeFood.Remove(instance))
        {
            activeFood.Add(instance);
        }
    }

    public void DestroyFoodGameObject(EumsikMulchae fgo)
    {
        if (fgo == null)
            return;
        ForgetFood(fgo.Instance);
        if (fgo.Instance != null && fgo.Instance.Object == fgo)
        {
            fgo.Instance.Object = null;
        }
        Destroy(fgo.gameObject);
    }

    /// <summary>
    /// Takes the food off every list; its object, if any, is left alone.
    /// </summary>
    internal void ForgetFood(EumsikGakChae instance)
    {
        activeFood.Remove(instance);
        tableFood.Remove(instance);
        if (instance != null && instance.Object != null && Singleton<SunbanJojulja>.Instance != null && Singleton<SunbanJojulja>.Instance.selFgoGrp != null)
        {
            Singleton<SunbanJojulja>.Instance.selFgoGrp.Remove(instance.Object);
        }
    }

    /// <summary>
    /// Destroys the objects of every table food and empties the table.
    /// </summary>
    public void DestroyTableFood()
    {
        foreach (EumsikGakChae food in tableFood.ToArray())
        {
            if (food.Object != null)
            {
                DestroyFoodGameObject(food.Object);
            }
            else
            {
                ForgetFood(food);
            }
        }
        tableFood.Clear();
    }

    public List<EumsikGakChae> GetTableFood()
    {
        return tableFood;
    }

    public void RemoveFromTableFood(EumsikGakChae instance)
    {
        ForgetFood(instance);
    }

    /// <summary>
    /// Puts what is left on a tool's table back on the tray, all on one plate (the first empty one,
    /// else the nearest): the foods, then the liquids, with their object or without one (a pot's
    /// water, once the poured liquid has gone into it).
    /// </summary>
    public void RestoreTableFoodToTray()
    {
        SunbanJojulja tray = Singleton<SunbanJojulja>.Instance;
        if (tray == null)
            return;

        SunbanJijum spot = null;
        foreach (EumsikGakChae food in tableFood.ToArray())
        {
            if (food.Object == null)
            {
                ForgetFood(food);
                continue;
            }
            food.Object.drag.ReleaseTouch(true);
            if (spot == null)
            {
                spot = tray.FindEmptySpot();
                if (spot == null)
                    spot = tray.FindClosestAvailablePlateForFood(food, food.Object.trans.position);
            }
            // The plate destroys the food's object through DestroyFoodGameObject.
            spot.AddFood(food.Object, 0f, 0f, false, true);
        }
        foreach (LiquidFoodInstance liquid in tableLiquidFood.ToArray())
        {
            if (spot == null)
            {
                spot = tray.FindEmptySpot();
                if (spot == null)
                    spot = tray.FindClosestAvailablePlateForLiquid(liquid.Object != null ? liquid.Object.trans.position : tray.transform.position);
            }
            if (liquid.Object != null)
                spot.AddLiquidFood(liquid, liquid.Object, 0f);
            else
                spot.AddLiquidFood(liquid, 0f);
        }
        tableLiquidFood.Clear();
    }

    /// <summary>
    /// A liquid that comes with its object announces it (OnLiquidObjectSpawned).
    /// </summary>
    public void addTableLiquid(LiquidFoodInstance lqd)
    {
        tableLiquidFood.Add(lqd);
        if (lqd.Object != null && OnLiquidObjectSpawned != null)
        {
            OnLiquidObjectSpawned(lqd.Object);
        }
    }

    public void RemoveFromTableLiquid(LiquidFoodInstance lqd)
    {
        tableLiquidFood.Remove(lqd);
    }

    public void ClearLiquidInstance(LiquidFoodInstance lqd)
    {
        tableLiquidFood.Remove(lqd);
    }

    public void DestroyLiquidFoodGameObject(LiquidFoodGameObject lgo)
    {
        if (lgo == null)
            return;
        tableLiquidFood.Remove(lgo.Instance);
        if (lgo.Instance != null && lgo.Instance.Object == lgo)
        {
            lgo.Instance.Object = null;
        }
        Destroy(lgo.gameObject);
    }

    /// <summary>
    /// An unused press on a food or a liquid is handed to its drag. In a tool that does not allow
    /// food drags (the cutting board), foods are left to the tool.
    /// </summary>
    public void OnTouch(List<MTouch> touches)
    {
        foreach (MTouch touch in touches)
        {
            if (touch.State != MTouchState.Press || touch.Used)
                continue;

            Ray ray = touch.ToRay();
            RaycastHit hit;
            float nearest = float.MaxValue;
            EumsikMulchae food = null;
            LiquidFoodGameObject liquid = null;

            bool foodDrag = Singleton<GiguJojulja>.Instance == null || Singleton<GiguJojulja>.Instance.AllowFoodDrag;
            if (foodDrag)
            {
                foreach (EumsikGakChae f in activeFood)
                {
                    if (f.Object != null && !f.Object.drag.Dragging() && f.Object.colBox.Raycast(ray, out hit, 1000f) && hit.distance < nearest)
                    {
                        nearest = hit.distance;
                        food = f.Object;
                    }
                }
            }
            foreach (LiquidFoodInstance l in tableLiquidFood)
            {
                if (l.Object != null && l.Object.colBox != null && l.Object.colBox.Raycast(ray, out hit, 1000f) && hit.distance < nearest)
                {
                    nearest = hit.distance;
                    liquid = l.Object;
                    food = null;
                }
            }

            if (liquid != null)
            {
                liquid.drag.OnTouchPress(touch, liquid.colBox);
            }
            else if (food != null)
            {
                food.drag.isToolFoodDraging = true;
                food.drag.OnTouchPress(touch, food.colBox);
            }
        }
    }

    private void LateUpdate()
    {
        int queue = FoodRenderBase;
        foreach (EumsikGakChae food in activeFood)
        {
            if (food.Object != null && food.DisplayMesh != null)
            {
                food.Object.Render(ref queue);
            }
        }
    }

    // ---------------------------------------------------------------------------------------------
    // Knife

    /// <summary>
    /// The table foods whose shape, seen through the main camera, the screen line from screenStart
    /// to screenEnd crosses.
    /// </summary>
    public List<EumsikMulchae> HitTestLine(Vector3 screenStart, Vector3 screenEnd)
    {
        List<EumsikMulchae> hits = new List<EumsikMulchae>();
        Camera cam = Singleton<TouchSystem>.Instance.MainCamera;
        Vector2 p = screenStart;
        Vector2 q = screenEnd;

        foreach (EumsikGakChae food in tableFood)
        {
            if (food.Object == null || food.DisplayMesh == null)
                continue;

            Matrix4x4 model = ModelMatrix(food);
            Vector3[] vertices = food.DisplayMesh.vertices;
            Vector2[] screen = new Vector2[vertices.Length];
            bool[] visible = new bool[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
            {
                Vector3 s = cam.WorldToScreenPoint(model.MultiplyPoint(vertices[i]));
                screen[i] = s;
                visible[i] = s.z > 0f;
            }

            int[] triangles = food.DisplayMesh.triangles;
            for (int t = 0; t + 2 < triangles.Length; t += 3)
            {
                int a = triangles[t], b = triangles[t + 1], c = triangles[t + 2];
                if (visible[a] && visible[b] && visible[c] && SegmentHitsTriangle(p, q, screen[a], screen[b], screen[c]))
                {
                    hits.Add(food.Object);
                    break;
                }
            }
        }
        return hits;
    }

    /// <summary>
    /// Cuts the food along the plane through the camera and the knife's line (start, middle, end in
    /// the world), so the cut follows the swipe on the screen. Each side becomes a table food of
    /// its own (mesh, hull, bounds, object), a piece marked Sliced with the cooking state of the
    /// whole; the whole goes. A line that misses the food leaves it as it is.
    /// </summary>
    public void Split(EumsikGakChae instance, Vector3 start, Vector3 middle, Vector3 end)
    {
        if (instance == null || instance.Object == null || instance.DisplayMesh == null)
            return;

        Vector3 eye = Singleton<TouchSystem>.Instance.MainCamera.transform.position;
        EumsikMulchae whole = instance.Object;

        // The plane in the mesh's own space, from three of its world points.
        Matrix4x4 toMesh = ModelMatrix(instance).inverse;
        Vector3 a = toMesh.MultiplyPoint(start);
        Vector3 b = toMesh.MultiplyPoint(end);
        Vector3 c = toMesh.MultiplyPoint(eye);
        Vector3 normal = Vector3.Cross(b - a, c - a);
        if (normal.sqrMagnitude < 1e-12f)
            return;
        normal.Normalize();

        Mesh front, back;
        if (!SplitMesh(instance.DisplayMesh, normal, a, out front, out back))
            return;

        Vector3 worldNormal = Vector3.Cross(end - start, eye - start).normalized;
        Vector3 position = whole.trans.position;
        Quaternion rotation = whole.trans.rotation;
        int layer = whole.gameObject.layer;

        DestroyFoodGameObject(whole);

        MakePiece(instance, front, position + worldNormal * (SliceGap * 0.5f), rotation, layer);
        MakePiece(instance, back, position - worldNormal * (SliceGap * 0.5f), rotation, layer);
    }

    private void MakePiece(EumsikGakChae whole, Mesh mesh, Vector3 position, Quaternion rotation, int layer)
    {
        EumsikGakChae piece = new EumsikGakChae(whole.OriginBlueprint, nextInstanceID++, false);
        piece.DisplayMesh = mesh;
        piece.ConstructHullTriangleFromMesh(mesh);
        piece.RootComputeAABB();
        piece.isPiece = true;
        piece.Sliced = true;
        piece.CopyCookingState(whole);
        piece.Heat = whole.Heat;
        piece.IsCooked = whole.IsCooked;
        piece.egg__isSkinOff = whole.egg__isSkinOff;
        CreateFood(piece, null, position, rotation, false, true, layer);
    }

    private static Matrix4x4 ModelMatrix(EumsikGakChae food)
    {
        return food.Object.trans.localToWorldMatrix * Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one * food.Object.customRenderScale) * food.objectTransform;
    }

    /// <summary>
    /// Splits a mesh by the plane (normal, point): triangles wholly on one side go to that side,
    /// crossing ones are cut at their edges (one new vertex per cut edge, shared by both triangles
    /// of the edge), and each side is closed by a fan over the cut. False when one side would be
    /// empty.
    /// </summary>
    private static bool SplitMesh(Mesh mesh, Vector3 normal, Vector3 point, out Mesh front, out Mesh back)
    {
        front = back = null;
        MeshCut cut = new MeshCut(mesh, normal, point);
        int[] indices = mesh.triangles;

        for (int t = 0; t + 2 < indices.Length; t += 3)
        {
            Point p0 = cut.points[indices[t]], p1 = cut.points[indices[t + 1]], p2 = cut.points[indices[t + 2]];
            Triangle tri = new Triangle(p0.index, p1.index, p2.index, p0, p1, p2, new Edge(p0, p1), new Edge(p1, p2), new Edge(p2, p0));
            bool s0 = cut.Front(tri.vertex0), s1 = cut.Front(tri.vertex1), s2 = cut.Front(tri.vertex2);

            if (s0 == s1 && s1 == s2)
            {
                (s0 ? cut.front : cut.back).AddTriangle(tri.point0, tri.point1, tri.point2);
                continue;
            }

            // Rotate so the lone vertex comes first, keeping the winding.
            Point lone, next, prev;
            Edge toNext, fromPrev;
            if (s1 == s2) { lone = tri.point0; next = tri.point1; prev = tri.point2; toNext = tri.edge0; fromPrev = tri.edge2; }
            else if (s0 == s2) { lone = tri.point1; next = tri.point2; prev = tri.point0; toNext = tri.edge1; fromPrev = tri.edge0; }
            else { lone = tri.point2; next = tri.point0; prev = tri.point1; toNext = tri.edge2; fromPrev = tri.edge1; }

            Point cutNext = cut.CutEdge(toNext);
            Point cutPrev = cut.CutEdge(fromPrev);
            PieceBuilder loneSide = cut.Front(lone.index) ? cut.front : cut.back;
            PieceBuilder otherSide = cut.Front(lone.index) ? cut.back : cut.front;

            loneSide.AddTriangle(lone, cutNext, cutPrev);
            otherSide.AddTriangle(cutNext, next, prev);
            otherSide.AddTriangle(cutNext, prev, cutPrev);
        }

        if (cut.front.IsEmpty || cut.back.IsEmpty)
            return false;

        cut.front.AddCap(cut.cutPoints, normal, false);
        cut.back.AddCap(cut.cutPoints, normal, true);
        front = cut.front.ToMesh(mesh.name + " piece");
        back = cut.back.ToMesh(mesh.name + " piece");
        return true;
    }

    /// <summary>
    /// One cut of a mesh: the whole's vertex data and their sides of the plane, the points made on
    /// cut edges, and the two sides being built. A whole point's index is its vertex; a cut point's
    /// index is -1 - its number in cutPoints.
    /// </summary>
    private class MeshCut
    {
        public readonly Vector3[] vertices, normals;
        public readonly Vector2[] uv;
        public readonly Color32[] colors;
        public readonly Point[] points;
        readonly float[] side;
        readonly Dictionary<long, Point> cutByEdge = new Dictionary<long, Point>();
        public readonly List<Vector3> cutPoints = new List<Vector3>();
        readonly List<int> cutFrom = new List<int>(), cutTo = new List<int>();
        readonly List<float> cutT = new List<float>();
        public readonly PieceBuilder front, back;

        public MeshCut(Mesh mesh, Vector3 normal, Vector3 point)
        {
            vertices = mesh.vertices;
            normals = mesh.normals;
            uv = mesh.uv;
            colors = mesh.colors32;
            points = new Point[vertices.Length];
            side = new float[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
            {
                points[i] = new Point(vertices[i]);
                points[i].index = i;
                side[i] = Vector3.Dot(normal, vertices[i] - point);
            }
            front = new PieceBuilder(this);
            back = new PieceBuilder(this);
        }

        public bool Front(int vertex)
        {
            return side[vertex] >= 0f;
        }

        /// <summary>
        /// The point where the plane cuts the edge, made once per edge.
        /// </summary>
        public Point CutEdge(Edge edge)
        {
            int i = Mathf.Min(edge.point0.index, edge.point1.index), j = Mathf.Max(edge.point0.index, edge.point1.index);
            long key = ((long)i << 32) | (uint)j;
            Point cut;
            if (cutByEdge.TryGetValue(key, out cut))
                return cut;

            float t = side[i] / (side[i] - side[j]);
            cut = new Point(Vector3.Lerp(vertices[i], vertices[j], t));
            cut.index = -1 - cutPoints.Count;
            cutByEdge[key] = cut;
            cutPoints.Add(cut.position);
            cutFrom.Add(i);
            cutTo.Add(j);
            cutT.Add(t);
            return cut;
        }

        public Vector3 Normal(Point p) { return Blend(normals, p, Vector3.up, Vector3.Lerp); }
        public Vector2 UV(Point p) { return Blend(uv, p, Vector2.zero, Vector2.Lerp); }
        public Color32 Color(Point p) { return Blend(colors, p, new Color32(255, 255, 255, 0), Color32.Lerp); }

        T Blend<T>(T[] array, Point p, T fallback, System.Func<T, T, float, T> lerp)
        {
            if (array == null || array.Length != vertices.Length)
                return fallback;
            if (p.index >= 0)
                return array[p.index];
            int k = -1 - p.index;
            return lerp(array[cutFrom[k]], array[cutTo[k]], cutT[k]);
        }
    }

    /// <summary>
    /// Gathers one side's vertices (each whole or cut point once) and triangles.
    /// </summary>
    private class PieceBuilder
    {
        readonly MeshCut cut;
        readonly Dictionary<Point, int> added = new Dictionary<Point, int>();
        readonly List<Vector3> vertices = new List<Vector3>();
        readonly List<Vector3> normals = new List<Vector3>();
        readonly List<Vector2> uv = new List<Vector2>();
        readonly List<Color32> colors = new List<Color32>();
        readonly List<int> triangles = new List<int>();

        public PieceBuilder(MeshCut cut)
        {
            this.cut = cut;
        }

        public bool IsEmpty { get { return triangles.Count == 0; } }

        public void AddTriangle(Point a, Point b, Point c)
        {
            triangles.Add(Vertex(a));
            triangles.Add(Vertex(b));
            triangles.Add(Vertex(c));
        }

        int Vertex(Point p)
        {
            int n;
            if (!added.TryGetValue(p, out n))
            {
                n = Add(p.position, cut.Normal(p), cut.UV(p), cut.Color(p));
                added[p] = n;
            }
            return n;
        }

        int Add(Vector3 v, Vector3 n, Vector2 u, Color32 c)
        {
            vertices.Add(v); normals.Add(n); uv.Add(u); colors.Add(c);
            return vertices.Count - 1;
        }

        /// <summary>
        /// Closes the side with a fan around the cut's centre, the cut points taken in angle order
        /// around the plane's normal; the front side faces -normal, the back side +normal.
        /// </summary>
        public void AddCap(List<Vector3> cutPoints, Vector3 normal, bool facePositive)
        {
            List<Vector3> ring = new List<Vector3>();
            foreach (Vector3 p in cutPoints)
            {
                bool known = false;
                foreach (Vector3 r in ring)
                    known |= (r - p).sqrMagnitude < 1e-10f;
                if (!known)
                    ring.Add(p);
            }
            if (ring.Count < 3)
                return;

            Vector3 centre = Vector3.zero;
            foreach (Vector3 p in ring)
                centre += p;
            centre /= ring.Count;

            Vector3 u = Vector3.Cross(normal, Mathf.Abs(normal.y) < 0.9f ? Vector3.up : Vector3.right).normalized;
            Vector3 w = Vector3.Cross(normal, u);
            ring.Sort((p, q) => Mathf.Atan2(Vector3.Dot(p - centre, w), Vector3.Dot(p - centre, u))
                .CompareTo(Mathf.Atan2(Vector3.Dot(q - centre, w), Vector3.Dot(q - centre, u))));

            Vector3 capNormal = facePositive ? normal : -normal;
            Color32 plain = new Color32(255, 255, 255, 0);
            int c = Add(centre, capNormal, new Vector2(0.5f, 0.5f), plain);
            int first = vertices.Count;
            foreach (Vector3 p in ring)
                Add(p, capNormal, new Vector2(0.5f, 0.5f), plain);
            for (int i = 0; i < ring.Count; i++)
            {
                int p0 = first + i, p1 = first + (i + 1) % ring.Count;
                triangles.Add(c);
                triangles.Add(facePositive ? p1 : p0);
                triangles.Add(facePositive ? p0 : p1);
            }
        }

        public Mesh ToMesh(string name)
        {
            Mesh mesh = new Mesh();
            mesh.name = name;
            mesh.vertices = vertices.ToArray();
            mesh.normals = normals.ToArray();
            mesh.uv = uv.ToArray();
            mesh.colors32 = colors.ToArray();
            mesh.triangles = triangles.ToArray();
            mesh.RecalculateBounds();
            return mesh;
        }
    }

    private static bool SegmentHitsTriangle(Vector2 p, Vector2 q, Vector2 a, Vector2 b, Vector2 c)
    {
        return InTriangle(p, a, b, c) || InTriangle(q, a, b, c)
            || SegmentsCross(p, q, a, b) || SegmentsCross(p, q, b, c) || SegmentsCross(p, q, c, a);
    }

    private static float Cross2(Vector2 o, Vector2 a, Vector2 b)
    {
        return (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x);
    }

    private static bool InTriangle(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
    {
        float d1 = Cross2(a, b, p), d2 = Cross2(b, c, p), d3 = Cross2(c, a, p);
        bool neg = d1 < 0f || d2 < 0f || d3 < 0f;
        bool pos = d1 > 0f || d2 > 0f || d3 > 0f;
        return !(neg && pos);
    }

    private static bool SegmentsCross(Vector2 p, Vector2 q, Vector2 a, Vector2 b)
    {
        float d1 = Cross2(a, b, p), d2 = Cross2(a, b, q), d3 = Cross2(p, q, a), d4 = Cross2(p, q, b);
        return ((d1 > 0f) != (d2 > 0f)) && ((d3 > 0f) != (d4 > 0f));
    }
}
