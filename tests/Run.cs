using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>Test helpers: what the scripts print while an action runs, and an empty database.</summary>
public static class Run
{
    static ScoresDbServer database;

    /// <summary>Starts an empty stubs/ScoresDb on a free port and points the scripts at it.</summary>
    public static void FreshDatabase()
    {
        database?.Stop();
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        database = new ScoresDbServer(port);
        DbBaseTransactions.DatabaseUrl = database.Url;
    }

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
