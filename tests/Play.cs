using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the scenes the host builds, as a player does: clicks, keys, typed text and frames.</summary>
static class Play
{
    public static StringWriter Console = new StringWriter();

    /// <summary>A fresh engine, cleared prefs, the prefs given, then the scene loaded.</summary>
    public static void Start(string scene, string domain = "http://127.0.0.1:1", params (string key, object value)[] prefs)
        => Start(7, scene, domain, prefs);

    public static void Start(int seed, string scene, string domain = "http://127.0.0.1:1", params (string key, object value)[] prefs)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(seed);
        Console = new StringWriter();
        Engine.output = Console;
        Scenes.domain = domain;
        Scenes.Register();
        foreach (var (key, value) in prefs)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else PlayerPrefs.SetString(key, (string)value);
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Frames(1);
    }

    public static void Frames(int n, Action eachFrame = null)
    {
        for (int i = 0; i < n; i++)
        {
            eachFrame?.Invoke();
            Engine.Frame();
        }
    }

    /// <summary>Runs frames until the condition holds; fails after max frames.</summary>
    public static void Until(Func<bool> done, int max, Action eachFrame = null)
    {
        for (int i = 0; i < max && !done(); i++) Frames(1, eachFrame);
        Assert.True(done(), "not reached after " + max + " frames");
    }

    public static void Do(string command) => Host.Execute(command);

    public static GameObject Find(string name) => GameObject.Find(name);

    public static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    public static PlayerMotor Player => Get<PlayerMotor>("Player");

    public static GameManager Manager => Get<GameManager>("GameManager");

    public static int Count(string tag) => Engine.ActiveObjects.Count(o => o.tag == tag);

    /// <summary>Jumps over spikes and swords ahead, and double jumps onto giants' heads, as a careful player would.</summary>
    public static void Dodge() => Dodge(true);

    public static void Dodge(bool giants)
    {
        var player = Find("Player");
        var motor = player?.GetComponent<PlayerMotor>();
        if (motor == null || motor.controller == null) return;
        float z = player.transform.position.z;
        bool Ahead(GameObject o, float from, float to) => o.transform.position.z - z > from && o.transform.position.z - z < to;
        var objects = Engine.ActiveObjects;
        bool grounded = motor.controller.isGrounded;
        // How far ahead a fall at vertical speed vy comes down to spike height (y 1), and whether a spike is there.
        float y = player.transform.position.y;
        float Land(float vy) => motor.speed * (vy + (float)Math.Sqrt(vy * vy + 39.24f * Math.Max(y - 1f, 0f))) / 19.62f;
        bool SpikeAhead(float from, float to) => objects.Any(o => o.tag == "TRAP_CRYSTAL" && Ahead(o, from, to));
        bool Spiked(float land) => SpikeAhead(land - 1.2f, land + 3.5f);
        if (grounded && motor.moveVector.y <= 0 && SpikeAhead(1.5f, 3.5f)) Engine.PressKey(KeyCode.W);
        else if (!grounded && motor.moveVector.y < 0 && motor.currentJump < 2 && Spiked(Land(motor.moveVector.y))
            && (!Spiked(Land(motor.jumpForce)) || y < 1.5f)) Engine.PressKey(KeyCode.W);
        var giant = objects.FirstOrDefault(o => o.GetComponent<EnemyGiant>() != null && Ahead(o, 0f, 10f));
        if (giant == null || !giants) return;
        if (grounded && Ahead(giant, 7f, 10f)) Engine.PressKey(KeyCode.W);
        else if (!grounded && motor.currentJump < 2 && motor.moveVector.y < 0 && Ahead(giant, 0f, 8f)) Engine.PressKey(KeyCode.W);
    }

    /// <summary>Runs with the leaderboard server stand-in on a free port of 127.0.0.1; run gets its address.</summary>
    public static void WithServer(Action<string> run)
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        var server = LeaderboardServer.Start(port);
        try { run("http://127.0.0.1:" + port); }
        finally { server.Stop(); }
    }

    public static void NoExceptions() => Assert.Empty(Engine.exceptions);
}
