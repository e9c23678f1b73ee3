using UnityEngine;

/// <summary>
/// A mark on the minimap that shows where its target is; a mark with no target is free.
/// </summary>
public class MiniMapMark : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        if (target)
            transform.position = target.position;
    }
}
