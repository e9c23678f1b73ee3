using UnityEngine;

/// <summary>
/// Marks a cut-scene child that stays in the scene after the cut-scene ends.
/// </summary>
public class DontDestroyCatSceneObject : MonoBehaviour
{
}
