// Example host: does Unity's part for the game on the engine stand-in. It loads the main menu,
// turns typed commands into frames, taps, swipes, keys and button clicks, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
    /// <summary>
    /// Finger travel added to Touch's fixed start point. The direction is matched exactly as typed,
    /// so only the lower-case words are found.
    /// </summary>
    static readonly Dictionary<string, Vector3> Swipes = new() {
        ["up"] = new Vector3(0, 100, 0), ["down"] = new Vector3(0, -100, 0),
        ["left"] = new Vector3(-100, 0, 0), ["right"] = new Vector3(100, 0, 0),
    };

    /// <summary>
    /// Looked up after upper-casing the argument, so "key left" and "key LEFT" both press the left
    /// arrow.
    /// </summary>
    static readonly Dictionary<string, KeyCode> Keys = new() {
        ["A"] = KeyCode.A, ["D"] = KeyCode.D, ["W"] = KeyCode.W, ["S"] = KeyCode.S,
        ["LEFT"] = KeyCode.LeftArrow, ["RIGHT"] = KeyCode.RightArrow, ["UP"] = KeyCode.UpArrow, ["DOWN"] = KeyCode.DownArrow,
    };

    public static void Main(string[] args) {
        Scenes.Register();
        Engine.OpenPrefs(args.Length > 0 ? args[0] : null);
        Engine.Load(0);
        Console.WriteLine(Screen());
        // Stops at end of input or at a line that is just quit. Every other line, even one that
        // fails, is followed by a fresh screen.
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";) {
            var error = Run(line);
            if (error != null) Console.WriteLine(error);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>Runs one typed command; returns what stopped it, or null.</summary>
    public static string Run(string line) {
        // Splits once at most: words[0] is the command and the rest, spaces kept, is its argument.
        // A blank line leaves no words, so the switch gets null and reports an unknown command.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words.FirstOrDefault()) {
            // Frames come from rounding: 0.5 seconds is 0.5 / (1/60) = 30 steps, 0.005 rounds to 0
            // steps, and a negative time steps nothing. Text that is no number falls through to
            // the unknown-command reply.
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--) Engine.Step();
                return null;
            case "tap":
                Touch(Vector3.zero);
                return null;
            case "swipe" when Swipes.TryGetValue(arg, out var move):
                Touch(move);
                return null;
            case "key" when Keys.TryGetValue(arg.ToUpperInvariant(), out var key):
                Engine.Key(key);
                Engine.Step();
                return null;
            case "click":
                // Takes the first object in scene order with exactly that name, active in the
                // hierarchy and holding an interactable Button. A same-named button on a hidden
                // panel is passed over.
                var button = Engine.Objects.Where(o => o.name == arg && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.interactable);
                if (button == null) return "no active, clickable button " + arg;
                // The handler runs at once, between frames, and the Step after it lets the scene
                // react.
                button.onClick();
                Engine.Step();
                return null;
        }
        return "unknown command: " + line.Trim();
    }

    /// <summary>The finger goes down in one frame and up, moved, in the next.</summary>
    public static void Touch(Vector3 move) {
        // Each phase gets its own frame so the pressed and released flags are seen apart. A tap
        // releases where it pressed, a swipe 100 units away.
        var start = new Vector3(400, 300, 0);
        Engine.Mouse(true, start);
        Engine.Step();
        Engine.Mouse(false, start + move);
        Engine.Step();
    }

    public static string Screen() {
        var text = new StringBuilder($"-- {Engine.SceneName} (scene {Application.loadedLevel}), time {Time.time:0.00}\n");
        // Scene 0 is the menu. Any other index is read as a map, which needs its runner and
        // managers to exist.
        if (Application.loadedLevel == 0)
            text.AppendLine("shown: " + string.Join(", ", Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Renderer>() != null).Select(o => o.name)));
        else
            MapStatus(text);
        var canvas = GameObject.Find("Canvas");
        if (canvas != null) Panel(canvas, "", text);
        return text.ToString();
    }

    // A panel's line holds its buttons and texts; the panels inside it follow, indented.
    static void Panel(GameObject panel, string indent, StringBuilder text) {
        var line = new List<string> { indent + panel.name + ":" };
        var inner = new List<GameObject>();
        // Children hidden themselves are left out with everything under them. A child counts as a
        // button first, then as a text, and otherwise is recursed into as a panel.
        foreach (var child in panel.transform.Cast<Transform>().Select(c => c.gameObject).Where(c => c.activeSelf)) {
            if (child.GetComponent<Button>() is Button b) line.Add($"[{child.name}{(b.interactable ? "" : " (not clickable)")}]");
            else if (child.GetComponent<Text>() is Text t) line.Add($"{child.name} \"{t.text}\"");
            else if (child.GetComponent<TextMesh>() is TextMesh m) line.Add($"{child.name} \"{m.text}\"");
            else inner.Add(child);
        }
        text.AppendLine(string.Join(" ", line));
        foreach (var child in inner) Panel(child, indent + "  ", text);
    }

    static void MapStatus(StringBuilder text) {
        var player = PlayerScript.instance;
        var z = player.transform.position.z;
        var powers = new[] { PlayerPowerManager.instance.isMagnetEnabled ? "magnet" : null, PlayerPowerManager.instance.isJetpackEnabled ? "jetpack" : null }.Where(p => p != null);
        text.AppendLine($"state {Game.gameState}, time scale {Time.timeScale}, score {GamePlayGUI.instance.score}, coins {GamePlayGUI.instance.coinsCollected}, " +
            $"lane {player.currentLane}, position {player.transform.position}, powers: {string.Join(" ", powers.DefaultIfEmpty("none"))}");
        if (Game.gameState == Game.GameState.GameOver)
            text.AppendLine($"saved: coin high score {PlayerPrefs.GetInt("Highscore")}, total coins {PlayerPrefs.GetInt("TotalCoins")}, best score {Game.bestScore}");
        // In each lane the next three things ahead; a row of coins shows as its first coin.
        var ahead = GameManager.instance.lanePositions.Select(x => {
            // last is the previous tag in z order, reset for each lane, so a run of coins keeps
            // only its first. For example, coins at z 40, 44 and 48 and a Train at 60 list as
            // "Coin at z 40, Train at z 60".
            string last = null;
            // Kept are objects within one unit sideways of the lane, strictly ahead, tagged,
            // collidable and outside the runner's own hierarchy.
            var next = Engine.Objects
                .Where(o => o.activeInHierarchy && o.tag != "Untagged" && o.GetComponent<Collider>() != null && o.transform.position.z > z
                    && Math.Abs(o.transform.position.x - x) < 1 && o.transform.Root() != player.transform)
                .OrderBy(o => o.transform.position.z)
                .Where(o => { bool row = o.tag == "Coin" && last == "Coin"; last = o.tag; return !row; })
                .Take(3).Select(o => $"{o.tag} at z {o.transform.position.z:0}");
            return string.Join(", ", next.DefaultIfEmpty("clear"));
        }).ToArray();
        // Indexes 0 to 2 take the lanes in lanePositions order.
        text.AppendLine($"ahead: left {ahead[0]} | center {ahead[1]} | right {ahead[2]}");
    }

    static Transform Root(this Transform t) => t.parent == null ? t : t.parent.Root();
}
