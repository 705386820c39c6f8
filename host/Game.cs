// The host's game: does Unity's part for the scripts. It applies the settings, starts the rank
// server stand-in, points the outside addresses at this machine, sets up the scene, runs frames
// and carries out the user's commands (click, down/enter/up, key, wait, show, quit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Settings.From reads command-line pairs and environment variables over the defaults, and
/// Game.Start builds a Game from the result. The constructor restores every static field of the
/// game's scripts, resets the engine, points storage and outside addresses at local folders and the
/// rank port, builds the Scene, seeds a new cloud, loads the scene and runs its first second. After
/// that, Execute turns each user line into a command; pointer and click actions are queued with
/// Engine.Frame so they run inside a frame. The pressed field carries the object of a "down" to the
/// next "up". Dispose runs only once, whether it comes from the quit command or from the game
/// asking to quit.
/// </summary>
public sealed class Settings
{
    /// <summary>
    /// Made absolute and used as Application.persistentDataPath; the cloud folder defaults to a
    /// "cloud" folder under it.
    /// </summary>
    public string Data = "data";
    /// <summary>
    /// Null means the cloud lives in Data/cloud; otherwise this folder is used as given, made
    /// absolute.
    /// </summary>
    public string Cloud;
    public RuntimePlatform Platform = RuntimePlatform.Android;
    public SystemLanguage Language = SystemLanguage.English;
    public bool Offline;
    /// <summary>
    /// The port the rank server listens on, and the port the rank address is rewritten to.
    /// </summary>
    public int RankPort = 3000;
    /// <summary>
    /// Format "id:name:locale". A missing name falls back to the id and a missing locale to en_US,
    /// so "42" gives Id 42, Name 42, Locale en_US.
    /// </summary>
    public string FacebookUser = "1000000000000001:Test User:en_US";
    /// <summary>
    /// Comma-separated "id:name" entries; empty entries are skipped and a missing name falls back
    /// to the id.
    /// </summary>
    public string FacebookFriends = "";
    public bool FacebookCancel;
    /// <summary>
    /// A negative value leaves Unity's random state alone; 0 or more seeds it, so runs can repeat.
    /// </summary>
    public int Seed = -1;
    public bool Verbose;
    public bool Dev;

    /// <summary>Reads --name value pairs, then PUZZLE_NAME environment variables, over the defaults.</summary>
    public static Settings From(string[] args, Func<string, string> env)
    {
        var s = new Settings();
        var given = new Dictionary<string, string>();
        for (int i = 0; i < args.Length; i++)
        {
            // Every argument must start with "--". A bare value throws ArgumentException, which
            // Main prints before exiting with code 2.
            if (!args[i].StartsWith("--")) throw new ArgumentException("unknown argument " + args[i]);
            string key = args[i].Substring(2);
            // A key with nothing after it, or followed by another "--" key, is a flag set to
            // "true". So "--offline --seed 5" gives offline=true and seed=5. A repeated key keeps
            // its last value.
            bool flag = i + 1 >= args.Length || args[i + 1].StartsWith("--");
            given[key] = flag ? "true" : args[++i];
        }
        // A value given on the command line wins over the environment, e.g. "rank-port" is looked
        // up as PUZZLE_RANK_PORT. A null from both keeps the default.
        Func<string, string> get = k => given.TryGetValue(k, out var v) ? v : env("PUZZLE_" + k.ToUpperInvariant().Replace('-', '_'));
        s.Data = get("data") ?? s.Data;
        s.Cloud = get("cloud");
        // Enum.Parse is case-sensitive here; an unknown name throws, and Main turns that into exit
        // code 2.
        if (get("platform") != null) s.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), get("platform"));
        if (get("language") != null) s.Language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), get("language"));
        // Boolean settings are on only for the exact text "true", so "1" or "True" from the
        // environment leaves them off.
        s.Offline = get("offline") == "true";
        if (get("rank-port") != null) s.RankPort = int.Parse(get("rank-port"));
        s.FacebookUser = get("fb-user") ?? s.FacebookUser;
        s.FacebookFriends = get("fb-friends") ?? s.FacebookFriends;
        s.FacebookCancel = get("fb-cancel") == "true";
        if (get("seed") != null) s.Seed = int.Parse(get("seed"));
        s.Verbose = get("verbose") == "true";
        s.Dev = get("dev") == "true";
        return s;
    }
}

