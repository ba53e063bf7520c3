/*
 * Checks that Helpers.WaitCoroutine runs a coroutine synchronously, steps into each IEnumerator it
 * yields, and stops at WaitForSeconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HelpersTests
{
    readonly List<string> steps = new List<string>();

    IEnumerator Inner()
    {
        steps.Add("inner");
        yield return null;
        steps.Add("inner end");
    }

    IEnumerator Outer()
    {
        steps.Add("outer");
        yield return Inner();
        steps.Add("outer end");
        // Nothing after this wait runs; the steps end at "outer end", and the skip is only written
        // to the log.
        yield return new WaitForSeconds(1);
        steps.Add("after wait");
    }

    [Fact]
    public void WaitCoroutineRunsNestedCoroutinesAndStopsAtWaitForSeconds()
    {
        string log = Run.Capture(() => Helpers.WaitCoroutine(Outer()));

        Assert.Equal(new[] { "outer", "inner", "inner end", "outer end" }, steps);
        Assert.Contains("Skipped call to WaitForSeconds", log);
    }
}
