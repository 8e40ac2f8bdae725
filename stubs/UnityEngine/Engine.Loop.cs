// The engine stand-in's player loop (not a Unity API): the lifecycle messages, the frame order
// (input, Start, FixedUpdate + Physics.Simulate in 0.02 s steps, Update, coroutines,
// LateUpdate, end-of-frame coroutines, destroys, scene loads) and scene loading, as Unity documents them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        // components whose type declares at least one message method
        internal static readonly List<Component> s_Behaviours = new List<Component>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static List<Component> s_Pending = new List<Component>();
        static bool s_Deferring, s_Loading, s_InFrame, s_InEndOfFrame, s_Dirty;
        static double s_FixedAccum;

        struct DestroyEntry { public Object obj; public double due; }
        static readonly List<DestroyEntry> s_DestroyQueue = new List<DestroyEntry>();

        struct LoadRequest { public string name; public bool additive; }
        static readonly List<LoadRequest> s_PendingLoads = new List<LoadRequest>();
        static readonly List<AsyncOperation> s_AsyncLoads = new List<AsyncOperation>();

        static void ResetWorld()
        {
            foreach (GameObject go in s_GameObjects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            foreach (Coroutine c in s_Coroutines) c.m_Done = true;
            s_Coroutines.Clear();
            s_Pending = new List<Component>();
            s_Deferring = s_Loading = s_InFrame = s_InEndOfFrame = s_Dirty = false;
            s_DestroyQueue.Clear();
            s_PendingLoads.Clear();
            s_AsyncLoads.Clear();
        }

        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            for (int i = 0; i < list.Count; i++)
                if (ReferenceEquals(list[i], item)) { list.RemoveAt(i); return; }
        }

        // ---- exceptions and message calls ----

        /// <summary>Logs a script exception as Unity's console does (`Type: message`), stack to stderr.</summary>
        public static void ReportException(Exception e)
        {
            // The TargetInvocationException wrapper is removed, so the console line names the
            // script's own exception type and message.
            if (e is System.Reflection.TargetInvocationException tie && tie.InnerException != null) e = tie.InnerException;
            Exceptions.Add(e);
            Print(e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e.StackTrace);
        }

        internal static void Call(Func<object, object> f, object target)
        {
            if (f == null) return;
            object r;
            try { r = f(target); }
            catch (Exception e) { ReportException(e); return; }
            // Any message whose result is an IEnumerator runs as a coroutine of its component, so
            // a coroutine Start begins here, but only while the component is alive and its object
            // is active.
            if (r is IEnumerator routine && target is MonoBehaviour mb && !mb.m_Destroyed && mb.m_GameObject.m_ActiveInHierarchy)
                StartCoroutine(mb, routine, null);
        }

        static void Activate(Component c)
        {
            c.m_PendingAwake = false;
            if (c.m_Destroyed) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Call(c.m_Messages.Awake, c);
            }
            if (!c.m_EnableCalled && c.IsActiveAndEnabledInternal)
            {
                c.m_EnableCalled = true;
                Call(c.m_Messages.OnEnable, c);
            }
        }

        static void Deactivate(Component c)
        {
            if (!c.m_EnableCalled) return;
            c.m_EnableCalled = false;
            Call(c.m_Messages.OnDisable, c);
        }

        static void Register(Component c)
        {
            if (c.m_Messages == null) c.m_Messages = MessageSet.For(c.GetType());
            if (c.m_Messages.Any && !c.m_Registered)
            {
                c.m_Registered = true;
                s_Behaviours.Add(c);
            }
        }

        internal static void OnComponentAdded(Component c)
        {
            Register(c);
            GameObject go = c.m_GameObject;
            if (go.m_IsAsset) return;
            if (s_Deferring)
            {
                c.m_PendingAwake = true;
                s_Pending.Add(c);
                return;
            }
            if (go.m_ActiveInHierarchy) Activate(c);
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (b.m_Destroyed || b.m_GameObject == null || b.m_GameObject.m_IsAsset || !b.m_Awoken) return;
            if (b.m_Messages == null) return;
            if (b.m_Enabled) { if (b.m_GameObject.m_ActiveInHierarchy) Activate(b); }
            else Deactivate(b);
        }

        // activeInHierarchy follows activeSelf and the parent; transitions send OnEnable/OnDisable
        // (and Awake the first time), and deactivation stops the coroutines
        internal static void RefreshActive(GameObject go)
        {
            Transform p = go.m_Transform.m_Parent;
            bool now = go.m_ActiveSelf && (p is null || p.m_GameObject.m_ActiveInHierarchy);
            if (now == go.m_ActiveInHierarchy || go.m_Destroyed) return;
            go.m_ActiveInHierarchy = now;
            if (!go.m_IsAsset)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c.m_Messages == null) continue;
                    if (now) { if (!(s_Deferring && c.m_PendingAwake)) Activate(c); }
                    else
                    {
                        Deactivate(c);
                        if (c is MonoBehaviour mb) StopCoroutines(mb, null);
                    }
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) RefreshActive(child.m_GameObject);
        }

        internal static void OnReparented(GameObject go)
        {
            Transform p = go.m_Transform.m_Parent;
            bool asset = !(p is null) && p.m_GameObject.m_IsAsset;
            if (asset != go.m_IsAsset) SetAssetFlag(go, asset);
            RefreshActive(go);
        }

        static void SetAssetFlag(GameObject go, bool asset)
        {
            go.m_IsAsset = asset;
            foreach (Transform child in go.m_Transform.m_Children) SetAssetFlag(child.m_GameObject, asset);
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children) Collect(child.m_GameObject, list);
        }

        // a fresh copied tree (Instantiate): flags, registration, then Awake/OnEnable
        internal static void OnTreeCreated(GameObject root)
        {
            Transform p = root.m_Transform.m_Parent;
            bool asset = !(p is null) && p.m_GameObject.m_IsAsset;
            var list = new List<GameObject>();
            Collect(root, list);
            foreach (GameObject g in list)
            {
                g.m_IsAsset = asset;
                Transform gp = g.m_Transform.m_Parent;
                g.m_ActiveInHierarchy = g.m_ActiveSelf && (gp is null || gp.m_GameObject.m_ActiveInHierarchy);
                foreach (Component c in g.m_Components) Register(c);
            }
            if (asset) return;
            foreach (GameObject g in list)
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is Transform) continue;
                    if (s_Deferring) { c.m_PendingAwake = true; s_Pending.Add(c); }
                    else if (g.m_ActiveInHierarchy) Activate(c);
                }
        }

        // ---- destroying ----

        internal static void QueueDestroy(Object obj, float t)
        {
            // A negative delay counts as zero. An entry with no delay is due at once, so
            // ProcessDestroyQueue removes the object at the end of the current frame, after
            // LateUpdate and the end-of-frame coroutines.
            s_DestroyQueue.Add(new DestroyEntry { obj = obj, due = Time.s_Time + Math.Max(0f, t) });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_Destroyed) return;
            s_Dirty = true;
            if (obj is GameObject go) { DestroyGameObject(go); return; }
            if (obj is Transform)
            {
                Print("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
                return;
            }
            if (obj is Component c)
            {
                if (c.m_Messages != null && !c.m_GameObject.m_IsAsset)
                {
                    Deactivate(c);
                    if (c is MonoBehaviour mb) StopCoroutines(mb, null);
                    if (c.m_Awoken) Call(c.m_Messages.OnDestroy, c);
                }
                c.m_Destroyed = true;
                RemoveRef(c.m_GameObject.m_Components, c);
                return;
            }
            if (obj is ScriptableObject so)
            {
                MessageSet m = MessageSet.For(so.GetType());
                Call(m.OnDisable, so);
                Call(m.OnDestroy, so);
            }
            obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            var list = new List<GameObject>();
            Collect(go, list);
            foreach (GameObject g in list)
            {
                if (g.m_IsAsset) continue;
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c.m_Messages == null) continue;
                    Deactivate(c);
                    if (c is MonoBehaviour mb) StopCoroutines(mb, null);
                }
            }
            foreach (GameObject g in list)
            {
                if (g.m_IsAsset) continue;
                foreach (Component c in g.m_Components.ToArray())
                    if (c.m_Messages != null && c.m_Awoken && !c.m_Destroyed) Call(c.m_Messages.OnDestroy, c);
            }
            Transform p = go.m_Transform.m_Parent;
            if (!(p is null)) { RemoveRef(p.m_Children, go.m_Transform); go.m_Transform.m_Parent = null; }
            foreach (GameObject g in list)
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components) c.m_Destroyed = true;
            }
        }

        static void ProcessDestroyQueue()
        {
            // Repeats so that objects queued with no delay by OnDestroy during a pass are still
            // destroyed in this frame, for up to 16 passes; anything still due after that waits
            // for the next frame's end.
            for (int pass = 0; pass < 16 && s_DestroyQueue.Count > 0; pass++)
            {
                var due = new List<Object>();
                for (int i = 0; i < s_DestroyQueue.Count; i++)
                    if (s_DestroyQueue[i].due <= Time.s_Time + 1e-6)
                    {
                        due.Add(s_DestroyQueue[i].obj);
                        s_DestroyQueue.RemoveAt(i--);
                    }
                if (due.Count == 0) break;
                foreach (Object o in due) DestroyNow(o);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.m_Destroyed || owner.m_GameObject == null) return null;
            if (!owner.m_GameObject.m_ActiveInHierarchy)
            {
                Print("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in s_Coroutines)
                if (!c.m_Done && ReferenceEquals(c.m_Owner, owner) && (which == null || which(c)))
                {
                    c.m_Done = true;
                    s_Dirty = true;
                }
        }

        static void Step(Coroutine c)
        {
            if (c.m_Done) return;
            bool more;
            try { more = c.m_Routine.MoveNext(); }
            catch (Exception e) { c.m_Done = true; s_Dirty = true; ReportException(e); return; }
            if (c.m_Done) return;
            if (!more) { c.m_Done = true; s_Dirty = true; return; }
            object y = c.m_Routine.Current;
            c.m_YieldFrame = Time.s_FrameCount;
            if (y is WaitForSeconds w) { c.m_Wait = Coroutine.Wait.Seconds; c.m_ReadyTime = Time.s_Time + w.m_Seconds; }
            else if (y is WaitForEndOfFrame) { c.m_Wait = Coroutine.Wait.EndOfFrame; c.m_ReadyFrame = s_InEndOfFrame || !s_InFrame ? Time.s_FrameCount + 1 : Time.s_FrameCount; }
            else { c.m_Wait = Coroutine.Wait.Frame; c.m_ReadyFrame = Time.s_FrameCount + 1; }
        }

        static bool OwnerAlive(Coroutine c)
        {
            MonoBehaviour o = c.m_Owner;
            return !o.m_Destroyed && o.m_GameObject.m_ActiveInHierarchy;
        }

        static void CoroutinePass(Coroutine.Wait kind)
        {
            int n = s_Coroutines.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine c = s_Coroutines[i];
                if (c.m_Done) continue;
                if (!OwnerAlive(c)) { c.m_Done = true; s_Dirty = true; continue; }
                bool ready;
                switch (c.m_Wait)
                {
                    case Coroutine.Wait.Frame: ready = kind == Coroutine.Wait.Frame && Time.s_FrameCount >= c.m_ReadyFrame; break;
                    // WaitForSeconds always skips the frame it was yielded in, so
                    // WaitForSeconds(0) resumes in the next frame's Update pass. The 1e-5 slack
                    // lets a wait that equals a sum of frame lengths end on time despite float
                    // rounding.
                    case Coroutine.Wait.Seconds: ready = kind == Coroutine.Wait.Frame && Time.s_FrameCount > c.m_YieldFrame && Time.s_Time + 1e-5 >= c.m_ReadyTime; break;
                    case Coroutine.Wait.EndOfFrame: ready = kind == Coroutine.Wait.EndOfFrame && Time.s_FrameCount >= c.m_ReadyFrame; break;
                    default: ready = false; break;
                }
                if (ready) Step(c);
            }
        }

        // ---- the frame ----

        static void StartPass()
        {
            int n = s_Behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                Component c = s_Behaviours[i];
                if (c.m_Started || !c.m_Awoken || !c.IsActiveAndEnabledInternal || DestroyDue(c)) continue;
                c.m_Started = true;
                Call(c.m_Messages.Start, c);
            }
        }

        // A component destroyed before its Start (itself, or its object or a parent of it, with no
        // delay) gets no Start.
        static bool DestroyDue(Component c)
        {
            foreach (DestroyEntry e in s_DestroyQueue)
            {
                if (e.due > Time.s_Time + 1e-6) continue;
                if (ReferenceEquals(e.obj, c)) return true;
                for (Transform t = c.m_GameObject.transform; t != null; t = t.parent)
                    if (ReferenceEquals(e.obj, t.gameObject)) return true;
            }
            return false;
        }

        static void MessagePass(Func<MessageSet, Func<object, object>> pick)
        {
            int n = s_Behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                Component c = s_Behaviours[i];
                if (!c.m_Started) continue;
                Func<object, object> f = pick(c.m_Messages);
                if (f == null || !c.IsActiveAndEnabledInternal) continue;
                Call(f, c);
            }
        }

        static readonly Func<MessageSet, Func<object, object>> s_PickFixed = m => m.FixedUpdate;
        static readonly Func<MessageSet, Func<object, object>> s_PickUpdate = m => m.Update;
        static readonly Func<MessageSet, Func<object, object>> s_PickLate = m => m.LateUpdate;

        /// <summary>One frame of 1/60 s: input, Start, FixedUpdate + Physics.Simulate per 0.02 s step,
        /// Update, coroutines, LateUpdate, end-of-frame coroutines, destroys, scene loads.</summary>
        public static void Frame()
        {
            // Frame must not be called from code it runs, such as a message or a coroutine.
            if (s_InFrame) throw new InvalidOperationException("Engine.Frame called inside a frame");
            s_InFrame = true;
            try
            {
                float dt = Time.FrameSeconds;
                Time.s_FrameCount++;
                Time.s_Time += dt;
                Input.BeginFrame();
                StartPass();

                s_FixedAccum += dt;
                float fdt = Time.s_FixedDeltaTime;
                // Leftover time carries over to later frames. With 1/60 s frames and 0.02 s steps
                // the accumulator reads 0.0167 (no step), then 0.0333 (one step, leaving 0.0133),
                // then 0.0300 (one step, leaving 0.0100), and so on: five fixed steps every six
                // frames.
                while (fdt > 0 && s_FixedAccum >= fdt - 1e-7)
                {
                    s_FixedAccum -= fdt;
                    Time.s_FixedTime += fdt;
                    Time.s_InFixedStep = true;
                    try
                    {
                        MessagePass(s_PickFixed);
                        try { Physics.Simulate(fdt); } catch (Exception e) { ReportException(e); }
                    }
                    finally { Time.s_InFixedStep = false; }
                }

                // Start runs again here and before LateUpdate, so a component woken during the
                // fixed steps or Update gets its Start within the same frame.
                StartPass();
                MessagePass(s_PickUpdate);
                CoroutinePass(Coroutine.Wait.Frame);
                StartPass();
                MessagePass(s_PickLate);
                s_InEndOfFrame = true;
                try { CoroutinePass(Coroutine.Wait.EndOfFrame); }
                finally { s_InEndOfFrame = false; }
                ProcessDestroyQueue();
                ProcessSceneLoads();
                Compact();
            }
            finally { s_InFrame = false; }
        }

        static void Compact()
        {
            if (!s_Dirty) return;
            s_Dirty = false;
            s_GameObjects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(c => c.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ---- scenes ----

        internal static bool CheckScene(string name)
        {
            if (HasScene(name)) return true;
            Print("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings (no [Scene(\"" + name + "\")] builder is registered).");
            return false;
        }

        internal static void RequestLoad(string name, bool additive)
        {
            if (!CheckScene(name)) return;
            // Outside a frame the load happens before this call returns, unlike Unity, where a
            // non-async load completes in the next frame. Within a frame or a load, the request
            // waits for a frame's end.
            if (s_InFrame || s_Loading) s_PendingLoads.Add(new LoadRequest { name = name, additive = additive });
            else DoLoad(name, additive);
        }

        internal static AsyncOperation RequestLoadAsync(string name)
        {
            if (!CheckScene(name)) return null;
            var op = new AsyncOperation { m_Scene = name };
            s_AsyncLoads.Add(op);
            return op;
        }

        static void ProcessSceneLoads()
        {
            var loads = s_PendingLoads.ToArray();
            s_PendingLoads.Clear();
            foreach (LoadRequest r in loads) DoLoad(r.name, r.additive);
            foreach (AsyncOperation op in s_AsyncLoads.ToArray())
            {
                // An async load requested during frame 5 reaches 0.9 at frame 5's end and switches
                // in at frame 6's end at the earliest, once allowSceneActivation is true.
                if (op.m_Progress < 0.9f) op.m_Progress = 0.9f;
                else if (op.allowSceneActivation)
                {
                    s_AsyncLoads.Remove(op);
                    DoLoad(op.m_Scene, false);
                    op.m_Progress = 1f;
                    op.m_IsDone = true;
                }
            }
        }

        static void DoLoad(string name, bool additive)
        {
            if (!s_Scenes.TryGetValue(name, out Action build)) { CheckScene(name); return; }
            bool wasLoading = s_Loading;
            s_Loading = true;
            try
            {
                if (!additive)
                {
                    foreach (GameObject go in s_GameObjects.ToArray())
                        if (!go.m_Destroyed && go.m_Transform.m_Parent is null && !go.m_DontDestroy && !go.m_IsAsset)
                            DestroyNow(go);
                }
                s_Pending = new List<Component>();
                // While the builder runs, new components are only registered and queued. Their
                // Awake and OnEnable come after the whole scene exists, in the order they were
                // added.
                s_Deferring = true;
                try { build(); }
                catch (Exception e) { ReportException(e); }
                finally { s_Deferring = false; }
                Print("[scene] loaded " + name);
                List<Component> pending = s_Pending;
                s_Pending = new List<Component>();
                foreach (Component c in pending)
                {
                    if (!c.m_PendingAwake) continue;
                    c.m_PendingAwake = false;
                    if (!c.m_Destroyed && !c.m_GameObject.m_IsAsset && c.m_GameObject.m_ActiveInHierarchy) Activate(c);
                }
            }
            finally { s_Loading = wasLoading; }
            // Within a frame, Frame's own Compact clears what this load destroyed.
            if (!s_InFrame) Compact();
        }

        internal static void DoQuit()
        {
            foreach (Component c in s_Behaviours.ToArray())
                if (!c.m_Destroyed && c.m_Awoken && !c.m_GameObject.m_IsAsset) Call(c.m_Messages.OnApplicationQuit, c);
            QuitRequested = true;
        }
    }
}
