/*
 * Keeps score, correct and time in static fields; unlike instance fields, they keep their values
 * from one scene to the next.
 */
using UnityEngine;

public class Calculator : MonoBehaviour
{
    public static int score;
    public static int correct;
    public static float time;
}
