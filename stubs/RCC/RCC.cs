// Stand-in for the car-physics package (RCC): the members the scripts call, keeping their values.
// There is no physics here: a car moves only where the host puts it.
using System.Collections;
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool engineRunning;
    public bool canControl = true;
    public bool sleepingRigid;
    public float steerInput;
    public float gasInput;
    public bool AIController;

    /// <summary>The starter turns for a frame, then the engine runs.</summary>
    public IEnumerator StartEngine()
    {
        yield return null;
        engineRunning = true;
    }

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }
}

public class RCC_AICarController : MonoBehaviour
{
    public Transform target;
}
