using System;
using System.IO;

/// <summary>Test helper: what the scripts print while an action runs.</summary>
public static class Run
{
    public static string Capture(Action action)
    {
        TextWriter before = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(before);
        }
        return log.ToString();
    }
}
