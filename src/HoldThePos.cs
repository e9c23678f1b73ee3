/*
 * Hold-position zone. While the player's character stays inside, time counts down and is shown on
 * a TextMesh turned toward the camera. Leaving resets the timer, and dropping below zero completes
 * the parent quest.
 */
using UnityEngine;

public class HoldThePos : MonoBehaviour 
{
	public float time = 0;
	private float maxTime;
	private TextMesh tm;
	private bool stay = false;

	// Use this for initialization
	void Start () 
	{
		maxTime = time;
		// Searches from the parent, so the TextMesh can sit on a sibling object.
		tm = transform.parent.GetComponentInChildren<TextMesh>();
		if(tm)
			tm.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(stay)
		{
			time-=Time.deltaTime;
			if(time < 0)
			{
				// BaseQuest is found on this object or an ancestor, so destroying its GameObject
				// also removes this component.
				GetComponentInParent<BaseQuest>().Completed(true);
			}
			if(tm){

				tm.text = string.Empty + (int)time;
				tm.transform.LookAt(Camera.main.transform);
				// After LookAt the text's forward faces the camera, which would show it mirrored;
				// the 180-degree turn makes it readable.
				tm.transform.Rotate(transform.up, 180);
			}
		}
	}

	void OnTriggerEnter(Collider c)
	{
		if(c.GetComponent<CharParameters>()!=null)
		{
			stay = true;
		}
	}

	void OnTriggerExit(Collider c)
	{
		if(c.GetComponent<CharParameters>()!=null)
		{
			// Progress is not kept across exits; re-entering starts from the full time.
			time = maxTime;
			stay = false;
			if(tm)
				tm.text = string.Empty;
		}
	}
}
