/*
 * Stores a caller-supplied list of food objects for subclasses to use; the list reference is kept,
 * not copied.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiguBupoom : MonoBehaviour
{
    protected List<EumsikMulchae> initialOverlaps;

    public void SetInitialOverlaps(List<EumsikMulchae> _initialOverlaps)
    {
        initialOverlaps = _initialOverlaps;
    }
}