public sealed class Game : IDisposable
{
    /// <summary>
    /// Static field values recorded on the first construction in this process, before any game code
    /// ran. Each later Game writes them back.
    /// </summary>
    static Dictionary<FieldInfo, object> freshStatics;

    public readonly Scene Scene;
    public readonly TextWriter Output;
    /// <summary>
    /// Stays null when the port is already taken, which is why Dispose uses ?. on it.
    /// </summary>
    readonly RankServer rankServer;
    readonly StreamWriter log;
    /// <summary>
    /// The object of the last "down", used by an "up" that names no path. It is cleared on up.
    /// </summary>
    GameObject pressed;
    /// <summary>
    /// Set by the first Dispose so that later calls return at once.
    /// </summary>
    bool quit;

    Game(Settings settings, TextWriter output)
    {
        Output = output;
        // Statics and the engine are reset before anything else is set, so a second Game in the
        // same process starts like a fresh launch.
        RestoreStatics();
        Engine.Reset();
        Application.persistentDataPath = Path.GetFullPath(settings.Data);
        // The folder is created before the AWS store and the rooms lobby are placed under it.
        string cloud = Path.GetFullPath(settings.Cloud ?? Path.Combine(settings.Data, "cloud"));
        Directory.CreateDirectory(cloud);
        Amazon.AwsStore.Folder = Path.Combine(cloud, "aws");
        GooglePlayGames.BasicApi.Multiplayer.RealTimeRooms.Lobby = Path.Combine(cloud, "rooms");
        Application.platform = settings.Platform;
        Application.systemLanguage = settings.Language;
        // Offline makes the game see no network; otherwise it sees a local network connection.
        Application.internetReachability = settings.Offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        if (settings.Seed >= 0) UnityEngine.Random.InitState(settings.Seed);

        // The user text is split on ':', so "42:A" gives Id 42, Name A and Locale en_US.
        var fb = settings.FacebookUser.Split(':');
        Facebook.Unity.FB.Account = new Facebook.Unity.TestAccount { Id = fb[0], Name = fb.Length > 1 ? fb[1] : fb[0], Locale = fb.Length > 2 ? fb[2] : "en_US" };
        foreach (var f in settings.FacebookFriends.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            var parts = f.Split(':');
            Facebook.Unity.FB.Account.Friends.Add(new KeyValuePair<string, string>(parts[0], parts.Length > 1 ? parts[1] : parts[0]));
        }
        Facebook.Unity.FB.CancelLogin = settings.FacebookCancel;

        // Opened in append mode, so each launch adds to the same log.txt. AutoFlush writes every
        // line as it comes.
        log = new StreamWriter(Path.Combine(Application.persistentDataPath, "log.txt"), true) { AutoFlush = true };
        bool verbose = settings.Verbose;
        // Every line goes to the log file. Errors and exceptions also go to standard error, and
        // other lines do so only when verbose is on.
        Debug.Sink = (type, line) =>
        {
            log.WriteLine(type + ": " + line);
            if (type == LogType.Error || type == LogType.Exception || verbose) Console.Error.WriteLine(type + ": " + line);
        };
        Engine.Report = line => Output.WriteLine(line);

        // If the port is in use, the game keeps going against whatever server already listens
        // there, and rankServer stays null.
        try { rankServer = new RankServer(settings.RankPort, Path.Combine(cloud, "rank-server.json")); }
        catch (System.Net.HttpListenerException) { Output.WriteLine("[rank server] port " + settings.RankPort + " is in use: using the server already there"); }

        Scene = new Scene();
        // Cleared first so that building another Game does not stack the rules twice. The Scene
        // must exist before this point, because two of the rules take bucket names from Scene.Aws.
        WWW.Rewrites.Clear();
        WWW.Rewrites.Add(new KeyValuePair<string, string>("http://203.0.113.1:3000", "http://127.0.0.1:" + settings.RankPort));
        WWW.Rewrites.Add(new KeyValuePair<string, string>("https://maps.cdn.example/", "file://" + Amazon.AwsStore.BucketPath(Scene.Aws.S3BucketName) + "/"));
        WWW.Rewrites.Add(new KeyValuePair<string, string>("https://friends-cdn.example/", "file://" + Amazon.AwsStore.BucketPath(Scene.Aws.S3BucketName_UserID) + "/"));
        WWW.Rewrites.Add(new KeyValuePair<string, string>("https://graph.facebook.com/", "file://" + Path.Combine(Application.persistentDataPath, "graph") + "/"));
        WWW.Rewrites.Add(new KeyValuePair<string, string>("https://cdn.example/", "file://" + Path.Combine(cloud, "cdn") + "/"));
        // Set before Engine.LoadScene, so the flag is already in place when the scene loads.
        Scene.System.GetComponent<SystemInit>().isDev_MapLoad = settings.Dev;
        // The tables are seeded before the scene loads and runs.
        SeedCloud();
        Engine.LoadScene();
        // One second of frames runs before the first command is read.
        Engine.Run(1f);
    }

