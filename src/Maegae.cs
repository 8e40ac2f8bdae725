using System.Linq;
using UnityEngine;

/// <summary>
/// Maegae2.New keeps x and y and drops z.
/// </summary>
public class Maegae2
{
    public static Vector2 New(Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }
    /// <summary>
    /// Returns x and z, dropping y.
    /// </summary>
    public static Vector2 NewY(Vector3 v)
    {
        return new Vector2(v.x, v.z);
    }
}

public class Maegae3
{
    public static Vector3 New(Vector2 v, float z = 0)
    {
        return new Vector3(v.x, v.y, z);
    }
    
    //새로운 x값으로 교체하는 벡터 리턴, 다른 속성의 업데이트 update
    public static Vector3 NewX(Vector3 v, float x)
    {
        return new Vector3(x, v.y, v.z);
    }
    //새로운 y값으로 교체하는 벡터 리턴, 다른 속성의 업데이트 update
    public static Vector3 NewY(Vector3 v, float y)
    {
        return new Vector3(v.x, y, v.z);
    }

    //새 z값으로 교체하는 벡터 리턴
    public static Vector3 New(Vector3 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }

    //들어온 float 값으로 모든 백터를 대체
    public static Vector3 Uniform(float v)
    {
        return new Vector3(v, v, v);
    }

    //기존 좌표에 z값을 더한 벡터 리턴
    public static Vector3 AddToZ(Vector3 v, float z)
    {
        return new Vector3(v.x, v.y, v.z + z);
    }

    //기존 좌표에 y값을 더한 벡터 리턴
    public static Vector3 AddToY(Vector3 v, float y)
    {
        return new Vector3(v.x, v.y + y, v.z);
    }

    //from에서 to까지의 벡터 리턴
    public static Vector3 FromTo(Vector3 from, Vector3 to)
    {
        // Horizontal difference with y zeroed: going from (0,5,0) to (3,1,4) gives (3,0,4).
        Vector3 fromTo = to - from;
        fromTo.y = 0; //왜 y는 지움?
        return fromTo;
    }

    /// <summary>
    /// Component-wise product: (1,2,3) and (2,0,4) give (2,0,12).
    /// </summary>
    public static Vector3 UnitaryMul(Vector3 v, Vector3 w)
    {
        return new Vector3(v.x * w.x, v.y * w.y, v.z * w.z);
    }

    public static Vector2 XZ(Vector3 a)//y를 지우고 xz 평명 위치를 반환.
    {
        return new Vector2(a.x, a.z);
    }

    /// <summary>
    /// Distance in the XZ plane, so the same two points give 5.
    /// </summary>
    public static float Distance(Vector3 a, Vector3 b)
    {
        Vector3 FromTo = b - a;
        FromTo.y = 0; //왜 y는 지움?
        return FromTo.magnitude;
    }

    //a에서 b에 val 만큼 떨어진 위치 리턴
    public static Vector3 Lerp(Vector3 a, Vector3 b, float val)
    {
        //a에서 b로 향하는 단위벡터 형성
        return a + (b - a).normalized * val;
    }
}
