// Plays Unity's part for the game: builds the scene that the game's scripts are set in, runs its
// frames, turns typed commands into the phone's tilt and touch and the buttons on screen, and prints
// the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Object = UnityEngine.Object;

/// <summary>
/// Every public method advances the game in whole frames through Host, so Time.time grows by
/// FrameTime a frame. The constructor has to run first, because it resets Host and builds every
/// object that the game's scripts look up.
/// </summary>
public class GameScene {
    /// <summary>
    /// Thirty frames a second. Wait turns seconds into a whole number of these frames, so 1 second
    /// is 30 frames and 0.1 seconds is 3.
    /// </summary>
    public const float FrameTime = 1 / 30f;

    public GameMgr game;
    public GameObject player, tab;
    public PlayerBackCam backCam;

    public GameScene() {
        // Clears the objects, coroutines, clock and input left by an earlier scene, so a new scene
        // starts at time zero with no tilt or touch.
        Host.Reset();
        GameObject canvas = Make("Canvas", null, typeof(RectTransform));
        GameObject mapWindow = Make("MapWindow", canvas, typeof(RectTransform));
        // While the map window is hidden, FindObjectsOfType skips it and its children, the map and
        // the slider, because it searches only active hierarchies.
        mapWindow.SetActive(false);
        tab = Make("MenuTab", canvas, typeof(RectTransform));
        GameObject cover = Make("Cover", canvas, typeof(RectTransform), typeof(Image), typeof(Fade));
        // The cover starts fully transparent until Fade.FadeOut makes it opaque.
        cover.GetComponent<Image>().color = new Color(0, 0, 0, 0);

        player = Make("Player", null, typeof(unityPlayerMove), typeof(Collider), typeof(Animator));
        GameObject terrain = Make("Terrain", null, typeof(Terrain), typeof(TerrainCollider));
        backCam = Make("Main Camera", null, typeof(Camera), typeof(PlayerBackCam)).GetComponent<PlayerBackCam>();
        backCam.player = player;
        backCam.TargetCam = backCam.GetComponent<Camera>();
        backCam.cameraSpeed = 3;

        // GameMgr's fields are filled before any frame runs, because Host calls Start only inside
        // RunFrame, so Start already sees every reference.
        game = Make("GameMgr", null, typeof(GameMgr)).GetComponent<GameMgr>();
        game.BaseCanvas = canvas;
        game.MapWindow = mapWindow;
        game.Tab = tab;
        game.Target = terrain.GetComponent<Terrain>();
        game.Player = player;
        game.maptex = Make("Map", mapWindow, typeof(RectTransform), typeof(RawImage)).GetComponent<RawImage>();
        game.tx_timer = Make("Timer", canvas, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        game.Fade = cover.GetComponent<Fade>();
        game.distanceSlider = Make("Slider", mapWindow, typeof(RectTransform), typeof(Slider)).GetComponent<Slider>();
        game.distanceSlider.gameObject.SetActive(false);
        // This first frame calls Start on each script made above, so the scene is ready before the
        // first command.
        Host.RunFrame(FrameTime);
    }

    /// <summary>
    /// A null parent leaves the object at the root of the scene.
    /// </summary>
    static GameObject Make(string name, GameObject parent, params Type[] components) {
        GameObject obj = new GameObject(name, components);
        obj.transform.parent = parent?.transform;
        return obj;
    }

    /// <summary>Carries out one typed command; any but wait then runs one frame. Returns what to print.</summary>
    public string Do(string command) {
        // Runs of spaces count as one, so "tilt  0.5 1" gives three words.
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Reads word i with a dot for decimals, whatever the machine's culture. A missing word or
        // text that is not a number throws.
        float A(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        // An empty command gives null here and falls to the default, which lists the commands.
        switch (w.FirstOrDefault()) {
            // The casts to int drop fractions, so "race 1.9 2" gives course 1 on terrain 2. Hiding
            // the tab marks the menu as left.
            case "race" when w.Length == 3 && tab.activeSelf:
                tab.SetActive(false);
                game.StartGame((int)A(1), (int)A(2));
                break;
            case "free" when w.Length == 2 && tab.activeSelf:
                tab.SetActive(false);
                game.startFreeRun((int)A(1));
                break;
            // Reached by race or free with the wrong word count, or with the tab hidden. It
            // returns before any frame runs.
            case "race" or "free":
                return "the menu is not on screen\n";
            case "pause": game.StopGame(); break;
            case "camera": backCam.onclick(); break;
            case "tilt": Input.acceleration = new Vector3(A(1), A(2), 0); break;
            case "touch":
                Input.mousePosition = new Vector3(A(1), A(2), 0);
                Input.mouseHeld = true;
                break;
            case "release": Input.mouseHeld = false; break;
            case "press":
                // With no label, the first button found in scene order is pressed. With a label,
                // the first button whose first child's text matches it exactly is pressed.
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => w.Length == 1 || Label(b) == w[1]);
                if (button == null) return "no such button on screen\n";
                button.onClick.Invoke();
                break;
            // wait runs its own frames, so the single frame below is skipped. Its event lines come
            // before the screen.
            case "wait": return Wait(A(1)) + Screen();
            default:
                return "commands: race T C, free T, pause, camera, tilt X Y, touch X Y, release, press [LABEL], wait SECONDS\n";
        }
        // One frame lets the scripts act on the new input or state in their Update before the
        // screen is printed.
        Host.RunFrame(FrameTime);
        return Screen();
    }

    /// <summary>Runs frames for the given seconds, with a line each time the texts on screen change.</summary>
    public string Wait(float seconds) {
        StringBuilder events = new StringBuilder();
        // The timer is left out so that the ticking clock does not count as a change.
        string shown = string.Join(" | ", Texts(false));
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) {
            Host.RunFrame(FrameTime);
            string now = string.Join(" | ", Texts(false));
            // A change to no text at all is not printed, but it still updates shown, so the next
            // text that appears is printed.
            if (now != shown && now.Length > 0) events.AppendLine($"  {Time.time,6:0.00}s  {now}");
            shown = now;
        }
        return events.ToString();
    }