    /// <summary>
    /// A new cloud gets the rows its tables start with from the game's own AWS_Manager: the stage
    /// rows (play, clear and time counts at 0), as the developer's StageClearDBSetting made them,
    /// and the map counter (MapCountingSave).
    /// </summary>
    void SeedCloud()
    {
        // The cloud is seeded only while its StageClearRate table file is missing, so an existing
        // cloud keeps its rows. Otherwise there is one StageClearRate call for each chapter and
        // each of 24 stages, then one map counter.
        if (File.Exists(Path.Combine(Amazon.AwsStore.Root, "dynamodb", "ColorPop_StageClearRate.json"))) return;
        for (int chapter = 1; chapter <= Scene.ChapterCount; chapter++)
            for (int stage = 1; stage <= 24; stage++)
                Scene.Aws.StageClearRate(chapter, stage);
        Scene.Aws.MapCountingSave();
    }

    /// <summary>Starts the game from its scene, as a launch of the app does.</summary>
    public static Game Start(Settings settings, TextWriter output = null)
    {
        // With no writer given, output goes to the console.
        return new Game(settings, output ?? Console.Out);
    }

    /// <summary>Every static field of the game goes back to its value at the first launch, as a new
    /// process would have it (the stand-ins drop their own state on Engine.Reset).</summary>
    static void RestoreStatics()
    {
        // Only the assembly of the game's scripts is scanned.
        var assemblies = new[] { typeof(SystemManager).Assembly };
        // The values are captured on the first call only; every call then writes them back, which
        // on the first call changes nothing.
        if (freshStatics == null)
        {
            freshStatics = new Dictionary<FieldInfo, object>();
            foreach (var a in assemblies)
                foreach (var t in a.GetTypes())
                {
                    // Open generic types are skipped, because their static fields cannot be read
                    // without type arguments.
                    if (t.IsGenericTypeDefinition) continue;
                    foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && !f.IsLiteral) freshStatics[f] = f.GetValue(null);
                }
        }
        foreach (var pair in freshStatics) pair.Key.SetValue(null, pair.Value);
    }

    /// <summary>
    /// Advances the game by the given number of seconds of frames.
    /// </summary>
    public void Run(float seconds) { Engine.Run(seconds); }

    /// <summary>Carries out one command; false once the user quits.</summary>
    public bool Execute(string line)
    {
        // The line is split into at most three words, so the argument may hold spaces. "click
        // Form/Name my map" gives the command click, the path Form/Name and the argument "my map".
        var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with '#' do nothing and keep the session going.
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        string cmd = words[0];
        string path = words.Length > 1 ? words[1] : null;
        string arg = words.Length > 2 ? words[2] : null;
        switch (cmd)
        {
            // Find runs now and not in the frame, so a bad path throws ArgumentException to Main
            // before any frame is queued.
            case "click": { var go = Find(path); Engine.Frame(() => Click(go, arg)); break; }
            case "down": { var go = Find(path); Engine.Frame(() => Pointer(go, 0)); break; }
            case "enter": { var go = Find(path); Engine.Frame(() => Pointer(go, 1)); break; }
            // With no path, up goes to the object of the last down. That may be null, in which
            // case Pointer does nothing.
            case "up": { var go = path == null ? pressed : Find(path); Engine.Frame(() => Pointer(go, 2)); break; }
            case "key":
                // The key defaults to Escape. An unknown key name throws ArgumentException, which
                // Main prints.
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), path ?? "Escape");
                Engine.Frame(() => Input.PressKey(key));
                break;
            // The time is read in the invariant culture, so "wait 0.5" means half a second
            // everywhere; the default is one second.
            case "wait": Engine.Run(float.Parse(path ?? "1", System.Globalization.CultureInfo.InvariantCulture)); break;
            // Without a path the whole canvas is printed.
            case "show": Show(path == null ? Scene.Canvas : Find(path), 0); break;
            // Returning false makes Main end with exit code 0.
            case "quit": Dispose(); return false;
            default: Output.WriteLine("unknown command: " + cmd + " (click, down, enter, up, key, wait, show, quit)"); break;
        }
        // Checked after every command, since any of them may have made the game ask to quit.
        if (Application.QuitRequested) { Output.WriteLine("[app] the game quit"); Dispose(); return false; }
        return true;
    }

    /// <summary>An object by its path ("MainCanvas/Title/Start"), from a root or from any object named
    /// as its first part, shown ones first. "Row[2]" is the second of the children named Row.</summary>
    public GameObject Find(string path)
    {
        // A command that needs a path, such as "click" alone, ends up here.
        if (path == null) throw new ArgumentException("a path is needed");
        var parts = path.Split('/');
        // The first pass looks only at active objects and the second also at inactive ones. So an
        // object on screen wins over a hidden one with the same name.
        foreach (bool inactive in new[] { false, true })
            foreach (var go in Engine.AllObjects(inactive))
            {
                if (go.name != parts[0]) continue;
                var t = go.transform;
                // Each later part is resolved by Child. A missing part gives null, and the search
                // moves on to the next object with the root name.
                for (int i = 1; i < parts.Length && t != null; i++) t = Child(t, parts[i]);
                if (t != null && (inactive || t.gameObject.activeInHierarchy)) return t.gameObject;
            }
        throw new ArgumentException("no object " + path);
    }

    static Transform Child(Transform t, string part)
    {
        // "Row[2]": open is 3, the digits "2" give n=2 and part becomes "Row". The loop counts
        // down on each child named Row and returns the second one. Without brackets, n stays 1 and
        // the first match is returned.
        int n = 1, open = part.LastIndexOf('[');
        if (open > 0 && part.EndsWith("]") && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out n)) part = part.Substring(0, open);
        foreach (Transform c in t)
            if (c.name == part && --n == 0) return c;
        return null;
    }

    static string PathOf(GameObject go)
    {
        var names = new List<string>();
        // Walks up to the root, inserting each name at the front, so the path reads root first.
        for (var t = go.transform; t != null; t = t.parent) names.Insert(0, t.name);
        return string.Join("/", names);
    }

    /// <summary>Whether a tap reaches the object: it is shown and its graphic takes raycasts.</summary>
    bool Reachable(GameObject go)
    {
        // A failed check prints the reason and returns false; no exception is thrown.
        if (!go.activeInHierarchy) { Output.WriteLine(PathOf(go) + " is not on screen"); return false; }
        var g = go.GetComponent<Graphic>();
        // An object with no Graphic counts as reachable.
        if (g != null && !g.raycastTarget) { Output.WriteLine(PathOf(go) + " takes no touch"); return false; }
        return true;
    }

    /// <summary>A tap: runs the button's onClick (the inspector calls, with ARG as their argument when given),
    /// types ARG into an input field, or flips a toggle.</summary>
    public void Click(GameObject go, string arg = null)
    {
        if (!Reachable(go)) return;
        var input = go.GetComponent<InputField>();
        // The field's text is replaced by ARG (or emptied), then onEndEdit is raised with it.
        if (input != null) { input.text = arg ?? ""; input.onEndEdit.Invoke(input.text); return; }
        var toggle = go.GetComponent<Toggle>();
        // A toggle that is not interactable is left as it is, with no message.
        if (toggle != null) { if (toggle.interactable) toggle.isOn = !toggle.isOn; return; }
        var button = go.GetComponent<Button>();
        if (button == null) { Output.WriteLine(PathOf(go) + " is not a button"); return; }
        if (!button.interactable) { Output.WriteLine(PathOf(go) + " is not interactable"); return; }
        object value = arg;
        // A numeric ARG is passed as an int, so "3" arrives as 3 while "abc" stays a string.
        if (arg != null && int.TryParse(arg, out var n)) value = n;
        button.onClick.InvokeWith(arg != null, value);
    }

    /// <summary>Pointer down (0), enter (1) or up (2). Up goes to the object that was pressed, as in Unity.</summary>
    public void Pointer(GameObject go, int kind)
    {
        if (go == null) return;
        // Up skips the reachability check, since it goes to the pressed object even when the
        // release point is hidden.
        if (kind != 2 && !Reachable(go)) return;
        // Every event uses the object's transform position as the pointer position.
        var data = new PointerEventData(EventSystem.current) { position = go.transform.position };
        if (kind == 0) { pressed = go; Input.PointerDown(data.position); }
        if (kind == 2)
        {
            Input.PointerUp(data.position);
            // The distance dragged is the release position minus the pressed object's position.
            // Pressing at (-300,0) and releasing at (300,0) gives (600,0).
            if (pressed != null) Drag(pressed, data.position - (Vector2)pressed.transform.position);
            // The up handlers run on the pressed object when there is one, and on the named object
            // otherwise.
            go = pressed ?? go;
            pressed = null;
        }
        // Only active, enabled behaviours get the event. An exception is logged, so the remaining
        // handlers still run.
        foreach (var c in go.GetComponents<MonoBehaviour>())
        {
            if (!c.isActiveAndEnabled) continue;
            try
            {
                if (kind == 0 && c is IPointerDownHandler d) d.OnPointerDown(data);
                if (kind == 1 && c is IPointerEnterHandler e) e.OnPointerEnter(data);
                if (kind == 2 && c is IPointerUpHandler u) u.OnPointerUp(data);
            }
            catch (Exception ex) { Debug.LogException(ex); }
        }
    }

    /// <summary>A press released elsewhere drags the scroll view it was in by the distance moved.</summary>
    static void Drag(GameObject from, Vector2 delta)
    {
        // A release on the pressed object itself moves nothing.
        if (delta == Vector2.zero) return;
        // Walks up to the nearest ScrollRect whose content holds the object. Only its enabled axes
        // move, and the walk stops after the first match.
        for (var t = from.transform; t != null; t = t.parent)
        {
            var scroll = t.GetComponent<ScrollRect>();
            if (scroll == null || scroll.content == null || !from.transform.IsChildOf(scroll.content)) continue;
            var p = scroll.content.localPosition;
            scroll.content.localPosition = new Vector3(scroll.horizontal ? p.x + delta.x : p.x, scroll.vertical ? p.y + delta.y : p.y, p.z);
            return;
        }
    }

    /// <summary>Prints the active objects under go with their texts: the screen.</summary>
    public void Show(GameObject go, int depth)
    {
        // An inactive starting object is reported. Inactive children are skipped silently by the
        // activeSelf check below.
        if (!go.activeInHierarchy) { Output.WriteLine(PathOf(go) + " is not on screen"); return; }
        // Each level of depth indents by two spaces.
        var sb = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
        var text = go.GetComponent<Text>();
        // Line breaks are escaped so that each object stays on one line.
        if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
        var input = go.GetComponent<InputField>();
        if (input != null) sb.Append(" [").Append(input.text).Append(']');
        var image = go.GetComponent<Image>();
        // The colour is printed only when it is not plain white.
        if (image != null && image.color != Color.white) sb.Append(' ').Append(image.color);
        var slider = go.GetComponent<Slider>();
        if (slider != null) sb.Append(" ").Append(slider.value).Append('/').Append(slider.maxValue);
        var button = go.GetComponent<Button>();
        // The sprite name is shown only for buttons.
        if (button != null && image != null && image.sprite != null) sb.Append(" <").Append(image.sprite.name).Append('>');
        if (button != null && !button.interactable) sb.Append(" (off)");
        Output.WriteLine(sb.ToString());
        foreach (Transform child in go.transform)
            if (child.gameObject.activeSelf) Show(child.gameObject, depth + 1);
    }

    public void Dispose()
    {
        if (quit) return;
        quit = true;
        // OnApplicationQuit is sent before the engine reset, while the scene's objects still
        // exist.
        Engine.Broadcast("OnApplicationQuit");
        Engine.Reset();
        rankServer?.Dispose();
        // Debug lines are sent to a no-op sink before the log is closed, so later lines do not
        // reach a closed writer.
        Debug.Sink = (t, s) => { };
        log.Dispose();
    }
}
