using UnityEngine;

/// <summary>
/// Marks where a cut-scene puts the player back.
/// </summary>
public class PlayerPosMarker : MonoBehaviour
{
}
