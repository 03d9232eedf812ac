using UnityEngine;

public class TranSlate
{
    /// <summary>
    /// True when b is within distX of a on x and within distY on y, edges included.
    /// </summary>
    public static bool isInBetweem(Vector3 a, Vector3 b, float distX, float distY)
    {
        return Mathf.Abs(a.x - b.x) <= distX && Mathf.Abs(a.y - b.y) <= distY;
    }
}
