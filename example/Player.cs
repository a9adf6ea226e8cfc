/*
 * Drives the game headlessly from typed commands through EngineHost. Execute splits a line, and
 * Command turns it into queued key or mouse input, a direct button click, or a focus or screen
 * change. Frames then steps whole frames of frameTime each. After every frame, Frames compares the
 * UI handler's current window with shownPage and prints the page once when it changes. Execute
 * puts the log lines written during the command first and ends with Status, which reads the game's
 * singletons directly, as Map does.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Stands in for the Unity player: loads "Splash", runs frames and carries out the typed commands.
public class Player
{
    /// <summary>
    /// Fixed step of every simulated frame, about 0.0167 s; Run divides seconds by it to get a
    /// frame count.
    /// </summary>
    public const float frameTime = 1f / 60f;
    /// <summary>
    /// Window seen after the last frame, kept across commands so that a page is printed only when
    /// the window changes.
    /// </summary>
    private UIScreen shownPage;

    public Player(string prefsPath)
    {
        // Reset must come first, because it also calls PlayerPrefs.UseFile(null), so a prefs file
        // set before it would be dropped.
        EngineHost.Reset();
        EngineHost.UsePrefsFile(prefsPath);
        Scenes.Register();
        SceneManager.LoadScene("Splash");
    }

    // carries out one typed command; returns what the player sees, ending with the status line
    public string Execute(string line)
    {
        StringBuilder output = new StringBuilder();
        // Log length before the command, so only messages written while it runs are copied into
        // this output.
        int logStart = EngineHost.log.Count;
        // Only spaces separate words, and runs of them count as one, so "run   2" gives ["run",
        // "2"] and a blank line gives no words.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string error = null;
        try
        {
            error = words.Length == 0 ? null : Command(words, output);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
        {
            error = "bad arguments: " + line.Trim();
        }
        // Inserted in front, so log lines come before the page views and button lists that Command
        // already appended.
        output.Insert(0, string.Concat(EngineHost.log.Skip(logStart).Select(message => "log: " + message + "\n")));
        if (error != null) { output.AppendLine("error: " + error); }
        output.Append(Status());
        return output.ToString();
    }

    string Command(string[] words, StringBuilder output)
    {
        switch (words[0])
        {
            case "run":
                Run(float.Parse(words[1], CultureInfo.InvariantCulture), output);
                return null;
            case "key":
                KeyCode key;
                if (words.Length < 2 || !Enum.TryParse(words[1], true, out key)) { return "unknown key"; }
                // KeyDown and KeyUp are only queued and take effect at the start of the next
                // frame, so the key is down for exactly one frame and released in the second.
                EngineHost.KeyDown(key);
                Frames(1, output);
                EngineHost.KeyUp(key);
                Frames(1, output);
                return null;
            case "swipe":
                // Integer division: on the default 1080 x 1920 screen the press starts at (540,
                // 960), so "swipe 200 0" releases at (740, 960).
                Vector3 start = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                Vector3 end = start + new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                // The position is set at once while the press is queued, so the frame that applies
                // the press already sees the start point.
                EngineHost.mousePosition = start;
                EngineHost.KeyDown(KeyCode.Mouse0);
                Frames(1, output);
                EngineHost.mousePosition = end;
                EngineHost.KeyUp(KeyCode.Mouse0);
                Frames(1, output);
                return null;
            case "click":
                List<Button> buttons = Buttons();
                if (words.Length < 2)
                {
                    output.AppendLine("buttons: " + string.Join(", ", buttons.Select(b => b.name + (b.enabled && b.interactable ? "" : " (not active yet)"))));
                    return null;
                }
                Button button = buttons.FirstOrDefault(b => b.name.Equals(words[1], StringComparison.OrdinalIgnoreCase));
                if (button == null) { return "no button '" + words[1] + "' on this page"; }
                if (!button.enabled || !button.interactable) { return "button '" + button.name + "' is not active yet"; }
                // Calls the listeners directly, without any pointer event, then runs one frame so
                // their effects and any page change show.
                button.onClick.Invoke();
                Frames(1, output);
                return null;
            case "map":
                output.Append(Map());
                return null;
            case "focus":
                // Only the exact word "on" gives focus; "off", anything else or no word takes it
                // away.
                EngineHost.SendFocus(words.Length > 1 && words[1] == "on");
                Frames(1, output);
                return null;
            case "screen":
                EngineHost.SetScreen(int.Parse(words[1]), int.Parse(words[2]));
                Frames(1, output);
                return null;
            default:
                return "unknown command '" + words[0] + "' (run, key, swipe, click, map, focus, screen, quit)";
        }
    }

    public void Run(float seconds, StringBuilder output = null)
    {
        // 1 s gives 60 - 0.001, rounded up to 60 frames, and 0.01 s gives 1. The small subtraction
        // keeps float error in seconds / frameTime from adding a frame; zero or negative seconds
        // run no frames.
        Frames(Mathf.CeilToInt(seconds / frameTime - 0.001f), output);
    }

    void Frames(int count, StringBuilder output)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.Frame(frameTime);
            UIScreen page = UIHandler.GetUIHandler == null ? null : UIHandler.GetUIHandler.currentWindow;
            // shownPage is updated even when output or the window is null, so leaving a page and
            // coming back prints it again.
            if (page != shownPage && page != null && output != null) { output.AppendLine(PageView(page)); }
            shownPage = page;
        }
    }

    // what the page shows: its visible texts and buttons
    public string PageView(UIScreen page)
    {
        IEnumerable<string> texts = page.GetComponentsInChildren<Text>().Where(t => isVisible(t) && t.text != "").Select(t => t.text);
        // Buttons come from Buttons(), that is, from the current window, which is the page passed
        // in when called from Frames.
        return "page " + page.name + ": " + string.Join(" | ", texts) + " [" + string.Join(", ", Buttons().Select(b => b.name)) + "]";
    }

    public List<Button> Buttons()
    {
        if (UIHandler.GetUIHandler == null || UIHandler.GetUIHandler.currentWindow == null) { return new List<Button>(); }
        return UIHandler.GetUIHandler.currentWindow.GetComponentsInChildren<Button>().Where(isVisible).ToList();
    }

    // shown when every canvas from the page down to it is enabled
    static bool isVisible(Component component)
    {
        // Walks up to the scene root, so a disabled Canvas above the page hides the component too;
        // only Canvas.enabled is checked, not whether objects are active.
        for (Transform t = component.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.gameObject.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled) { return false; }
        }
        return true;
    }

    public static string Status()
    {
        // Before the game manager and UI handler exist the rest of the status cannot be read, so a
        // fixed line is returned.
        if (GameStateManager.GetSingltone == null || UIHandler.GetUIHandler == null) { return "page Splash"; }
        UIScreen page = UIHandler.GetUIHandler.currentWindow;
        MoveSnake snake = MoveSnake.GetSinglton;
        return string.Format(CultureInfo.InvariantCulture,
            "page {0} | level {1} | score {2} | tail {3} | lives {4} | snake ({5},{6}) heading {7} | color {8} | speed {9:0.00}",
            page == null ? "-" : page.name, LevelsController.Inst.currentLevel.levelName, GameValuesManager.GetSingltone.Score,
            GameValuesManager.GetSingltone.AmountTail, GameValuesManager.GetSingltone.AmountResurrection,
            Mathf.RoundToInt(snake.transform.position.x), Mathf.RoundToInt(snake.transform.position.y), Heading(snake.transform.up),
            HeroControllerColor.GetSingltone.curentColorHero, snake.speedMove);
    }

    // the screen direction of a world vector, through the turned camera
    static string Heading(Vector3 direction)
    {
        Transform camera = CameraController.GetSinglton.transform;
        // These are the vector's parts along the camera's right and up. With the camera turned so
        // its right is (0,-1,0) and its up is (1,0,0), a world (1,0,0) gives x 0 and y 1, so the
        // result is "Top"; equal magnitudes fall to the vertical result.
        float x = Vector3.Dot(direction, camera.right), y = Vector3.Dot(direction, camera.up);
        if (Mathf.Abs(x) > Mathf.Abs(y)) { return x > 0 ? "Right" : "Left"; }
        return y > 0 ? "Top" : "Down";
    }

    // the field around the snake as the screen shows it: <^>v head, o tail, # block, y/p/g/b color, Y/P/G/B change-color, 1-5 bonus
    public static string Map(int radius = 7)
    {
        GenerationHandler field = GenerationHandler.Inst;
        if (field == null || field.pointArray == null) { return "no field\n"; }
        Vector3 head = MoveSnake.GetSinglton.transform.position;
        Transform camera = CameraController.GetSinglton.transform;
        Vector3 origin = field.transformMap.position;
        HashSet<Vector2> tail = new HashSet<Vector2>(TailController.GetSingltone.tailList.Select(t => Cell(t.transform.position - origin)));
        Vector2 headCell = Cell(head - origin);
        StringBuilder map = new StringBuilder();
        // Rows run from the screen top down and columns run left to right, so radius 7 draws 15
        // lines of 15 characters with the head in the middle.
        for (int y = radius; y >= -radius; y--)
        {
            for (int x = -radius; x <= radius; x++)
            {
                // Stepping along the camera axes makes the map match the screen even when the
                // camera is turned; the rounded offset from the map origin is the grid cell.
                Vector2 cell = Cell(head - origin + camera.right * x + camera.up * y);
                // The head wins over the tail, and the tail wins over the field contents; cell x
                // is the column and cell y is the row of pointArray.
                map.Append(cell == headCell ? HeadChar(Heading(MoveSnake.GetSinglton.transform.up)) : tail.Contains(cell) ? 'o' : CellChar(field, (int)cell.y, (int)cell.x));
            }
            map.AppendLine();
        }
        return map.ToString();
    }

    static Vector2 Cell(Vector3 offset)
    {
        return new Vector2(Mathf.RoundToInt(offset.x), Mathf.RoundToInt(offset.y));
    }

    static char HeadChar(string heading)
    {
        return heading == "Left" ? '<' : heading == "Right" ? '>' : heading == "Top" ? '^' : 'v';
    }

    static char CellChar(GenerationHandler field, int row, int column)
    {
        if (row < 0 || column < 0 || row >= field.SizeArrayValue || column >= field.SizeArrayValue) { return ' '; }
        GameObject spawned = field.pointArray[row, column].spawnedGameObject;
        if (spawned == null) { return '.'; }
        Element element = spawned.GetComponent<Element>();
        char color = element.color.ToString().ToLowerInvariant()[0];
        switch (element.typeObject)
        {
            case Element.TypeAObject.Block: return '#';
            case Element.TypeAObject.ChangeColor: return char.ToUpperInvariant(color);
            // The digit is counted on from '0', so indexEffect 3 gives '3'.
            case Element.TypeAObject.Bonus: return (char)('0' + element.currentBonus.indexEffect);
            default: return color;
        }
    }
}
