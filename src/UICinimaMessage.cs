/*
 * Offers a rewarded video. Yes shows it through AdsManager, and in the callback refills the
 * player's stamina and/or health as flagged, raises OnViewCinima and closes the prompt; Exit only
 * closes it.
 */
using UnityEngine;
using UnityEngine.Events;

public class UICinimaMessage : MonoBehaviour
{
    public UnityEvent OnViewCinima;
    public bool isRecoveryStamina;
    public bool isRecoveryHealth;

    public void OnClickYes()
    {
        AdsManager.Instance.ShowRewardedVideo(() =>
        {
            if (isRecoveryStamina)
                CharParameters.inst.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>().staminaParam = CharParameters.inst.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>().staminaMaxParam;
            if (isRecoveryHealth)
                CharParameters.inst.GetComponent<CharLife>().lifes = CharParameters.inst.GetComponent<CharLife>().MaxLife;

            OnViewCinima.Invoke();
            Destroy(gameObject);
        });
    }

    public void OnClickExit()
    {
        Destroy(gameObject);
    }
}
