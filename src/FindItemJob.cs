/*
 * Pickup trigger for find-item quests. When the player's character enters, it sets the grenade or
 * molotov count. It then hands over to the next pickup in a chain, or completes the parent quest
 * if there is none.
 */
using UnityEngine;

public class FindItemJob : MonoBehaviour
{
	public enum TYPE_ITEM
	{
		NONE,
		MOLOTOV,
		GRENADES
	}

	public TYPE_ITEM typeItem;
	public int itemCount = 10;
	public GameObject next_obj;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	void OnTriggerEnter(Collider c)
	{
		if(c.GetComponent<CharParameters>() != null)
		{
			if(typeItem == TYPE_ITEM.GRENADES)
			{
				// Assigns rather than adds, so itemCount replaces whatever the player held.
				CharParameters.inst.InventarGrenades = itemCount;
			}
			else if(typeItem == TYPE_ITEM.MOLOTOV)
			{
				CharParameters.inst.InventarMolotov = itemCount;
			}

			if(next_obj)
			{
				// Activating next_obj passes the chain on; only a pickup without next_obj
				// completes the quest.
				gameObject.SetActive(false);
				next_obj.SetActive(true);
			}
			else
			{
				GetComponentInParent<BaseQuest>().Completed(true);
			}
				
		}
	}
}
