// A small working replacement of the realtime database's REST server: one JSON tree in memory over
// HTTP on 127.0.0.1. GET /a/b.json answers the node or null, PUT replaces it and answers the body,
// POST adds a child under a new key and answers {"name": key}, DELETE removes it and answers null.
// A body that is not JSON gets 400 with {"error": ...}.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ScoresDbServer
{
    readonly HttpListener listener = new HttpListener();
    JToken root;
    int pushed;

    public string Url { get; }

    public ScoresDbServer(int port)
    {
        Url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Url);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static void Main(string[] args)
    {
        ScoresDbServer server = new ScoresDbServer(int.Parse(args[0]));
        Console.WriteLine("ScoresDb listening on " + server.Url);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Stop() => listener.Close();

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            lock (listener) Answer(context);
        }
    }

    void Answer(HttpListenerContext context)
    {
        string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
        // Only the path is read; query parameters such as orderBy or auth are ignored, unlike the
        // real REST API.
        string[] keys = (path.EndsWith(".json") ? path.Substring(0, path.Length - 5) : path).Split('/', StringSplitOptions.RemoveEmptyEntries);
        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
        JToken answer = null;
        try
        {
            switch (context.Request.HttpMethod)
            {
                case "GET":
                    answer = Node(keys);
                    break;
                case "PUT":
                    answer = Set(keys, JToken.Parse(body));
                    break;
                case "POST":
                    // Push keys come from a counter ("-K" and eight digits), unlike the database's
                    // 20-character time-based push IDs.
                    string key = "-K" + (++pushed).ToString("D8");
                    Set(keys.Append(key).ToArray(), JToken.Parse(body));
                    answer = new JObject { ["name"] = key };
                    break;
                case "DELETE":
                    Set(keys, null);
                    break;
            }
        }
        catch (JsonReaderException)
        {
            context.Response.StatusCode = 400;
            answer = new JObject { ["error"] = "Invalid data; couldn't parse JSON: " + body };
        }
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(answer?.ToString(Formatting.None) ?? "null");
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(bytes);
        context.Response.Close();
    }

    JToken Node(string[] keys)
    {
        JToken node = root;
        foreach (string key in keys)
            node = (node as JObject)?[key];
        return node;
    }

    /// <summary>Replaces the node at keys with value; null removes it.</summary>
    JToken Set(string[] keys, JToken value)
    {
        if (value?.Type == JTokenType.Null) value = null;
        if (keys.Length == 0) return root = value;
        if (!(root is JObject)) root = new JObject();
        JObject parent = (JObject)root;
        foreach (string key in keys.Take(keys.Length - 1))
        {
            if (!(parent[key] is JObject child)) parent[key] = child = new JObject();
            parent = child;
        }
        // Removing a last child leaves an empty parent object that GET answers as {}; the real
        // database drops empty nodes and answers null.
        if (value == null) parent.Remove(keys[keys.Length - 1]);
        else parent[keys[keys.Length - 1]] = value;
        return value;
    }
}
