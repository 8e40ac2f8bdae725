/*
 * A plain holder for a world position and an integer index, which the constructor leaves at 0.
 */
using UnityEngine;

public class Point {
    public int index;
    public Vector3 position;

    public Point(Vector3 position) {
        this.position = position;

    }
}
