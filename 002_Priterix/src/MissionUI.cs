/*
 * One side-quest panel. Awake collects its slots, SetUI shows a mission's name and description
 * tinted by difficulty and keeps the mission for getMission, and assingnedMembers is read by
 * MissionManager to charge fatigue.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionUI : MonoBehaviour
{
	[HideInInspector]
	public MissionSlotUI[] slots;
	public Text MissionName;
	public Text MissionDescription;
	
	Mission mission;
	private FamilyMembers selectedMember_ = FamilyMembers.AnyOne;
	[HideInInspector]
	public List<FamilyMembers> assingnedMembers = new List<FamilyMembers>();

	
	public Mission getMission()
	{
		return mission;
	}

	void Awake()
	{
		// Finds active slots on children and on this object itself. MissionManager walks this
		// array to clear duplicate assignments.
		slots = GetComponentsInChildren<MissionSlotUI>();
	}

	public void SetUI(Mission mission)
	{
		this.MissionName.text = mission.missionName;
		this.MissionDescription.text = mission.Description;
		this.mission = mission;
		switch (mission.difficulty)
		{
			case MissionDifficulties.Easy:
				this.MissionName.color = this.MissionDescription.color = Color.green;
				break;
			case MissionDifficulties.Medium:
				this.MissionName.color = this.MissionDescription.color = Color.yellow;
				break;
			case MissionDifficulties.Hard:
				this.MissionName.color = this.MissionDescription.color = Color.red;
				break;
			// Any other difficulty leaves the text colours as they were.
			default:
				break;
		}
	}
}
