/*
 * Runs the game headless for tests and gives the tests short commands to drive it. The type
 * initializer takes a snapshot of every static field in the game's assemblies. Restart puts those
 * fields back, points PlayerPrefs at the run's prefs file, and can start the game server on a free
 * port. It then captures console output and starts a scene. Fresh picks a new temp prefs file
 * before calling Restart, so only Fresh empties saved data. Tests that share this static state
 * must not run in parallel, which the assembly attribute enforces.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static StringWriter Output;
    static HttpListener server;
    static string prefs;
    /// <summary>
    /// Collects the static, non-constant fields of all types in the assemblies of GameManager,
    /// Engine and Scenes. Types whose names begin with "&lt;" are skipped.
    /// </summary>
    static FieldInfo[] statics = new[] { typeof(GameManager), typeof(Engine), typeof(Scenes) }
        .SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.Name.StartsWith("<"))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral).ToArray();
    static object[] initial = statics.Select(f => f.GetValue(null)).ToArray();

    public static void Fresh(string scene = "Menu", bool online = false, Action setup = null)
    {
        prefs = Path.GetTempFileName();
        Restart(scene, online, setup);
    }

    public static void Restart(string scene = "Menu", bool online = false, Action setup = null)
    {
        for (var i = 0; i < statics.Length; i++)
        {
            // Collections are replaced with a new empty instance of the same type, so entries from
            // an earlier run are not carried over. Every other field gets its snapshot value back,
            // including null.
            statics[i].SetValue(null, initial[i] is ICollection ? Activator.CreateInstance(initial[i].GetType()) : initial[i]);
        }
        PlayerPrefs.path = prefs;
        server?.Close();
        var port = FreePort();
        server = online ? GameServer.Server.Start(port) : null;
        // WEB_HOST is set even when offline. Nothing then listens on that port unless Answer is
        // used, so requests from the game fail.
        Environment.SetEnvironmentVariable("WEB_HOST", "http://127.0.0.1:" + port);
        Output = new StringWriter();
        Console.SetOut(Output);
        // Setup runs after the prefs path is set and before the scene starts, so the values it
        // writes are seen at startup.
        setup?.Invoke();
        Scenes.Setup();
        Program.Start(scene);
    }

    public static void Answer(string body)
    {
        // A one-shot listener on the WEB_HOST address. It answers the first request with the given
        // body and then closes, so the next request fails again.
        var listener = new HttpListener();
        listener.Prefixes.Add(Environment.GetEnvironmentVariable("WEB_HOST") + "/");
        listener.Start();
        Task.Run(() =>
        {
            listener.GetContext().Response.Close(Encoding.UTF8.GetBytes(body), true);
            listener.Close();
        });
    }

    static int FreePort()
    {
        // Binding to port 0 lets the operating system choose a free port. The listener is stopped
        // right away so the server can take that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Program.Command(command);
        }
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static string Text(string name)
    {
        return Find(name).GetComponent<TextMeshProUGUI>().text;
    }

    public static bool Said(string line)
    {
        // Searches all console output captured since the last Restart.
        return Output.ToString().Contains(line);
    }

    public static void Shoot(GameObject target)
    {
        Do("wait 0.6");
        // Converts the target's world position to screen pixels so the click lands on it.
        var p = Camera.main.WorldToScreenPoint(target.transform.position);
        Do("click " + p.x + " " + p.y, "wait 0.1");
    }

    public static void Miss(int times = 1)
    {
        for (var i = 0; i < times; i++)
        {
            Do("wait 0.6", "click 640 360", "wait 0.3");
        }
    }

    public static GameObject Bottle(string colour, int index = 0)
    {
        // Returns the index-th active object named "Bottle_" plus the colour. ElementAt throws if
        // there are fewer than that.
        return Engine.Active().Where(g => g.name == "Bottle_" + colour).ElementAt(index);
    }
}
