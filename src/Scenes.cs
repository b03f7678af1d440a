/*
 * Holds the GamePlay scene index, which is 0 until assigned.
 */
using UnityEngine;

public static class Scenes {

    public static int GamePlay;
}
