using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The on-screen button that gets the player into the car within reach, or out of the car he
/// drives.
/// </summary>
public class CarEnterBtn : MonoBehaviour
{
    public static CarEnterBtn inst;
    public float distanceToCar = 3f;
    public UnityEvent<CharLife, CarLife> OnGetInTheCar;
    public UnityEvent<CharLife, CarLife> OnGetOutTheCar;

    void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// The car the player drives, or null on foot.
    /// </summary>
    public Transform GetTargetCar()
    {
        return FindObjectOfType<RCC_Camera>().playerCar;
    }

    public void OnClick()
    {
        RCC_Camera rccCamera = FindObjectOfType<RCC_Camera>();
        CharLife player = CharParameters.inst.GetComponent<CharLife>();

        if (rccCamera.playerCar)
        {
            CarLife car = rccCamera.playerCar.GetComponent<CarLife>();
            // The player is set down two units to the car's right.
            player.transform.position = car.transform.position + car.transform.right * 2f;
            player.gameObject.SetActive(true);
            rccCamera.playerCar = null;
            OnGetOutTheCar.Invoke(player, car);
            return;
        }

        foreach (CarLife car in FindObjectsOfType<CarLife>())
        {
            if (Vector3.Distance(car.transform.position, player.transform.position) <= distanceToCar)
            {
                player.gameObject.SetActive(false);
                rccCamera.playerCar = car.transform;
                OnGetInTheCar.Invoke(player, car);
                return;
            }
        }
    }
}
