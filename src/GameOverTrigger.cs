/*
 * Water volume that relays entry and exit as messages to the collider's object and its parents;
 * objects without a handler are skipped silently.
 */
using UnityEngine;

public class GameOverTrigger : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		other.SendMessageUpwards("OnEnterInWater", SendMessageOptions.DontRequireReceiver);
	}
	void OnTriggerExit(Collider other)
	{
		other.SendMessageUpwards("OnExitFromWater", SendMessageOptions.DontRequireReceiver);
	}
}
