/*
 * Shares preset Vector3 and Vector2 values as static readonly fields. The lowercase tree is built
 * from the uppercase ONE and ZERO fields, which must stay declared above it because static
 * initializers run in text order; moved below, V3_one would read as a zero vector.
 */
using UnityEngine;

public static class Vectors {

    public static readonly Vector3 V3_ONE    = new Vector3(1f, 1f, 1f);
    public static readonly Vector3 V3_ZERO   = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// Vector2 counterparts, used as the base for the V2_ tree below.
    /// </summary>
    public static readonly Vector2 V2_ONE    = new Vector2(1f, 1f);
    public static readonly Vector2 V2_ZERO   = new Vector2(0f, 0f);

    #region vector tree

    public static readonly Vector3 V3_zero                   = V3_ZERO;

    public static readonly Vector3 V3_one                    = V3_ONE;
    /// <summary>
    /// Uniform scales of V3_ONE, e.g. V3_two is (2, 2, 2).
    /// </summary>
    public static readonly Vector3 V3_two                    = V3_ONE * 2f;

    public static readonly Vector3 V3_left                   = Vector3.left;
    public static readonly Vector3 V3_right                  = Vector3.right;
    public static readonly Vector3 V3_up                     = Vector3.up;
    public static readonly Vector3 V3_down                   = Vector3.down;

    /// <summary>
    /// Steps of 0.1 from 0.1 to 0.9, each applied equally to x, y and z; e.g. V3_zero_point_five is
    /// (0.5, 0.5, 0.5).
    /// </summary>
    public static readonly Vector3 V3_zero_point_one         = V3_ONE * 0.1f;
    public static readonly Vector3 V3_zero_point_two         = V3_ONE * 0.2f;
    public static readonly Vector3 V3_zero_point_three       = V3_ONE * 0.3f;
    public static readonly Vector3 V3_zero_point_four        = V3_ONE * 0.4f;
    public static readonly Vector3 V3_zero_point_five        = V3_ONE * 0.5f;
    public static readonly Vector3 V3_zero_point_six         = V3_ONE * 0.6f;
    public static readonly Vector3 V3_zero_point_seven       = V3_ONE * 0.7f;
    public static readonly Vector3 V3_zero_point_eight       = V3_ONE * 0.8f;
    public static readonly Vector3 V3_zero_point_nine        = V3_ONE * 0.9f;

    public static readonly Vector3 V3_one_point_one          = V3_ONE * 1.1f;
    public static readonly Vector3 V3_one_point_two          = V3_ONE * 1.2f;
    public static readonly Vector3 V3_one_point_three        = V3_ONE * 1.3f;
    public static readonly Vector3 V3_one_point_four         = V3_ONE * 1.4f;
    public static readonly Vector3 V3_one_point_five         = V3_ONE * 1.5f;

    /// <summary>
    /// The V2_ fields are typed Vector3, so each Vector2 source converts with z set to 0; e.g.
    /// V2_one is (1, 1, 0) and V2_zero_point_five is (0.5, 0.5, 0).
    /// </summary>
    public static readonly Vector3 V2_zero                   = V2_ZERO;

    public static readonly Vector3 V2_one                    = V2_ONE;

    /// <summary>
    /// Vector2.left converts to (-1, 0, 0), and Vector2.up to (0, 1, 0).
    /// </summary>
    public static readonly Vector3 V2_left                   = Vector2.left;
    public static readonly Vector3 V2_right                  = Vector2.right;
    public static readonly Vector3 V2_up                     = Vector2.up;
    public static readonly Vector3 V2_down                   = Vector2.down;

    /// <summary>
    /// Scaling happens on the Vector2 first, then the result is widened to Vector3 with z 0.
    /// </summary>
    public static readonly Vector3 V2_zero_point_one         = V2_ONE * 0.1f;
    public static readonly Vector3 V2_zero_point_two         = V2_ONE * 0.2f;
    public static readonly Vector3 V2_zero_point_three       = V2_ONE * 0.3f;
    public static readonly Vector3 V2_zero_point_four        = V2_ONE * 0.4f;
    public static readonly Vector3 V2_zero_point_five        = V2_ONE * 0.5f;

    public static readonly Vector3 V2_one_point_one          = V2_ONE * 1.1f;
    public static readonly Vector3 V2_one_point_two          = V2_ONE * 1.2f;
    public static readonly Vector3 V2_one_point_three        = V2_ONE * 1.3f;
    public static readonly Vector3 V2_one_point_four         = V2_ONE * 1.4f;
    public static readonly Vector3 V2_one_point_five         = V2_ONE * 1.5f;

    #endregion vector tree
}
