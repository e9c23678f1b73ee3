/*
 * Leave-the-area job: when a collider exits this trigger, the parent quest completes successfully
 * if the collider belongs to the player on foot or to the car the RCC camera follows.
 */
using UnityEngine;


public class LiveAreaJob : MonoBehaviour
{
	public bool startCenterInPlayerPos = false;

    void Start()
    {
		// Centers the area on the main camera's position rather than on the character.
		if(startCenterInPlayerPos)
			transform.position = Camera.main.transform.position;
	}

    void OnTriggerExit(Collider c)
    {
        // Counts only while ThirdPersonUserControl on the collider's root is enabled, meaning the
        // player controls the character on foot.
        if (c.transform.root.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>() != null && c.transform.root.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().enabled)
            GetComponentInParent<BaseQuest>().Completed(true);

        // Compares instance IDs of the camera's playerCar and the exiting collider's root, so only
        // the followed car triggers completion.
        if (Camera.main.transform.root.GetComponent<RCC_Camera>() != null && Camera.main.transform.root.GetComponent<RCC_Camera>().enabled && Camera.main.transform.root.GetComponent<RCC_Camera>().playerCar != null && Camera.main.transform.root.GetComponent<RCC_Camera>().playerCar.GetInstanceID() == c.transform.root.GetInstanceID())
            GetComponentInParent<BaseQuest>().Completed(true);
    }
}
