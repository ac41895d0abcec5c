using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the scenes, plays input lines typed or piped in and runs the frames,
/// printing the screen after each wait. Debug.Log goes to standard error, as Unity's log does.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Contains("kbm"));
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.Write(Command(line));
        }
    }

    // "kbm" sets the player prefab's isKBMControls, an inspector setting.
    public static void Start(bool kbmControls = false)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        Scenes.Register(kbmControls);
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
    }

    public static string Command(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0 || word[0].StartsWith("#")) return "";
        switch (word[0])
        {
            case "play":
                // The menu's Play button.
                SceneManager.LoadScene("Lobby");
                Engine.Frame();
                return "";
            case "join":
                PlayerInput joined = GameObject.Find("GameManager")?.GetComponent<PlayerInputManager>().JoinPlayer();
                if (joined == null) return "join refused\n";
                joined.Send("Join");
                return "";
            case "key":
                Input.SetKey(word[1], word[2] == "on");
                return "";
            case "click":
                Input.Click(1, new Vector3(Number(word[1]), Number(word[2]), 0));
                return "";
            case "wait":
                Engine.Run(Number(word[1]));
                return Screen();
        }
        if (!int.TryParse(word[0], out int number) || word.Length < 2) return "unknown line: " + line + "\n";
        if (number < 1 || number > PlayerInput.all.Count) return "no player " + number + "\n";
        Vector2 value = word.Length > 3 ? new Vector2(Number(word[2]), Number(word[3])) : default;
        bool pressed = word.Length != 3 || word[2] == "on";
        return PlayerInput.all[number - 1].Send(word[1], value, pressed) ? "" : word[1] + " is not in player " + number + "'s action map\n";
    }

    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine($"--- time {Time.time:F2}  scene {SceneManager.GetActiveScene().name}  timeScale {Time.timeScale}");
        GameObject[] roots = SceneManager.GetActiveScene().GetRootGameObjects();
        var texts = roots.SelectMany(r => r.GetComponentsInChildren<TMP_Text>()).Where(t => t.GetComponentInParent<TopDownPlayerController>() == null);
        screen.AppendLine("texts: " + string.Join("  ", texts.Select(t => t.name + " \"" + t.text.Replace("\n", "\\n") + "\"")));
        for (int i = 0; i < PlayerInput.all.Count; i++)
        {
            PlayerInput input = PlayerInput.all[i];
            TopDownPlayerController player = input.GetComponent<TopDownPlayerController>();
            string images = string.Join(" ", input.GetComponentsInChildren<Image>().Where(m => m.name[0] == 'Q' || m.name[0] == 'E' || m.name[0] == 'B')
                .Select(m => m.name[0] + $"({m.color.r:0.##},{m.color.g:0.##},{m.color.b:0.##})"));
            screen.AppendLine($"player {i + 1} {input.transform.position} {(player.getIsAlive() ? "alive" : "dead")} map {input.currentActionMap}"
                + $" ammo \"{input.GetComponentsInChildren<TMP_Text>().FirstOrDefault()?.text}\" invincible {player.invincible}"
                + $" boost {input.GetComponent<boostQue>().peakBoost()} gun {input.transform.GetChild(4).GetComponent<MeshFilter>().mesh?.name} {images}");
        }
        var others = roots.Where(r => r.name != "PlayersObj" && r.GetComponent<PlayerInput>() == null).GroupBy(r => r.name)
            .Select(g => g.Count() == 1 ? g.Key + " " + g.First().transform.position : g.Key + " x" + g.Count());
        screen.AppendLine("objects: " + string.Join("  ", others));
        return screen.ToString();
    }
}
