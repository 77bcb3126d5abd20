/*
 * Extension methods that scale, divide or offset one or both components of a Vector2, and that
 * project a Vector3 onto a plane by keeping two of its components. Each returns a new vector and
 * leaves the input unchanged.
 */
using UnityEngine;

public static class VectorExtension
{
    public static Vector2 MultX(this Vector2 v2, float factor)
    {
        return new Vector2(v2.x * factor, v2.y);
    }

    public static Vector2 MultY(this Vector2 v2, float factor)
    {
        return new Vector2(v2.x, v2.y * factor);
    }

    public static Vector2 Mult(this Vector2 v2, float factor)
    {
        return v2 * factor;
    }

    public static Vector2 DivX(this Vector2 v2, float factor)
    {
        // A zero factor follows float division rules, giving infinity or NaN rather than an
        // exception.
        return new Vector2(v2.x / factor, v2.y);
    }

    public static Vector2 DivY(this Vector2 v2, float factor)
    {
        return new Vector2(v2.x, v2.y / factor);
    }

    public static Vector2 Div(this Vector2 v2, float factor)
    {
        return v2 / factor;
    }

    public static Vector2 AddX(this Vector2 v2, float x)
    {
        return new Vector2(v2.x + x, v2.y);
    }

    public static Vector2 AddY(this Vector2 v2, float y)
    {
        return new Vector2(v2.x, v2.y + y);
    }

    public static Vector2 SubX(this Vector2 v2, float x)
    {
        return new Vector2(v2.x - x, v2.y);
    }

    public static Vector2 SubY(this Vector2 v2, float y)
    {
        return new Vector2(v2.x, v2.y - y);
    }

    /// <summary>
    /// The dropped component is discarded, so converting back to Vector3 sets it to 0.
    /// </summary>
    public static Vector2 XY(this Vector3 v3)
    {
        return new Vector2(v3.x, v3.y);
    }

    public static Vector2 XZ(this Vector3 v3)
    {
        return new Vector2(v3.x, v3.z);
    }

    public static Vector2 YZ(this Vector3 v3)
    {
        return new Vector2(v3.y, v3.z);
    }
}
