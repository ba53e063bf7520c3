/*
 * Keeps score, correct and time in static fields, which outlast every scene load.
 */
using UnityEngine;

public class BlackHole : MonoBehaviour
{
    public static int score;
    public static int correct;
    public static float time;
}
