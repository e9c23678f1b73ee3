/*
 * Completes the BaseQuest on this object, or else on a parent, when a CinimaTrigger raises
 * OnShowCinima. It subscribes on enable to the triggers registered at that moment and unsubscribes
 * on disable.
 */
using UnityEngine;

public class CinimaJob : MonoBehaviour
{
    private void OnEnable()
    {
        foreach (CinimaTrigger trigger in CinimaTrigger.listCinimas)
        {
            trigger.OnShowCinima.AddListener(OnShowCinima);
        }
    }

    private void OnDisable()
    {
        foreach (CinimaTrigger trigger in CinimaTrigger.listCinimas)
        {
            trigger.OnShowCinima.RemoveListener(OnShowCinima);
        }
    }

    void OnShowCinima()
    {
        if (GetComponent<BaseQuest>())
            GetComponent<BaseQuest>().Completed(true);
        else
            GetComponentInParent<BaseQuest>().Completed(true);
    }
}
