using UnityEngine;

/// <summary>
/// One food shown on a kitchen-table plate.
/// </summary>
public class JubangPlateFood : MonoBehaviour
{
    public EumsikGakChae Instance;
    public BoxCollider boxCol;
}
