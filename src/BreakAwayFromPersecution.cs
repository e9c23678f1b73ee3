/*
 * Runs an escape objective: Start starts this AI car's engine, spawns a dialog window with a
 * slider and places the car offset from the camera. Each frame the car's target is the player
 * character, or the player's car while the character is inactive, and the slider shows the
 * distance to it. When that distance passes distanceToEscape, the window is destroyed and the
 * parent quest is completed as a success.
 */
using UnityEngine;
using UnityEngine.UI;

public class BreakAwayFromPersecution : MonoBehaviour
{
    Transform dialogWin;
    Slider slider;
    Transform target;
    float value;

    public Transform dialogWindow;
    public float distanceToEscape;
    public Vector3 offset;

    // Use this for initialization
    void Start()
    {
        target = Camera.main.transform;
        StartCoroutine(GetComponent<RCC_CarControllerV3>().StartEngine());
        dialogWin = Instantiate(dialogWindow);
        slider = dialogWin.GetComponentInChildren<Slider>();
        slider.maxValue = distanceToEscape;
        transform.position = target.position - offset;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateTarget();
        if (target)
        {
            GetComponent<RCC_AICarController>().target = target;
        }
        UpdateSlider();
    }

    void UpdateTarget()
    {
        if (CharParameters.inst.gameObject.activeSelf)
        {
            target = CharParameters.inst.transform;
        }
        else if (Camera.main.transform.root.GetComponent<RCC_Camera>().playerCar)
        {
            target = Camera.main.transform.root.GetComponent<RCC_Camera>().playerCar;
        }
        else
        {
            Debug.Log("player died");
        }
    }

    void UpdateSlider()
    {
        if (target)
        {
            value = (transform.position - target.position).magnitude;
            slider.value = value;
        }
        // value keeps the last measured distance, so this check still runs on frames where no
        // target was found.
        if (slider.maxValue < value)
        {
            Destroy(dialogWin.gameObject);
            GetComponentInParent<BaseQuest>().Completed(true);
        }
    }
}