    public string Screen() {
        StringBuilder s = new StringBuilder($"-- screen at {Time.time:0.00}s --\n");
        foreach (string text in Texts(true)) s.AppendLine("  " + text);
        // The slider line needs the slider and all its parents active, the map window included.
        if (game.distanceSlider.gameObject.activeInHierarchy) s.AppendLine($"  slider {game.distanceSlider.value:0.00}");
        // The icon's anchored position is in map pixels, two to a cell, so it is halved. For
        // example, (40, 60) prints cell (20,30).
        RectTransform icon = game.playericon;
        // The game parks the icon at (-300, -300), off the map, while the place is hidden.
        s.AppendLine("  map: " + (!game.MapWindow.activeSelf ? "hidden" : icon.anchoredPosition.x <= -300 ? "shown, place hidden"
            : $"shown, you at cell ({icon.anchoredPosition.x / 2},{icon.anchoredPosition.y / 2}), turned {game.maptex.GetComponent<RectTransform>().rotation.eulerAngles.z:0}"));
        s.AppendLine("  menu tab: " + (tab.activeSelf ? "shown" : "hidden"));
        Vector3 p = player.transform.position;
        // The cell is the world position over GameMgr.tzoom, floored, with height ignored. The
        // heading is the turn about the vertical axis in degrees.
        s.AppendLine($"  player: cell ({Mathf.Floor(p.x / GameMgr.tzoom)},{Mathf.Floor(p.z / GameMgr.tzoom)}), heading {player.transform.rotation.eulerAngles.y:0}, "
            + (player.GetComponent<Animator>().GetBool("isRunning") ? "running" : "standing"));
        // Lists only buttons on active objects, in scene order, each named by the text of its
        // first child.
        string[] buttons = Object.FindObjectsOfType<Button>().Select(b => "[" + Label(b) + "]").ToArray();
        if (buttons.Length > 0) s.AppendLine("  buttons: " + string.Join(" ", buttons));
        return s.ToString();
    }

    /// <summary>The texts on screen outside the map and the buttons, with or without the timer.</summary>
    string[] Texts(bool withTimer) => Object.FindObjectsOfType<Component>()
        .Where(c => !Under(c.transform, game.MapWindow.transform) && c.transform.parent?.GetComponent<Button>() == null)
        .Where(c => withTimer || c != game.tx_timer)
        .Select(c => (c as Text)?.text ?? (c as TextMeshProUGUI)?.text)
        .Where(t => !string.IsNullOrEmpty(t)).Select(t => t.Replace("\n", " ")).ToArray();

    /// <summary>
    /// Walks up the parents until it meets root or runs out of parents.
    /// </summary>
    static bool Under(Transform t, Transform root) => t == root || (t.parent != null && Under(t.parent, root));

    /// <summary>
    /// The label is the Text on the button's first child, as SelectWindow fills it.
    /// </summary>
    static string Label(Button b) => b.transform.GetChild(0).GetComponent<Text>().text;
}
