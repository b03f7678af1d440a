/*
 * Shares preallocated vectors and WaitForSeconds objects, so callers can reuse them instead of
 * building new ones each time.
 */
using UnityEngine;
using System.Collections.Generic;

public class PV
{
    public static Vector3 VECTOR_P3 = new Vector3(0.3f, 0.3f, 1f);
    public static Vector3 VECTOR_1_P3 = new Vector3(1.3f, 1.3f, 1f);
    public static Vector3 VECTOR_0 = new Vector3(0, 0, 1f);
    public static Vector3 VECTOR_1 = new Vector3(1f, 1f, 1f);
    public static Vector3 VECTOR_2 = new Vector3(2f, 2f, 1f);
    public static Vector3 VECTOR_4 = new Vector3(4f, 4f, 1f);
    public static Vector3 VECTOR_30 = new Vector3(30f, 30f, 1f);
    public static Vector3 VECTOR_M1000 = new Vector3(0, -1000f, 0);

    public static Vector3 VECTOR_LOGO_RIGHT = new Vector3(908, 98, 0);
    public static Vector3 VECTOR_LOGO_XRIGHT = new Vector3(-56f, -6, 0);

    public static WaitForSeconds WAIT_FOR_1 = new WaitForSeconds(1f);
    public static WaitForSeconds WAIT_FOR_P1 = new WaitForSeconds(0.1f);
    public static WaitForSeconds WAIT_FOR_P2 = new WaitForSeconds(0.2f);
    public static WaitForSeconds WAIT_FOR_P3 = new WaitForSeconds(0.3f);

    static Dictionary<float, Vector3> Vects = new Dictionary<float, Vector3>
    {
        {1f, VECTOR_1 },
    };

    static Dictionary<float, WaitForSeconds> Waits = new Dictionary<float, WaitForSeconds>
    {
        {0.1f, WAIT_FOR_P1 },
        {0.2f, WAIT_FOR_P2 },
    };

    /// <summary>
    /// Only the value 1 is cached; any other value builds (v, v, 1). The Vector3 converts
    /// implicitly to the Vector2 return type and drops z, so Vect(2) gives (2, 2).
    /// </summary>
    public static Vector2 Vect(float value)
    {
        return Vects.ContainsKey(value) ? Vects[value] : new Vector3(value, value, 1f);
    }

    /// <summary>
    /// Only 0.1 and 0.2 seconds are served from the cache. The lookup uses exact float equality,
    /// and other values, including 0.3 and 1, allocate a new WaitForSeconds.
    /// </summary>
    public static WaitForSeconds Wait(float value)
    {
        return !Waits.ContainsKey(value) ? new WaitForSeconds(value) : Waits[value];
    }
}
