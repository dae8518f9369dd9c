using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// A test through the loaded game fails too when a script threw (the engine logs it and goes on)
public abstract class GameTest : IDisposable
{
    public void Dispose()
    {
        // Runs after every test in the shared game. An error logged since NewSave last cleared the
        // list fails the test, even when its asserts passed.
        Assert.Empty(Host.Errors);
    }
}

// One loaded game for the tests that share it (the game keeps state in statics, so it loads once a process),
// the ranking stand-in on a loopback port, and the example player run in a process of its own.
public static class G
{
    static bool launched;
    public static RankingServer Server;
    public static string ServerUrl;

    public static string TempFile()
    {
        // A fresh name on each call, so a save never carries over from another test or another
        // run.
        return Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid().ToString("N") + ".prefs");
    }

    public static int FreePort()
    {
        // Port 0 lets the system choose a free port. The probe is stopped at once, so the port is
        // only free as of this moment.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public static void Launch()
    {
        // Once per process: later calls reuse the same game, ranking server and player.
        if (launched) return;
        launched = true;
        int port = FreePort();
        Server = new RankingServer();
        Server.Start(port);
        ServerUrl = "http://127.0.0.1:" + port + "/";
        Player.Start(new[] { "--prefs", TempFile(), "--ranking", ServerUrl });
        Player.Run("wait 5");
    }

    public static string Run(params string[] commands)
    {
        foreach (string command in commands) Player.Run(command);
        return Player.Screen();
    }

    public static LayoutScreen Layout { get { return Singleton<InterfaceController>.Instance.GetCurrentLayout(); } }
    public static CharController Char { get { return Singleton<CharController>.Instance; } }

    /// <summary>A set-up step that calls the game directly, not through a button that shows.</summary>
    public static void Call(string objectName, string method)
    {
        // One frame after the message, so what the call changes is in place before the next step.
        Player.Find(objectName).SendMessage(method);
        Player.Frames(1);
    }

    /// <summary>Back to the home screen, then a new save of its own with a team picked and Barrico chosen.</summary>
    public static void NewSave(string team, params string[] prefs)
    {
        Launch();
        // Backs out one screen per step, at most six. A dead runner is left to reach the end
        // screen rather than exited.
        for (int i = 0; i < 6 && Layout != LayoutScreen.Home; i++)
        {
            switch (Layout)
            {
                case LayoutScreen.Game:
                    if (Char.IsDead()) Run("wait 5"); else Call("Game", "ExitGame_Callback");
                    break;
                case LayoutScreen.End: Call("End", "ExitGame_Callback"); break;
                case LayoutScreen.Unlock: Call("Unlock", "Exit_Callback"); break;
                case LayoutScreen.Ranking: Call("Ranking", "Exit_Callback"); break;
                case LayoutScreen.Settings: Call("Settings", "ExitScreen_Callback"); break;
                default: Call("PickTeam", "Return_Callback"); break;
            }
        }
        // An empty prefs file, so the test starts from no saved team, score or unlock.
        PlayerPrefs.Open(TempFile());
        // Marks the team-change question as already answered, so picking the team below does not
        // stop on it.
        PlayerPrefs.SetString("TEAMCHANGE_WARNING", "NOTIFIED");
        // Key/value pairs; a last key without a value is ignored.
        for (int i = 0; i + 1 < prefs.Length; i += 2) PlayerPrefs.SetInt(prefs[i], int.Parse(prefs[i + 1]));
        Call("CharacterTeamController", "ChangeTeam_" + team);
        Call("CharacterTeamController", "ChangeCharacter_Barrico");
        Run("wait 1.5");
        // Seeded after the set-up, so the random choices the test meets repeat from one run to the
        // next.
        Host.SeedRandom(7);
        // Only what the test itself logs is checked in Dispose.
        Host.Errors.Clear();
    }

    /// <summary>Puts a pickup in the player's lane, some metres ahead, as the level lays them.</summary>
    public static void Ahead(GameObject go, float metres)
    {
        go.SetActive(true);
        // Moves the object straight ahead of the runner along the level's direction, keeping the
        // runner's lane.
        go.transform.position = Char.transform.position + Forward() * metres;
    }

    public static Vector3 Forward()
    {
        switch (Char.GetCurrentLevelDirection())
        {
            case LevelDirection.ForwardX: return Vector3.right;
            case LevelDirection.NegativeZ: return Vector3.back;
            case LevelDirection.NegativeX: return Vector3.left;
            default: return Vector3.forward;
        }
    }

    /// <summary>Runs the example player in a process of its own, fed typed commands; returns what it printed.</summary>
    public static string PlayProcess(string prefs, params string[] commands)
    {
        string dll = Path.Combine(AppContext.BaseDirectory, "Player.dll");
        // The ranking URL points at a port where nothing listens, so this process never reaches
        // the shared ranking server.
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" --prefs \"" + prefs + "\" --ranking http://127.0.0.1:" + FreePort() + "/")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false
        };
        using (Process process = Process.Start(info))
        {
            string errors = string.Empty;
            // Only stderr lines starting with "Error" count. Null marks the end of the stream.
            process.ErrorDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("Error")) errors += e.Data + "\n"; };
            process.BeginErrorReadLine();
            foreach (string command in commands) process.StandardInput.WriteLine(command);
            // Closing stdin ends the command list. ReadToEnd then returns once the process closes
            // its output.
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000));
            // Without a timeout, WaitForExit also waits for the asynchronous stderr reads to
            // drain. This makes errors complete before it is checked.
            process.WaitForExit();
            Assert.Equal(string.Empty, errors);
            return output;
        }
    }
}
