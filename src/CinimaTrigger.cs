/*
 * Keeps a static list of enabled triggers. When the player's root enters the collider, at most
 * once per limitTime seconds, it makes sure a UICinimaMessage exists. A newly loaded message,
 * found in Resources under goName, has its OnViewCinima forwarded to this trigger's OnShowCinima.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CinimaTrigger : MonoBehaviour
{
    private const string goNameMessage = "UICinimaMessage";

    public static List<CinimaTrigger> listCinimas = new List<CinimaTrigger>();

    private void OnEnable()
    {
        listCinimas.Add(this);
    }

    private void OnDisable()
    {
        listCinimas.Remove(this);
    }

    public float limitTime = 30f;
    float lastTime;

    public string goName = goNameMessage;
    private UICinimaMessage m_UICinimaMessage;

    public UnityEvent OnShowCinima;


    private void OnTriggerEnter(Collider c)
    {
        if (c.transform.root == CharParameters.inst.transform)
        {
            // lastTime == 0 lets the first entry through at any time; with limitTime 30, a pass at
            // 12s blocks another entry at 35s, which is 23s later.
            if (Time.time - lastTime >= limitTime || lastTime == 0)
            {
                lastTime = Time.time;

                m_UICinimaMessage = FindObjectOfType<UICinimaMessage>();
                if (!m_UICinimaMessage)
                {
                    Object loadOb = Resources.Load(goName);
                    m_UICinimaMessage = (Instantiate(loadOb) as GameObject).GetComponent<UICinimaMessage>();
                    m_UICinimaMessage.gameObject.SetActive(true);
                    m_UICinimaMessage.OnViewCinima.AddListener(OnShowCinimaFromMessage);
                }

            }
        }
    }

    void OnShowCinimaFromMessage()
    {
        OnShowCinima.Invoke();
    }
}
