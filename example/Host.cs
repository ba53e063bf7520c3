// The engine's part of a run: loads a scene's objects (Scenes.cs), plays frames, passes on taps and
// button clicks, then prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using EasyMobile;
using Facebook.Unity;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Runs before Main's first statement, so every scene load, the first included, builds its
    /// objects through Scenes.Build; a name Build does not know makes it throw out of the frame
    /// that loads the scene.
    /// </summary>
    static Host()
    {
        SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
    }

    public static void Main(string[] args)
    {
        int i = 0;
        for (; i + 1 < args.Length && args[i].StartsWith("--"); i += 2)
        {
            if (args[i] == "--db")
                DbBaseTransactions.DatabaseUrl = args[i + 1].TrimEnd('/') + "/";
            else if (args[i] == "--facebook")
                FB.Account = (IDictionary<string, object>)Plain(JToken.Parse(File.ReadAllText(args[i + 1])));
            else
            {
                Console.WriteLine("unknown option " + args[i]);
                return;
            }
        }
        // True only when no argument is left for the scene name.
        if (i == args.Length)
        {
            Console.WriteLine("usage: [--db URL] [--facebook ACCOUNT.json] SCENE [STEP...]");
            return;
        }
        // The scene loads through Step like any other step, so it is echoed as "> load:NAME" too.
        Step("load:" + args[i]);
        foreach (string step in args.Skip(i + 1))
            Step(step);
        PrintScreen();
    }

    /// <summary>The account file as the Facebook SDK hands over JSON: objects, lists and values.</summary>
    static object Plain(JToken token)
    {
        // Objects become Dictionary<string, object> and arrays List<object>, recursively, which is
        // the shape FB.Account documents; anything else is a JValue, whose raw value (string,
        // long, bool or null) is the leaf.
        if (token is JObject o) return o.Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
        if (token is JArray a) return a.Select(Plain).ToList();
        return ((JValue)token).Value;
    }

    /// <summary>wait:SECONDS, click:Component.Method, tap, slider:N=VALUE, alert:N or load:SCENE.</summary>
    public static void Step(string step)
    {
        string[] parts = step.Split(':', 2);
        string arg = parts.Length > 1 ? parts[1] : "";
        Console.WriteLine("> " + step);
        switch (parts[0])
        {
            case "wait":
                // Seconds become frames at 60 a second, rounded: "wait:1.5" plays 90 frames and
                // "wait:0.005" plays none.
                int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60);
                for (int f = 0; f < frames; f++) PlayerLoop.Frame();
                break;
            case "click":
                string[] target = arg.Split('.');
                // Takes the first component, in parent-first scene order, whose class name
                // matches; First throws when none is found, and GetMethod finds only a public
                // method, which is called with no arguments.
                MonoBehaviour component = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().First(b => b.GetType().Name == target[0]);
                component.GetType().GetMethod(target[1]).Invoke(component, null);
                break;
            case "tap":
                // The flag is up for exactly one frame, so GetMouseButtonDown(0) is true only in
                // that frame's Updates.
                Input.mousePressed = true;
                PlayerLoop.Frame();
                Input.mousePressed = false;
                break;
            case "slider":
                string[] slider = arg.Split('=');
                // N counts sliders in the active scene's parent-first order; the value is set
                // directly, so no change handler runs.
                UnityEngine.Object.FindObjectsOfType<Slider>()[int.Parse(slider[0])].value = float.Parse(slider[1], CultureInfo.InvariantCulture);
                break;
            case "alert":
                NativeUI.PressButton(int.Parse(arg));
                break;
            case "load":
                // One frame loads the scene at its end; the next starts its objects, as the
                // engine does before any input reaches them.
                SceneManager.LoadScene(arg);
                PlayerLoop.Frame();
                PlayerLoop.Frame();
                break;
            default:
                throw new ArgumentException("unknown step " + step);
        }
    }

    static void PrintScreen()
    {
        Console.WriteLine("== screen of " + SceneManager.GetActiveScene().name);
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            string line = t.gameObject.Path;
            if (t.position.x != 0 || t.position.y != 0) line += " at " + t.position;
            foreach (Text text in t.gameObject.GetComponents<Text>()) line += text.enabled ? $" text \"{text.text}\"" : " text hidden";
            // Fill shows only when it is not 1, with up to three decimals (0.25 prints "fill
            // 0.25"), and "red" only for a color exactly equal to Color.red.
            foreach (Image image in t.gameObject.GetComponents<Image>())
                line += $" sprite {image.sprite?.name ?? "none"}" + (image.fillAmount != 1 ? $" fill {image.fillAmount:0.###}" : "") + (image.color == Color.red ? " red" : "");
            foreach (Slider s in t.gameObject.GetComponents<Slider>()) line += " slider " + s.value;
            foreach (AudioSource a in t.gameObject.GetComponents<AudioSource>()) line += " volume " + a.volume;
            Console.WriteLine(line);
        }
        // Keys come out sorted, as PlayerPrefs keeps them in a sorted dictionary.
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
    }
}
