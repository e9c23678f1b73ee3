/*
 * Claims a free minimap marker for this object while enabled and releases it when disabled or
 * destroyed.
 */
using UnityEngine;

public class IndicateObjOnMap : MonoBehaviour 
{
	private MiniMapMark mark;
	public MiniMapMark Mark
	{
		get
		{
			return mark;
		}
	}

	void OnEnable()
	{
		SetMarks();
	}

	void OnDisable()
	{
		if(mark)
			mark.target = null;
	}

	void OnDestroy()
	{
		if(mark)
			mark.target = null;
	}

	void SetMarks()
	{
		// Takes the first MiniMapMark with no target. If none is free, mark stays unchanged and no
		// new marker is claimed.
		MiniMapMark[] marks = FindObjectsOfType<MiniMapMark>();

		foreach(MiniMapMark mark in marks)
		{
			if(mark.target == null)
			{
				mark.target = transform;
				this.mark = mark;
				return;
			}
		}
	}
}
