/*
 * Gives names to physics layer indices as static ints. Each value must match that layer's index in
 * the project settings, where user layers begin at 8.
 */
using UnityEngine;

public static class Layers {

    public static int slice                     = 8;
    public static int recycler                  = 10;
    public static int faller                    = 11;
    public static int ballCollider              = 12;
    public static int meterMarker               = 13;
    public static int meterMarkerRecycler       = 14;
    public static int tutorialCollider          = 15;
    public static int ruby                      = 16;
    public static int boost                     = 17;
}
