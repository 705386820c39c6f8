// The game's one scene, set up as Unity would load it: the root objects with the managers, the
// canvas with its panels, and the inspector references that the scripts reach, named as the code
// finds them by name or index. What the code reaches only through an inspector reference and
// never by name is filled by FillUnset with a blank stand-in (art and sound are blank placeholders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public sealed partial class Scene
{
    public static readonly string Maps = Path.Combine(Resources.Root, "Maps");

    public readonly GameObject Canvas, Prefabs;
    public readonly SystemManager System;
    public readonly AWS_Manager Aws;
    public readonly MapInfoManager MapInfo;
    public readonly GameObject Time, Shop;

    public Scene()
    {
        Engine.Loading = true;
        Canvas = Root("MainCanvas");
        Add<Canvas>(Canvas);
        Prefabs = Root("Prefabs");
        Prefabs.SetActive(false);
        Add<EventSystem>(Root("EventSystem"));

        var sys = Root("SystemManager");
        System = Add<SystemManager>(sys);
        foreach (var t in new[] { typeof(UserData), typeof(SystemInit), typeof(MainState), typeof(RewardStarManager), typeof(MapDataManager),
                     typeof(SoundManager), typeof(ExceptionHandlingManager), typeof(AnalyticsManager), typeof(FireBaseManager),
                     typeof(UltimateMobileManager), typeof(GooglePlayManager), typeof(AdsManager), typeof(AWS_Manager), typeof(Purchaser),
                     typeof(LanguageManager), typeof(FaceBookManager), typeof(UI_DataManager), typeof(BrainPointRankManager),
                     typeof(NationManager), typeof(OptionManager), typeof(SocialManager) })
            sys.AddComponent(t);
        Aws = sys.GetComponent<AWS_Manager>();
        Time = Root("TimeManager");
        System.timeMgr = Add<TimeManager>(Time); Add<FreeStarADS_TimeManager>(Time); Add<Timer>(Time);
        MapInfo = Add<MapInfoManager>(Root("MapInfoManager"));
        Add<EditorMapManager>(Root("EditorMapManager"));
        Add<RandomMapInfo>(Root("RandomMapInfo"));
        Shop = Root("ColorShopManager");
        Add<ColorPackageManager>(Shop); Add<SpecialPackageManager>(Shop); Add<ColorShopController>(Shop); Add<CollectionManager>(Shop); Add<ShapeManager>(Shop);
        Add<ColorShopManager>(Root("ColorShopMgr"));
        Add<ZplayPromoSdkPlugin>(Root("ZplayPromoInit"));

        Managers();
        Title();
        Chapters();
        Popups();
        GamePlay();
        Tutorial();
        ColorShop();
        InAppStore();
        Rewards();
        Options();
        Ranking();
        PvP();
        UserMaps();
        FillUnset();
    }

    // ---- helpers ----

    static GameObject Root(string name) { return new GameObject(name); }

    /// <summary>The object at path under the canvas (or under parent), made with its missing parents.</summary>
    public GameObject Obj(string path, GameObject parent = null)
    {
        var at = parent ?? Canvas;
        foreach (var part in path.Split('/'))
        {
            var found = at.transform.Find(part);
            if (found == null)
            {
                var go = new GameObject(part);
                go.transform.SetParent(at.transform, false);
                found = go.transform;
            }
            at = found.gameObject;
        }
        return at;
    }

    static T Add<T>(GameObject go) where T : Component { return go.GetComponent<T>() ?? go.AddComponent<T>(); }

    T Add<T>(string path, GameObject parent = null) where T : Component { return Add<T>(Obj(path, parent)); }

    static GameObject Off(GameObject go) { go.SetActive(false); return go; }

    Text Label(string path, GameObject parent = null, string text = "") { var t = Add<Text>(path, parent); t.text = text; return t; }

    /// <summary>A button whose onClick runs target.method(arg), as the inspector wires it.</summary>
    Button Wire(string path, Object target, string method, object arg = null, GameObject parent = null)
    {
        return Wire(Obj(path, parent), target, method, arg);
    }

    static Button Wire(GameObject go, Object target, string method, object arg = null)
    {
        Add<Image>(go);
        var b = Add<Button>(go);
        if (target != null) b.onClick.AddPersistentListener(target, method, arg);
        return b;
    }

    static Sprite[] Sprites(string name, int count)
    {
        var s = new Sprite[count];
        for (int i = 0; i < count; i++) s[i] = new Sprite(name + i);
        return s;
    }

    static TextAsset Map(string name)
    {
        return new TextAsset(File.ReadAllText(Path.Combine(Maps, name + ".txt"))) { name = name };
    }

    /// <summary>The children of parent named in order, made if missing.</summary>
    GameObject[] Children(GameObject parent, params string[] names)
    {
        var list = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++) list[i] = Obj(names[i], parent);
        return list;
    }

    static readonly int[] BoardWidth = { 0, 6, 7, 8, 10, 12 }, BoardHeight = { 0, 8, 9, 10, 12, 14 };

    /// <summary>
    /// A board of one size (1 to 5, or w x h): tiles named 1..n in rows, each with its Image and the tile
    /// script, and the side it has no neighbour on as its colour-change type, as the inspector sets
    /// it (0 all, 1 top edge, 2 bottom, 3 left, 4 right, 5 top-left, 6 top-right, 7 bottom-left,
    /// 8 bottom-right).
    /// </summary>
    GameObject Board(GameObject parent, string name, int size, Action<GameObject, int, int> tile)
    {
        return Board(parent, name, BoardWidth[size], BoardHeight[size], tile);
    }

    GameObject Board(GameObject parent, string name, int w, int h, Action<GameObject, int, int> tile)
    {
        var board = Obj(name, parent);
        for (int i = 0; i < w * h; i++)
        {
            var go = Obj((i + 1).ToString(), board);
            Add<Image>(go);
            int r = i / w, c = i % w;
            bool top = r == 0, bottom = r == h - 1, left = c == 0, right = c == w - 1;
            int type = top && left ? 5 : top && right ? 6 : bottom && left ? 7 : bottom && right ? 8 : top ? 1 : bottom ? 2 : left ? 3 : right ? 4 : 0;
            go.transform.localPosition = new Vector3(c * 60, -r * 60, 0);
            tile?.Invoke(go, i, type);
        }
        return board;
    }

    GameObject[] Boards(GameObject parent, string prefix, Action<GameObject, int, int> tile)
    {
        var boards = new GameObject[5];
        for (int s = 1; s <= 5; s++) boards[s - 1] = Board(parent, prefix + s, s, tile);
        return boards;
    }

    /// <summary>
    /// The five boards of a play area, with the TileEffect on it that animates and shakes them; the
    /// boards start hidden.
    /// </summary>
    GameObject[] PlayBoards(GameObject board, Action<GameObject, int, int> tile)
    {
        var effect = Add<TileEffect>(board);
        var boards = Boards(board, "Size", tile);
        effect.SixToEight = boards[0]; effect.SevenToNine = boards[1]; effect.EightToTen = boards[2]; effect.TenToTwelve = boards[3]; effect.TwelveToForteen = boards[4];
        effect.camTransform = new Transform[5];
        for (int i = 0; i < 5; i++) { effect.camTransform[i] = boards[i].transform; boards[i].SetActive(false); }
        return boards;
    }

    /// <summary>The boards by size type, and the object a size outside 1 to 5 shows.</summary>
    GameObject[] WithNone(GameObject[] boards, GameObject board)
    {
        return new[] { boards[0], boards[1], boards[2], boards[3], boards[4], Off(Obj("SizeNone", board)) };
    }

    static void MainTile(GameObject go, int index, int type)
    {
        Add<Main_TileType>(go)._ColorChageType = (Main_TileType.colorChangeType)type;
        Add<TileAnimation>(go).soundSource = Add<AudioSource>(go);
    }

    // ---- the blank stand-ins ----

    /// <summary>
    /// Fills every inspector reference still unset: a scene script of the field's type when there
    /// is one, a blank asset for art and sound, and otherwise an inactive child object holding the
    /// component (for a GameObject, one that stands for a panel or an effect).
    /// </summary>
    void FillUnset()
    {
        var scripts = new Dictionary<Type, MonoBehaviour>();
        foreach (var go in Engine.AllObjects(true))
            foreach (var m in go.GetComponents<MonoBehaviour>())
                if (m.GetType().Assembly == typeof(SystemManager).Assembly && !scripts.ContainsKey(m.GetType())) scripts[m.GetType()] = m;
        foreach (var go in new List<GameObject>(Engine.AllObjects(true)))
            foreach (var m in go.GetComponents<MonoBehaviour>())
            {
                if (m.GetType().Assembly != typeof(SystemManager).Assembly) continue;
                foreach (var f in m.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    var t = f.FieldType;
                    if (t.IsArray && Fillable(t.GetElementType()))
                    {
                        var arr = (Array)f.GetValue(m);
                        if (arr == null || arr.Length == 0) { arr = Array.CreateInstance(t.GetElementType(), 16); f.SetValue(m, arr); }
                        for (int i = 0; i < arr.Length; i++)
                            if (arr.GetValue(i) == null) arr.SetValue(Blank(t.GetElementType(), f.Name + i, go, scripts), i);
                    }
                    else if (Fillable(t) && (Object)f.GetValue(m) == null)
                        f.SetValue(m, Blank(t, f.Name, go, scripts));
                }
            }
    }

    static bool Fillable(Type t) { return typeof(Object).IsAssignableFrom(t) && t != typeof(TextAsset) && t != typeof(Object); }

    static Object Blank(Type t, string name, GameObject owner, Dictionary<Type, MonoBehaviour> scripts)
    {
        if (scripts.TryGetValue(t, out var script)) return script;
        if (t.Assembly == typeof(SystemManager).Assembly) return null;
        if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
        {
            var asset = (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }
        var go = new GameObject(name);
        go.transform.SetParent(owner.transform, false);
        go.SetActive(false);
        if (t == typeof(GameObject))
        {
            Add<Image>(go); Add<Text>(go); Add<Button>(go); Add<Animator>(go);
            return go;
        }
        if (typeof(Selectable).IsAssignableFrom(t)) Add<Image>(go);
        return typeof(Transform).IsAssignableFrom(t) ? go.transform : go.AddComponent(t);
    }
}
