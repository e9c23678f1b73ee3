using UnityEngine;

/// <summary>
/// A car's life; the car is wrecked at zero.
/// </summary>
public class CarLife : MonoBehaviour
{
    public float Lifes = 1000f;
}
