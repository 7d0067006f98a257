using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static StringWriter Output;

    static FieldInfo[] statics = new[] { typeof(GameManager), typeof(Engine), typeof(Scenes) }
        .SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.Name.StartsWith("<"))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral).ToArray();
    static object[] initial = statics.Select(f => f.GetValue(null)).ToArray();

    public static void Fresh(string scene = "Menu", string webHost = null)
    {
        for (var i = 0; i < statics.Length; i++)
        {
            statics[i].SetValue(null, initial[i] is ICollection ? Activator.CreateInstance(initial[i].GetType()) : initial[i]);
        }
        PlayerPrefs.path = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("WEB_HOST", webHost ?? "http://127.0.0.1:" + FreePort());
        Output = new StringWriter();
        Console.SetOut(Output);
        Scenes.Setup();
        Program.Start(scene);
    }

    public static int FreePort()
    {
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

    public static void Click(GameObject target)
    {
        var p = Camera.main.WorldToScreenPoint(target.transform.position);
        Do("click " + p.x + " " + p.y);
    }

    public static void Shoot(GameObject target)
    {
        Do("wait 0.6");
        Click(target);
        Do("wait 0.1");
    }
}
