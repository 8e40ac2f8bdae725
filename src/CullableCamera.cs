/*
 * Caches the camera's position, forward and six frustum planes once per Update and answers
 * visibility queries against them. Boxes go through TestPlanesAABB, spheres and xz-plane circles
 * are tested by their distance to each plane, and plane normals are compared with the view
 * direction. frustumPlanes is null until the first Update, so every query depends on that having
 * run.
 */
using UnityEngine;

public class CullableCamera : MonoBehaviour
{
    private Camera m_cam;			
    private Plane[] frustumPlanes;	// 절두체 평면 정보 저장 배열

    public Vector3 Position;

    private Transform trans;
    private Vector3 forward;

    public bool CullRayEnable;
    public Ray CullRay;
    public float CullRayLength;

    void Start()
    {
        m_cam = GetComponent<Camera>();
        trans = transform;
    }

    void Update()
    {
        Position = trans.position;
        frustumPlanes = GeometryUtility.CalculateFrustumPlanes(m_cam);	// 가지컬링을 위해 6면체 정보를 계산하여 갱신
        forward = trans.forward;
    }
    
    // bounds를 가진 객체를 원하는 시야에서 컬링 함
    public bool CullTestBounds(ref Bounds bounds)
    {
        // Same result as the by-value overload; ref only avoids copying the Bounds struct.
        return GeometryUtility.TestPlanesAABB(frustumPlanes, bounds);
    }

    // bounds를 가진 객체를 원하는 시야에서 컬링 함
    public bool CullTestBounds(Bounds bounds)
    {
        return GeometryUtility.TestPlanesAABB(frustumPlanes, bounds);
    }

    public bool CullTestPlane(ref Vector3 normal)
    {
        // True when the normal faces the camera: forward (0,0,1) and normal (0,0,-1) give a dot of
        // -1.
        return Vector3.Dot(forward, normal) < 0;
    }

    void OnDrawGizmos()
    {
        UnityEngine.Gizmos.color = Color.yellow;
        UnityEngine.Gizmos.matrix = transform.localToWorldMatrix;

        UnityEngine.Gizmos.DrawFrustum(Vector3.zero, GetComponent<Camera>().fieldOfView, GetComponent<Camera>().farClipPlane, GetComponent<Camera>().nearClipPlane, GetComponent<Camera>().aspect);
    }

    // pos와 Radius로 구성된 원을 원하는 시야에 절단함
    public bool CullSphere(Vector3 pos, float Radius)
    {
        foreach (Plane p in frustumPlanes)
        {
            float dist = Vector3.Dot(p.normal, pos) + p.distance;

            // Frustum plane normals point inward, so a negative distance is outside: dist -3 with
            // radius 2 culls, while dist -1 only overlaps and stays.
            if (dist <= 0 && Mathf.Abs(dist) > Radius)
            {
                return false;
            }
        }

        return true;
    }

    // 2D
    public bool CullCircle(Vector2 Position, float Radius)
    {
        // The 2D point maps x to world x and y to world z, at the camera's height.
        Vector3 testPosition = new Vector3(Position.x, trans.position.y, Position.y);

        foreach (Plane p in frustumPlanes)
        {
            if (Mathf.Abs(p.GetDistanceToPoint(testPosition)) > Radius && p.GetSide(testPosition) == false)
            {
                return false;
            }
        }

        return true;
    }
}
