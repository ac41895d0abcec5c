using UnityEngine;

/// <summary>
/// Marks a player's picture-in-picture object.
/// </summary>
public class PIP : MonoBehaviour
{
}
