/*
 * Treats two 2D points as the same position when they differ by at most 0.01 on each axis,
 * absorbing float error.
 */
using System;
using UnityEngine;


[Serializable]
public class Approximation {    //Error Approximation

    public Approximation()
    {

    }

    public static bool IsAlmostEqualPosition(Vector2 point1, Vector2 point2)
    {
        float xDifference = Mathf.Abs(point1.x - point2.x);
        float yDifference = Mathf.Abs(point1.y - point2.y);

        if (xDifference <= 0.01 && yDifference <= 0.01)
            return true;
        return false;
    }
}
