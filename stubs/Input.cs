// A plain stand-in for the Unity engine's Input System, not Unity: players, their action maps
// (data the host gives) and the joining manager. The host sends each action as a message.
using System.Collections.Generic;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public class InputDevice { }

    public class InputValue
    {
        private readonly Vector2 value;
        public bool isPressed { get; }
        public InputValue(Vector2 value, bool isPressed) { this.value = value; this.isPressed = isPressed; }
        public T Get<T>() => (T)(object)value;
    }

    public class PlayerInput : Behaviour
    {
        private static readonly List<PlayerInput> players = new List<PlayerInput>();
        public static ReadOnlyArray<PlayerInput> all => new ReadOnlyArray<PlayerInput>(players.ToArray());

        // Action map name to its actions.
        public Dictionary<string, string[]> actionMaps = new Dictionary<string, string[]>();
        public string currentActionMap;

        public void SwitchCurrentActionMap(string mapName) => currentActionMap = mapName;

        // Host call: the action reaches the player as "On" + action, if its current map holds it.
        public bool Send(string action, Vector2 value = default, bool isPressed = true)
        {
            if (!actionMaps.TryGetValue(currentActionMap ?? "", out string[] actions) || System.Array.IndexOf(actions, action) < 0) return false;
            gameObject.SendMessage("On" + action, new InputValue(value, isPressed));
            return true;
        }

        internal override void Awaken() => players.Add(this);
        internal override void OnDestroyed() => players.Remove(this);
    }

    public class PlayerInputManager : Behaviour
    {
        public GameObject playerPrefab;
        public int maxPlayerCount = -1;
        public bool joiningEnabled = true;
        public int playerCount => PlayerInput.all.Count;
        public void DisableJoining() => joiningEnabled = false;

        // Host call: a device joins, while joining is on and under the maximum.
        public PlayerInput JoinPlayer()
        {
            if (!joiningEnabled || (maxPlayerCount >= 0 && playerCount >= maxPlayerCount)) return null;
            PlayerInput player = Object.Instantiate(playerPrefab).GetComponent<PlayerInput>();
            gameObject.SendMessage("OnPlayerJoined", player);
            return player;
        }
    }
}

namespace UnityEngine.InputSystem.Utilities
{
    public struct ReadOnlyArray<T>
    {
        private readonly T[] items;
        public ReadOnlyArray(T[] items) { this.items = items; }
        public int Count => items.Length;
        public T this[int index] => items[index];
    }
}

// Named by a using directive only; a namespace needs a type to exist in the library.
namespace UnityEngine.InputSystem.Controls { internal class Unused { } }
namespace UnityEngine.InputSystem.Users { internal class Unused { } }
