/*
 * Holds two inspector-set positions, AdPosition and DefPosition, for other code to read.
 */
using UnityEngine;

public class CamAdPosition : MonoBehaviour {
    public Vector3 AdPosition;
    public Vector3 DefPosition;
}
