using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helper methods.
/// </summary>
public class Helpers
{
    /// <summary>
    /// Runs a coroutine to completion without yielding to the engine.
    /// </summary>
    /// <param name="func">The coroutine to run.</param>
    public static void WaitCoroutine(IEnumerator func)
    {
        // Steps the enumerator on the calling thread, so engine yield instructions are not waited
        // for.
        while (func.MoveNext())
        {
            if (func.Current != null)
            {
                IEnumerator e = null;

                try
                {
                    // Nested coroutines run recursively; any other non-null yield value stops the
                    // whole run.
                    e = (IEnumerator)func.Current;
                }
                catch (System.InvalidCastException)
                {
                    if (func.Current.GetType() == typeof(WaitForSeconds))
                    {
                        Debug.LogWarning("Skipped call to WaitForSeconds. Use WaitForSecondsRealtime instead.");
                    }
                    break;
                }

                WaitCoroutine(e);
            }
        }
    }
}
