using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's program and plays its input lines, with Debug.Log silenced and script
/// exceptions thrown into the test.
/// </summary>
public static class Game
{
    public static void Start(bool kbmControls = false)
    {
        Debug.writer = TextWriter.Null;
        Debug.throwExceptions = true;
        Program.Start(kbmControls);
    }

    public static string Play(params string[] lines) => string.Concat(lines.Select(Program.Command));

    // The menu's Play, the joins and the start of the game: SampleScene.
    public static void StartGame(int players = 1, bool kbmControls = false)
    {
        Start(kbmControls);
        Play("play");
        for (int i = 0; i < players; i++) Play("join");
        Play("wait 0.1", "1 StartGame", "wait 0.1");
    }

    public static TopDownPlayerController Player(int number) => PlayerInput.all[number - 1].GetComponent<TopDownPlayerController>();
    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Find<TMP_Text>(name).text;
    public static string Ammo(int number) => Player(number).GetComponentInChildren<TMP_Text>().text;
    public static PersistentData Data => Find<PersistentData>("GameManager");
    public static GameObject Drop(GameObject prefab, float x, float z) => Object.Instantiate(prefab, new Vector3(x, 7, z), Quaternion.identity);
    // A serialized field the inspector would show.
    public static T Field<T>(object component, string name) => (T)component.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(component);
    public static int Count(string name) => Roots().Count(g => g.name == name);
    public static GameObject[] Roots() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects();
}
