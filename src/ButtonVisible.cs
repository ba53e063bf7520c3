using UnityEngine;

public class ButtonVisible : MonoBehaviour
{
    public static int score;
    public static int bestScore;
    public static int correct;
    public static int hardness;

    /// <summary>
    /// The nth Fibonacci number, worked out recursively: 0 gives 0 and 1 gives 1.
    /// </summary>
    public static int GetNthFibonacci_Rec(int n)
    {
        if (n <= 1)
        {
            return n;
        }
        return GetNthFibonacci_Rec(n - 1) + GetNthFibonacci_Rec(n - 2);
    }
}
