/*
 * Builds a daily multiplayer leaderboard as rows of UI text under a table object when the
 * component wakes. LoadKey switches the shared Users instance to the daily period, then clones one
 * row prefab per entry: the first three ranks, a "..." separator row, up to two entries on one
 * side of the player, the player's own row, and up to two on the other side. Each row's Text
 * children are found by the names Nick, Levels and Score and filled from the users list, where an
 * entry's rank is 100 minus its index. Rows are parented in that order, so their sibling order
 * matches it.
 */
using UnityEngine;
using UnityEngine.UI;
using Multiplayer;
using System.Collections.Generic;

public class MultiplayerLeaderboard : MonoBehaviour {
    /// <summary>
    /// Every row is parented to this object's transform, so it must be assigned before Awake runs.
    /// </summary>
    public GameObject textTable;

    public MultiplayerLeaderboard() {
    }

    /// <summary>
    /// Builds the table once at wake-up; later changes to the users list show only if LoadKey is
    /// called again.
    /// </summary>
    void Awake() {
        LoadKey();

    }

    void Update() {
       
    }

    /// <summary>
    /// Adds five rows always and up to four more depending on the player's index, so five to nine
    /// in all. Nothing removes earlier rows, so calling it twice appends a second set.
    /// </summary>
    public void LoadKey() {
        // Called first so the list and the position read below come after the switch to the daily
        // period.
        Multiplayer.Users.Instance.ChangeTop(Multiplayer.Users.Period.DAY);
        // An entry's rank is startPos minus its index, so index 99 is rank 1 and index 97 is rank
        // 3. The top rows read lst[97] through lst[99] with no guard, so the list must hold at
        // least 100 entries or the indexer throws ArgumentOutOfRangeException.
        int startPos = 100;

        List<Multiplayer.User> lst = Multiplayer.Users.Instance.currentUsers;
        // The rows around the player read lst[pos - 2] through lst[pos + 2]; a row whose index
        // falls outside the list is left out.
        int pos = Multiplayer.Users.Instance.GetCurrentPositionRealPlayer();
        // The player's row takes name, score and level from these static values rather than from
        // lst[pos].
        string nickiRealUser = Multiplayer.Users.NickNameRealUser;
        int scoreRealUser = Multiplayer.Users.ScoreRealUser;
        int levelRealUser = Multiplayer.Users.LevelRealUser;
        // Resources.Load looks for an asset named LineLeaderBoard under a Resources folder; this
        // one prefab is cloned for every row.
        GameObject prefab = Resources.Load("LineLeaderBoard") as GameObject;
        GameObject rowGMO = Object.Instantiate(prefab);

        if (prefab != null)
        {
            prefab.transform.localScale = Vector3.one;
            rowGMO.transform.localScale = Vector3.one;
            // Cells are picked out by GameObject name below; a Text with any other name keeps its
            // prefab text but still has its scale reset.
            Text[] tmp = rowGMO.GetComponentsInChildren<Text>();
            foreach (Text txt in tmp)
            {
                Debug.Log("item" + txt);
                Debug.Log("name:" + txt.name);
                if (txt.name == "Nick")
                {
                    // Rank 1 is index 99, tinted lime by a rich-text tag, which shows as a color
                    // only while rich text is enabled on the Text.
                    txt.text = "<color=\"lime\">1." + lst[startPos-1].name + "</color>";
                }
                if (txt.name == "Levels")
                {
                    txt.text = "<color=\"lime\">" + lst[startPos - 1].level + "</color>";
                }
                if (txt.name == "Score")
                {
                    txt.text = "<color=\"lime\">" + lst[startPos - 1].score + "</color>";
                }
                // Chained assignment that sets both the cell's and the row's local scale to one.
                txt.transform.localScale = rowGMO.transform.localScale = Vector3.one;
            }
            rowGMO.transform.SetParent(textTable.transform);
        }
        else
        {
            Debug.LogError("[MultiplayerPanel] Missing prefab");
        }
        // Every row repeats one pattern: clone, set scale to one, fill the named cells, then
        // parent to textTable.
        GameObject rowGMO2 = Object.Instantiate(prefab);

        if (prefab != null)
        {
            prefab.transform.localScale = Vector3.one;
            rowGMO2.transform.localScale = Vector3.one;
            Text[] tmp = rowGMO2.GetComponentsInChildren<Text>();
            foreach (Text txt in tmp)
            {
                Debug.Log("item" + txt);
                Debug.Log("name:" + txt.name);
                if (txt.name == "Nick")
                {
                    // Rank 2 is index 98, tinted green with the same rich-text approach.
                    txt.text = "<color=\"green\">2." + lst[startPos - 2].name + "</color>";
                }
                if (txt.name == "Levels")
                {
                    txt.text = "<color=\"green\">" + lst[startPos - 2].level + "</color>";
                }
                if (txt.name == "Score")
                {
                    txt.text = "<color=\"green\">" + lst[startPos - 2].score + "</color>";
                }
                txt.transform.localScale = rowGMO2.transform.localScale = Vector3.one;
            }
            rowGMO2.transform.SetParent(textTable.transform);
        }
        else
        {
            Debug.LogError("[MultiplayerPanel] Missing prefab");
        }

        GameObject rowGMO3 = Object.Instantiate(prefab);

        if (prefab != null)
        {
            prefab.transform.localScale = Vector3.one;
            rowGMO3.transform.localScale = Vector3.one;
            Text[] tmp = rowGMO3.GetComponentsInChildren<Text>();
            foreach (Text txt in tmp)
            {
                Debug.Log("item" + txt);
                Debug.Log("name:" + txt.name);
                if (txt.name == "Nick")
                {
                    // From rank 3 on, the color comes from Text.color instead of a rich-text tag.
                    txt.text = "3." + lst[startPos - 3].name;
                    txt.color = Color.black;
                }
                if (txt.name == "Levels")
                {
                    txt.text = lst[startPos - 3].level.ToString();
                    txt.color = Color.black;
                }
                if (txt.name == "Score")
                {
                    txt.text = lst[startPos - 3].score.ToString();
                    txt.color = Color.black;
                }
                txt.transform.localScale = rowGMO3.transform.localScale = Vector3.one;
            }
            rowGMO3.transform.SetParent(textTable.transform);
        }
        else
        {
            Debug.LogError("[MultiplayerPanel] Missing prefab");
        }


        GameObject rowGMO4 = Object.Instantiate(prefab);

        if (prefab != null)
        {
            prefab.transform.localScale = Vector3.one;
            rowGMO4.transform.localScale = Vector3.one;
            Text[] tmp = rowGMO4.GetComponentsInChildren<Text>();
            foreach (Text txt in tmp)
            {
                Debug.Log("item" + txt);
                Debug.Log("name:" + txt.name);
                if (txt.name == "Nick")
                {
                    // Separator row between the top three and the player's neighbourhood; it
                    // carries no user data.
                    txt.text = "...";
                    txt.color = Color.black;
                }
                if (txt.name == "Levels")
                {
                    txt.text = string.Empty;
                    txt.color = Color.black;
                    // GetComponentInChildren searches the Levels object and its children, so
                    // disabling the first Image found hides that cell's graphic on the separator.
                    txt.GetComponentInChildren<Image>().enabled = false;
                }
                if (txt.name == "Score")
                {
                    txt.text = string.Empty;
                    txt.color = Color.black;
                }
                txt.transform.localScale = rowGMO4.transform.localScale = Vector3.one;
            }
            rowGMO4.transform.SetParent(textTable.transform);
        }
        else
        {
            Debug.LogError("[MultiplayerPanel] Missing prefab");
        }

        // Two entries after the player in the list, which is two ranks better. The guard skips
        // this row when that index passes the end of the list.
        if (pos + 2 < lst.Count)
        {
              GameObject rowGMO5 = Object.Instantiate(prefab);

              if (prefab != null)
              {
                  prefab.transform.localScale = Vector3.one;
                  rowGMO5.transform.localScale = Vector3.one;
                  Text[] tmp = rowGMO5.GetComponentsInChildren<Text>();
                  foreach (Text txt in tmp)
                  {
                      Debug.Log("item" + txt);
                      Debug.Log("name:" + txt.name);
                      if (txt.name == "Nick")
                      {
                          // The list runs from lowest to highest rank, so the rank shown is startPos
                          // minus the index. With pos 40 the player is rank 60, and this row shows
                          // lst[42] as rank 58.
                          txt.text = (startPos - pos - 2).ToString() + "." + lst[pos + 2].name;
                          txt.color = Color.black;
                      }
                      if (txt.name == "Levels")
                      {
                          txt.text = lst[pos + 2].level.ToString();
                          txt.color = Color.black;
                      }
                      if (txt.name == "Score")
                      {
                          txt.text = lst[pos + 2].score.ToString();
                          txt.color = Color.black;
                      }
                      txt.transform.localScale = rowGMO5.transform.localScale = Vector3.one;
                  }
                 rowGMO5.transform.SetParent(textTable.transform);
              }
              else
              {
                  Debug.LogError("[MultiplayerPanel] Missing prefab");
              }
        }
     

        // Entry just after the player, one rank better; with pos 40 this shows lst[41] as rank 59.
        if (pos + 1 < lst.Count)
        {
            GameObject rowGMO6 = Object.Instantiate(prefab);

            if (prefab != null)
            {
                prefab.transform.localScale = Vector3.one;
                rowGMO6.transform.localScale = Vector3.one;
                Text[] tmp = rowGMO6.GetComponentsInChildren<Text>();
                foreach (Text txt in tmp)
                {
                    Debug.Log("item" + txt);
                    Debug.Log("name:" + txt.name);
                    if (txt.name == "Nick")
                    {
                        txt.text = (startPos - pos - 1).ToString() + "." + lst[pos + 1].name;
                        txt.color = Color.black;
                    }
                    if (txt.name == "Levels")
                    {
                        txt.text = lst[pos + 1].level.ToString();
                        txt.color = Color.black;
                    }
                    if (txt.name == "Score")
                    {
                        txt.text = lst[pos + 1].score.ToString();
                        txt.color = Color.black;
                    }
                    txt.transform.localScale = rowGMO6.transform.localScale = Vector3.one;
                }
                rowGMO6.transform.SetParent(textTable.transform);
            }
            else
            {
                Debug.LogError("[MultiplayerPanel] Missing prefab");
            }
        }

        // The player's row is always added, placed between the better and worse neighbours.
        GameObject rowGMO7 = Object.Instantiate(prefab);

        if (prefab != null)
        {
            prefab.transform.localScale = Vector3.one;
            rowGMO7.transform.localScale = Vector3.one;
            Text[] tmp = rowGMO7.GetComponentsInChildren<Text>();
            foreach (Text txt in tmp)
            {
                Debug.Log("item" + txt);
                Debug.Log("name:" + txt.name);
                if (txt.name == "Nick")
                {
                    // The rank is startPos minus pos, so pos 40 gives rank 60. The red tag marks
                    // the player, while lime and green are used for ranks 1 and 2.
                    txt.text = "<color=\"red\">" + (startPos - pos).ToString() + "." + nickiRealUser + "</color>";
                }
                if (txt.name == "Levels")
                {
                    txt.text = "<color=\"red\">" + levelRealUser.ToString() + "</color>";
                }
                if (txt.name == "Score")
                {
                    txt.text = "<color=\"red\">" + scoreRealUser.ToString() + "</color>";
                }
                txt.transform.localScale = rowGMO7.transform.localScale = Vector3.one;
            }
            rowGMO7.transform.SetParent(textTable.transform);
        }
        else
        {
            Debug.LogError("[MultiplayerPanel] Missing prefab");
        }


        // Entry just before the player, one rank worse; skipped when the player sits at index 0.
        if (pos - 1 >= 0)
        {
            GameObject rowGMO8 = Object.Instantiate(prefab);

            if (prefab != null)
            {
                prefab.transform.localScale = Vector3.one;
                rowGMO8.transform.localScale = Vector3.one;
                Text[] tmp = rowGMO8.GetComponentsInChildren<Text>();
                foreach (Text txt in tmp)
                {
                    Debug.Log("item" + txt);
                    Debug.Log("name:" + txt.name);
                    if (txt.name == "Nick")
                    {
                        // With pos 40 this shows lst[39] as rank 61.
                        txt.text = (startPos - pos + 1).ToString() + "." + lst[pos - 1].name;
                        txt.color = Color.black;
                    }
                    if (txt.name == "Levels")
                    {
                        txt.text = lst[pos - 1].level.ToString();
                        txt.color = Color.black;
                    }
                    if (txt.name == "Score")
                    {
                        txt.text = lst[pos - 1].score.ToString();
                        txt.color = Color.black;
                    }
                    txt.transform.localScale = rowGMO8.transform.localScale = Vector3.one;
                }
                rowGMO8.transform.SetParent(textTable.transform);
            }
            else
            {
                Debug.LogError("[MultiplayerPanel] Missing prefab");
            }
        }

        // Two entries before the player, which needs pos of at least 2; with pos 1 only the
        // previous row appears.
        if (pos - 2 >= 0)
        {
            GameObject rowGMO9 = Object.Instantiate(prefab);

            if (prefab != null)
            {
                prefab.transform.localScale = Vector3.one;
                rowGMO9.transform.localScale = Vector3.one;
                Text[] tmp = rowGMO9.GetComponentsInChildren<Text>();
                foreach (Text txt in tmp)
                {
                    Debug.Log("item" + txt);
                    Debug.Log("name:" + txt.name);
                    if (txt.name == "Nick")
                    {
                        // With pos 40 this shows lst[38] as rank 62.
                        txt.text = (startPos - pos + 2).ToString() + "." + lst[pos - 2].name;
                        txt.color = Color.black;
                    }
                    if (txt.name == "Levels")
                    {
                        txt.text = lst[pos - 2].level.ToString();
                        txt.color = Color.black;
                    }
                    if (txt.name == "Score")
                    {
                        txt.text = lst[pos - 2].score.ToString();
                        txt.color = Color.black;
                    }
                    txt.transform.localScale = rowGMO9.transform.localScale = Vector3.one;
                }
                rowGMO9.transform.SetParent(textTable.transform);
            }
            else
            {
                Debug.LogError("[MultiplayerPanel] Missing prefab");
            }
        }
        // Resets the local scale of each direct child of this GameObject's transform. SetParent
        // keeps world position by default, so parenting can change a row's local scale after it
        // was set to one. Rows are children of textTable, so they are reached here only when
        // textTable's transform is this transform.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localScale = Vector3.one;
        }
    }
    /// <summary>
    /// Returns a string of spaces whose length is count scaled by 2.379.
    /// </summary>
    private string GenSeparator(int count) 
	{
		// The cast truncates toward zero: count 10 gives 23.79, so 23 spaces, and count 0 or a
		// negative count gives an empty string.
		count = (int)(count * 2.379);
		string tmp = string.Empty;
		for (int i = 0;i < count;i++) 
		{
			// Each pass builds a new string one space longer than the last.
			tmp += " ";
		}
		return tmp;
	}

   
}
