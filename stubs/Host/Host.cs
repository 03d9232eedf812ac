// Stand-in for the Unity player and the game's first scene (the engine is not rebuilt): it builds the root
// object that scene holds (AudioSource, UIMgr, SdkTool), runs frames, and takes typed commands from a person; on
// each scene load it builds what a battle scene holds (BattleScene).
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
    public const string RootName = "GameRoot";
    public static GameObject Root;

    // What Unity does on start with the first scene: the scene's objects, then frames.
    // The game's own addresses are never called: the connection always goes to the server stand-in.
    public static void Boot(string server, bool android = false) {
        StandIn.Platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        PlayerPrefs.SetString(loginView.ServerSetting, server);
        StandIn.SceneLoaded = BattleScene.Build;
        new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        Root = new GameObject(RootName);
        Root.AddComponent<AudioSource>();
        Root.AddComponent<UIMgr>();
        Root.AddComponent<SdkTool>();
    }

    // One typed line; returns false on "quit".
    public static bool Run(string line) {
        string[] a = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) { StandIn.Step(); return true; }
        string arg = string.Join(" ", a, 1, a.Length - 1), last = a.Length > 2 ? a[2] : "";
        switch (a[0]) {
            case "quit": return false;
            case "wait": Frames(a.Length > 1 ? int.Parse(a[1]) : 1); return true;
            case "click": StandIn.Click(Need(arg)); break;
            case "down": StandIn.PointerDown(Need(arg)); break;
            case "up": StandIn.PointerUp(Need(arg)); break;
            case "press": case "hold": StandIn.KeyDown(Key(a[1])); Frames(a.Length > 2 ? int.Parse(a[2]) : 1); StandIn.KeyUp(Key(a[1])); break;
            case "keydown": StandIn.KeyDown(Key(a[1])); break;
            case "keyup": StandIn.KeyUp(Key(a[1])); break;
            case "mouse": StandIn.SetMouse(Input.mousePosition, a[1] == "down"); break;
            case "type": StandIn.TypeText(Need(a[1]), last); break;
            case "choose": StandIn.Choose(Need(a[1]), int.Parse(a[2])); break;
            case "slide": Need(a[1]).GetComponent<Slider>().value = float.Parse(a[2]); break;
            case "gui": StandIn.PressGUIButton(arg.Replace("\\n", "\n")); break;
            case "sdk": StandIn.SendMessage(RootName, a[1], last); break;
            case "answer": StandIn.AndroidAnswers[a[1]] = last; return true;
            default: Console.WriteLine("commands: wait N | click|down|up PATH | press|keydown|keyup KEY | hold KEY N | mouse down|up | type PATH TEXT | choose PATH N | slide PATH VALUE | gui LABEL | sdk METHOD ARG | answer NAME VALUE | quit"); return true;
        }
        StandIn.Step();
        return true;
    }

    // Frames with a little real time each, so that the server's replies come between them as in a running player.
    public static void Frames(int n) {
        for (int i = 0; i < n; i++) { StandIn.Step(); System.Threading.Thread.Sleep(1); }
    }

    static GameObject Need(string path) {
        return StandIn.Find(path) ?? throw new ArgumentException("no active object " + path);
    }

    static KeyCode Key(string name) {
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    // The texts of the active panels, one "name: text" a line.
    static string Screen() {
        StringBuilder sb = new StringBuilder();
        foreach (Text t in Root.GetComponentsInChildren<Text>()) {
            if (t.text.Length > 0) { sb.Append(t.name).Append(": ").Append(t.text.Replace("\n", " / ")).Append('\n'); }
        }
        foreach (InputField f in Root.GetComponentsInChildren<InputField>()) {
            sb.Append(f.name).Append(" [").Append(f.text).Append("]\n");
        }
        return sb.ToString();
    }

    public static void Main(string[] args) {
        string server = "127.0.0.1:10001";
        bool android = false;
        for (int i = 0; i < args.Length; i++) {
            if (args[i] == "--server") { server = args[++i]; }
            if (args[i] == "--android") { android = true; }
            if (args[i] == "--prefs") { StandIn.PrefsFile = args[++i]; }
            // An inner players' (testers') build: Test.OnGUI draws its menu.
            if (args[i] == "--inner") { Drive.isInnerPlayer = true; }
        }
        Boot(server, android);
        StandIn.Step(30);
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null) {
            try {
                if (!Run(line)) { break; }
            } catch (Exception e) {
                Console.WriteLine(e.Message);
            }
            Console.WriteLine("--- screen ---");
            Console.Write(Screen());
        }
    }
}
