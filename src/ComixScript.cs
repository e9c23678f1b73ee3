/*
 * Shows a comic with the game paused: each left click moves to the next sprite and localized text.
 * After the last page the music resumes, time scale returns to 1, a PlayerPrefs flag is saved and
 * the object is destroyed. If the flag is already set, Start ends the comic at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComixScript : MonoBehaviour
{
    public GameObject back;
    public Image comixImage;
    public Text comixText;
    public Sprite[] comixSprites;
    public string[] comixTexts;
    int currentComixID;
    AudioSource aS;
    bool comixShown;

    private void Start()
    {
        aS = GameObject.Find("MMusic").GetComponent<AudioSource>();
        aS.Stop();

        Time.timeScale = 0f;
        LoadComix();
	    if(comixShown)
        {
            EndComix();
        }

        // Starting at -1 makes the first NextComix call show page 0; comixTexts needs at least as
        // many entries as comixSprites.
        currentComixID = -1;
        NextComix();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            NextComix();
    }

    void SaveComix()
    {
        int cs = comixShown ? 1 : 0;
        PlayerPrefs.SetInt("ComisShown", cs);
    }

    void LoadComix()
    {
        comixShown = PlayerPrefs.GetInt("ComisShown", 0) == 1;

    }

    void NextComix()
    {
        currentComixID++;
        if(currentComixID >= comixSprites.Length)
        {
            EndComix();
            return;
        }
        comixImage.sprite = comixSprites[currentComixID];
        comixText.text = XLocalization.Get(comixTexts[currentComixID]);
    }

    void EndComix()
    {
        comixShown = true;
        SaveComix();
        Time.timeScale = 1f;
        aS.Play();
        Destroy(gameObject);
    }

    public void ShowComix()
    {
        back.SetActive(true);
    }
}
