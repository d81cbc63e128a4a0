using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs the app as the player does, against the stand-in backend started in this process on a
/// free port: a scene is loaded through the player's table, a tap is a call of the handler, and
/// frames run until the reply has been handled.
/// </summary>
public static class AppRun
{
    public static readonly string Backend;
    static readonly StringBuilder log = new StringBuilder();

    static AppRun()
    {
        MethodInfo main = Assembly.Load("Server").EntryPoint;
        int port = 0;
        // A port found free may be taken again before the backend listens on it: then another is tried.
        for (int attempt = 0; attempt < 5 && (port == 0 || !Answers(port)); attempt++)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            int tried = port;
            new Thread(() => { try { main.Invoke(null, new object[] { new[] { tried.ToString() } }); } catch (TargetInvocationException) { } }) { IsBackground = true }.Start();
            for (int i = 0; i < 50 && !Answers(port); i++) Thread.Sleep(100);
        }
        Backend = "http://127.0.0.1:" + port + "/SDKService/service/";
        Console.SetOut(new LogWriter());
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "parentapp-tests-" + port);
        ParentPlayer.Register(Backend);
    }

    static bool Answers(int port)
    {
        try { using (TcpClient c = new TcpClient("127.0.0.1", port)) return true; }
        catch (SocketException) { return false; }
    }

    /// <summary>Keeps what the app and the backend print, for the tests to read, instead of the console.</summary>
    class LogWriter : TextWriter
    {
        public override Encoding Encoding { get { return Encoding.UTF8; } }
        public override void Write(char value) { lock (log) log.Append(value); }
        public override void Write(string value) { lock (log) log.Append(value); }
        public override void WriteLine(string value) { lock (log) log.Append(value).Append('\n'); }
    }

    /// <summary>Everything the app and the backend logged since the last ClearLog.</summary>
    public static string Log { get { lock (log) return log.ToString(); } }
    public static void ClearLog() { lock (log) log.Clear(); }

    /// <summary>The SMS code that the backend printed for this phone.</summary>
    public static string SmsCode(string tel)
    {
        MatchCollection m = Regex.Matches(Log, "SMS to " + tel + ": code (\\w+)");
        return m.Count == 0 ? null : m[m.Count - 1].Groups[1].Value;
    }

    static int phones = (int)(DateTime.Now.Ticks % 90000000);
    /// <summary>A phone number no test has used in this run.</summary>
    public static string NewPhone() { return "139" + (++phones).ToString("D8"); }

    /// <summary>A fresh phone registered through the app's own requests; the app is then logged in as that user.</summary>
    public static string NewUser()
    {
        string tel = NewPhone();
        NetTest.userSmsSend(tel);
        Settle();
        string guest = ParentUser.getInstance().userID;
        NetTest.userRegist(tel, "abc123", SmsCode(tel));
        Until(() => ParentUser.getInstance().userID != guest && ParentUser.getInstance().loginStatus == ParentUser.LoginType.Login);
        Settle();
        return tel;
    }

    /// <summary>Starts the app from its first scene, as the player does, and waits for the home page; a fresh install has no stored login.</summary>
    public static void StartApp(bool freshInstall = false)
    {
        Engine.Reset();
        if (freshInstall)
        {
            // A new install in a new process: no stored login, and the app's singletons made anew.
            PlayerPrefs.DeleteAll();
            foreach (Type t in typeof(ParentUser).Assembly.GetTypes())
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.FieldType == t && !f.IsInitOnly && !f.IsLiteral) f.SetValue(null, null);
        }
        Engine.LoadScene(ParentPlayer.FirstScene);
        Until(() => Application.loadedLevelName == ParentScenesManager.Scene_FirstPage);
        Settle();
    }

    /// <summary>Loads a scene through the player's table and runs its first frames.</summary>
    public static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Settle();
    }

    /// <summary>The screen component of that type in the loaded scene.</summary>
    public static T Screen<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    /// <summary>Runs frames until the condition holds; fails when it never does.</summary>
    public static void Until(Func<bool> condition, int maxFrames = 3000)
    {
        if (!Engine.RunUntil(condition, maxFrames)) throw new TimeoutException("condition not reached; log:\n" + Tail());
    }

    /// <summary>Runs frames until no reply is awaited and a scene load has come through.</summary>
    public static void Settle(int frames = 10)
    {
        Engine.RunFrames(frames);
        Engine.RunUntil(() => !Engine.Busy, 3000);
        Engine.RunFrames(2);
    }

    /// <summary>The text of a UIParentComfirm popup (tips, tips with a button, confirm), or null while it isn't shown.</summary>
    public static string Popup(GameObject popup) { return popup.activeSelf ? popup.transform.Find("lblContent").GetComponent<UILabel>().text : null; }

    public static string Tail() { string l = Log; return l.Length > 4000 ? l.Substring(l.Length - 4000) : l; }
}
