/*
 * Publishes the player's collider, transform, GameObject, CharLife and ThirdPersonCharacter
 * through static fields so other scripts can reach them directly. Awake sets instance, tpc and
 * charLife; Start fills the rest and reads charLife again.
 */
using UnityEngine;

public class MainPlayer : MonoBehaviour {

    public bool isHero;
    public static bool isSuperHero;
    public static MainPlayer instance;
    public bool isDebug = false;
    /// <summary>
    /// Filled in Start, so code running before then sees these unset. With several MainPlayer
    /// objects, the last one to start wins.
    /// </summary>
    public static Collider m_collider;
    public static Transform m_transform;
    public static GameObject m_gameObject;
    public static CharLife charLife;

    public static UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter tpc;

    void Start()
    {
        m_collider = GetComponent<Collider>();
        m_transform = transform;
        m_gameObject = gameObject;
        charLife = GetComponent<CharLife>();
    }

    void Awake()
    {
        instance = this;
        tpc = GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>();
        charLife = GetComponent<CharLife>();
    }
}
