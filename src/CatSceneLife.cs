/*
 * Runs a timed cutscene. Start hides the user panel, switches the player off, mutes the MMusic
 * source and parents an optional QuestUI copy under the QuestPanel object, and Update calls Stop
 * once timeLife seconds have passed. Stop restores the panel, music and player, placing the player
 * at a child PlayerPosMarker when there is one. It then detaches DontDestroyCatSceneObject
 * children so they outlive the cutscene, and destroys this object and the UI.
 */
using UnityEngine;

public class CatSceneLife : MonoBehaviour
{
    public static CatSceneLife inst;
    public float timeLife = 28f;
    public GameObject QuestUI;
    float startTime;
    GameObject curUi;
    // Use this for initialization
    void Start()
    {
        // A negative timeLife skips all setup; Stop then skips the restore too and only detaches
        // and destroys.
        if (timeLife < 0)
        {
            Stop();
            return;
        }
        startTime = Time.time;
        if (GameMenu.Instance)
        {
            GameMenu.Instance.userPanel.SetActive(false);
        }
        if (QuestSystem.inst)
        {
            QuestSystem.inst.PlayerSwitchOff();
        }
        GameObject canv = GameObject.Find("QuestPanel");
        GameObject.Find("MMusic").GetComponent<AudioSource>().enabled = false;
        if (QuestUI)
        {
            curUi = Instantiate(QuestUI);
        }
        if (curUi)
        {
            curUi.transform.SetParent(canv.transform);
        }
        inst = this;
    }

    public void Stop()
    {
        if (timeLife >= 0)
        {
            if (GameMenu.Instance)
            {
                GameMenu.Instance.userPanel.gameObject.SetActive(true);
            }
            GameObject.Find("MMusic").GetComponent<AudioSource>().enabled = true;
            if (QuestSystem.inst && GetComponentInChildren<PlayerPosMarker>())
            {
                QuestSystem.inst.PlayerSwitchOnInPos(GetComponentInChildren<PlayerPosMarker>().transform);
            }
            else if (QuestSystem.inst)
            {
                QuestSystem.inst.PlayerSwitchOnInPos(null);
            }
        }
        foreach (DontDestroyCatSceneObject ddcso in GetComponentsInChildren<DontDestroyCatSceneObject>())
        {
            ddcso.transform.SetParent(null);
        }
        Destroy(gameObject);
        if (curUi)
        {
            Destroy(curUi);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > startTime + timeLife)
        {
            Stop();
        }
    }
}
