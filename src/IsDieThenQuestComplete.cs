/*
 * Completes the current quest successfully when this object's CharLife or CarLife reaches zero
 * health, then hides its map marker and disables itself.
 */
using UnityEngine;

[RequireComponent(typeof(CharLife))]
public class IsDieThenQuestComplete : MonoBehaviour 
{
	CharLife charLife;
	CarLife carLife;
	IndicateObjOnMap indicateObjOnMap;

	void Awake()
	{
		charLife = GetComponent<CharLife>();
		carLife = GetComponent<CarLife>();
		indicateObjOnMap = GetComponent<IndicateObjOnMap>();
	}

	/// <summary>
	/// Nothing polls this each frame; it runs only when invoked by name, unlike the Update check in
	/// IsDieThenQuestFail.
	/// </summary>
	void OnDamge()
	{
		if(charLife && charLife.lifes <= 0)
		{
			GTAQuestSystem.inst.curQuest.Completed(true);

			if(indicateObjOnMap)
				indicateObjOnMap.enabled = false;

			enabled = false;
		}

        if (carLife && carLife.Lifes <= 0)
        {
            GTAQuestSystem.inst.curQuest.Completed(true);

            if (indicateObjOnMap)
                indicateObjOnMap.enabled = false;

            enabled = false;
        }
    }
}
