using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns the screen's fingers (and the mouse, as one finger, when no touch is reported) into MTouch
/// objects that live from press to release, and hands each frame's touches to the registered
/// handlers in TouchWoosun order, then in order of registration.
/// </summary>
public class TouchSystem : Singleton<TouchSystem>
{
    public delegate void OnTouchDelegate(List<MTouch> touches);
    public delegate bool TouchCondition(MTouch touch);

    // The game camera, which ToRay() and the depth projections use. GameCamera sets it in its
    // Start; Awake takes the main camera so Starts that run before that one have it too.
    public Camera MainCamera;

    const int MouseFingerId = -1;

    class Handler
    {
        public OnTouchDelegate callback;
        public TouchWoosun priority;
        public bool removed;
    }

    readonly List<Handler> handlers = new List<Handler>();
    readonly List<MTouch> touches = new List<MTouch>();

    void Awake()
    {
        if (MainCamera == null)
        {
            MainCamera = Camera.main;
        }
    }

    /// <summary>
    /// A handler already registered keeps its place, so registering it again does not make it run
    /// twice. One added while touches are being handed out gets them from the next frame.
    /// </summary>
    public void AddTouchDelegate(OnTouchDelegate d, TouchWoosun priority)
    {
        foreach (Handler h in handlers)
        {
            if (h.callback == d)
                return;
        }
        int i = 0;
        while (i < handlers.Count && handlers[i].priority <= priority)
        {
            i++;
        }
        handlers.Insert(i, new Handler { callback = d, priority = priority });
    }

    /// <summary>
    /// A handler removed while touches are being handed out is not called again, even later in the
    /// same frame.
    /// </summary>
    public void RemoveTouchDelegate(OnTouchDelegate d)
    {
        for (int i = handlers.Count - 1; i >= 0; i--)
        {
            if (handlers[i].callback == d)
            {
                handlers[i].removed = true;
                handlers.RemoveAt(i);
            }
        }
    }

    void Update()
    {
        ReadFingers();
        // Handlers are called only while a finger is down or has just lifted.
        if (touches.Count == 0)
            return;
        foreach (Handler h in handlers.ToArray())
        {
            if (h.removed)
                continue;
            // A handler whose object was destroyed without removing itself is dropped.
            if (h.callback.Target is Object && (Object)h.callback.Target == null)
            {
                RemoveTouchDelegate(h.callback);
                continue;
            }
            h.callback(touches);
        }
    }

    void ReadFingers()
    {
        // Touches released last frame are gone; the others are now held.
        for (int i = touches.Count - 1; i >= 0; i--)
        {
            if (touches[i].State == MTouchState.Release)
                touches.RemoveAt(i);
            else
                touches[i].State = MTouchState.Hold;
        }
        List<MTouch> seen = new List<MTouch>();
        if (Input.touchCount > 0)
        {
            foreach (Touch t in Input.touches)
            {
                Track(t.fingerId, t.position, t.phase == TouchPhase.Began,
                    t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled, seen);
            }
        }
        // On a phone the finger shows as the mouse too, so the mouse counts only without touches.
        else if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
        {
            Track(MouseFingerId, Input.mousePosition, Input.GetMouseButtonDown(0), Input.GetMouseButtonUp(0), seen);
        }
        // A finger that is no longer reported has lifted.
        foreach (MTouch t in touches)
        {
            if (!seen.Contains(t))
                t.State = MTouchState.Release;
        }
    }

    void Track(int fingerId, Vector2 position, bool began, bool ended, List<MTouch> seen)
    {
        MTouch touch = null;
        foreach (MTouch t in touches)
        {
            if (t.FingerId == fingerId && t.State != MTouchState.Release)
                touch = t;
        }
        if (began || touch == null)
        {
            // A lift with no press seen before it is no touch at all.
            if (ended && !began)
                return;
            if (touch != null)
                touch.State = MTouchState.Release;
            touch = new MTouch();
            touch.FingerId = fingerId;
            touch.State = MTouchState.Press;
            touches.Add(touch);
        }
        else if (ended)
        {
            touch.State = MTouchState.Release;
        }
        touch.Position = position;
        seen.Add(touch);
    }

    /// <summary>
    /// The first of this frame's touches in the given state that passes the condition. With
    /// includeUsed false, touches that a handler before marked Used are passed over.
    /// </summary>
    public static MTouch FilterTouch(MTouchState state, TouchCondition condition, bool includeUsed = true)
    {
        if (Instance == null)
            return null;
        return FilterTouch(Instance.touches, state, condition, includeUsed);
    }

    public static MTouch FilterTouch(List<MTouch> touches, MTouchState state, TouchCondition condition, bool includeUsed = true)
    {
        foreach (MTouch t in touches)
        {
            if (t.State == state && (includeUsed || !t.Used) && condition(t))
                return t;
        }
        return null;
    }

    public static MTouch FilterTouch(List<MTouch> touches, MTouchState state, bool includeUsed)
    {
        return FilterTouch(touches, state, t => true, includeUsed);
    }

    public static MTouch FilterTouch(List<MTouch> touches, TouchCondition condition, bool includeUsed)
    {
        foreach (MTouch t in touches)
        {
            if (condition(t))
                return t;
        }
        return null;
    }
}
