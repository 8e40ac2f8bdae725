// Stand-in for UnityEngine's Camera (the real engine is not here): Unity's perspective projection and the
// screen/viewport/world conversions. The camera looks down +z of its transform; view space is
// right-handed with -z forward; screen (0,0) is bottom-left, z of screen/viewport points is the
// distance in front of the camera (world units).
using System;
using System.Linq;

namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        Rect m_Rect = new Rect(0, 0, 1, 1);

        /// <summary>Enabled cameras on active objects, ordered by depth.</summary>
        public static Camera[] allCameras =>
            Object.FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).OrderBy(c => c.depth).ToArray();

        /// <summary>The first enabled camera tagged "MainCamera" (the stand-in falls back to the first enabled camera).</summary>
        public static Camera main
        {
            get
            {
                var all = allCameras;
                foreach (var c in all) if (c.gameObject.tag == "MainCamera") return c;
                return all.Length > 0 ? all[0] : null;
            }
        }

        /// <summary>Normalized viewport rectangle (default (0,0,1,1)).</summary>
        public Rect rect
        {
            get => m_Rect;
            set
            {
                float x0 = Mathf.Clamp01(value.xMin), y0 = Mathf.Clamp01(value.yMin), x1 = Mathf.Clamp01(value.xMax), y1 = Mathf.Clamp01(value.yMax);
                m_Rect = Rect.MinMaxRect(x0, y0, Math.Max(x0, x1), Math.Max(y0, y1));
            }
        }
        public Rect pixelRect
        {
            get { float w = Screen.width, h = Screen.height; return new Rect(m_Rect.x * w, m_Rect.y * h, m_Rect.width * w, m_Rect.height * h); }
        }
        public float aspect
        {
            get { var r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; }
        }

        public Matrix4x4 projectionMatrix => Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);

        /// <summary>World to view space (ignores the transform's scale, like Unity's camera).</summary>
        public Matrix4x4 worldToCameraMatrix => Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;

        // ---- conversions (all through these two helpers so they agree exactly) ----
        // world -> (viewport x, viewport y, depth in front of the camera)
        Vector3 WorldToViewportRaw(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position); // +z forward
            var view = new Vector4(local.x, local.y, -local.z, 1f);
            Vector4 clip = projectionMatrix * view;
            float w = clip.w;
            if (Math.Abs(w) < 1e-20f) w = 1e-20f;
            return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, local.z);
        }
        // viewport (x,y) at a depth d in front of the camera -> point in camera-local space (+z forward)
        Vector3 ViewportToLocal(float vx, float vy, float d)
        {
            float nx = vx * 2f - 1f, ny = vy * 2f - 1f;
            Matrix4x4 inv = projectionMatrix.inverse;
            Vector4 h = inv * new Vector4(nx, ny, -1f, 1f); // point on the near plane, view space
            Vector3 dir = new Vector3(h.x / h.w, h.y / h.w, h.z / h.w);
            float s = d / -dir.z;
            return new Vector3(dir.x * s, dir.y * s, d);
        }
        Vector3 LocalToWorld(Vector3 local) => transform.position + transform.rotation * local;

        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportRaw(position));
        public Vector3 ViewportToWorldPoint(Vector3 position) => LocalToWorld(ViewportToLocal(position.x, position.y, position.z));
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        /// <summary>Ray from the near plane through the viewport point (in the direction from the camera position).</summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToLocal(position.x, position.y, nearClipPlane);
            Vector3 origin = LocalToWorld(near);
            return new Ray(origin, transform.rotation * near);
        }
        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));
        public Ray ScreenPointToRay(Vector2 position) => ScreenPointToRay((Vector3)position);
    }
}
