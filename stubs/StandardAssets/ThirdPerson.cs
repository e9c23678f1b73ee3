// Stand-in for the third-person character of the engine's Standard Assets: the members the scripts
// call, keeping their values. There is no animation or input here: the host moves the characters.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public float staminaParam = 100f;
        public float staminaMaxParam = 100f;
        public bool isStandable = true;

        public void SetIsStandable(bool value)
        {
            isStandable = value;
        }
    }

    /// <summary>The player's input; enabled while the player is on foot.</summary>
    public class ThirdPersonUserControl : MonoBehaviour
    {
    }
}
