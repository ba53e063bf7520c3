/*
 * Resets the static scores, correct counts and timers of the BlackHole, Wheel, Calculator, Timer
 * and ButtonVisible games when the object starts. One second later it sets isGameStarted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    /// <summary>
    /// Set to true one second after Start; nothing in this class sets it back to false.
    /// </summary>
    public static bool isGameStarted = false;
    public static bool wheelFlag;
    public static bool BlackHoleFlag;

    // Start is called before the first frame update
    void Start()
    {
        // These are static fields, so values from a previous session stay in place until this
        // reset runs.
        ButtonVisible.bestScore = 0;

        BlackHole.score = 0;
        Wheel.score = 0;
        Calculator.score = 0;
        ButtonVisible.score = 0;

        BlackHole.correct = 0;
        Wheel.correct = 0;
        Calculator.correct = 0;
        ButtonVisible.correct = 0;

        BlackHole.time = 60;
        Wheel.time = 60;
        Calculator.time = 60;
        Timer.time = 60;
        BlackHoleFlag = true;
        wheelFlag = true;

        
        // A one-second delay separates the reset from isGameStarted turning true.
        StartCoroutine(wait());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Loading()
    {
       

    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1f);
        isGameStarted = true;
    }
}
