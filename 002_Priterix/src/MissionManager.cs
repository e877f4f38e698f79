/*
 * Drives a turn on the mission board. It deals three distinct side quests into the panels, tracks
 * the selected family member and applies mood changes when the turn ends. UpdateMoods charges the
 * main runner, the sidekick and each side-quest member the fatigue set for their slot or
 * difficulty. It gives restGain to everyone left, clamps each mood to -100..100, tells
 * HomeSweetHome to redraw and deals new side quests. RemoveAssignedPlayerFromOtherSlots clicks a
 * member out of every other slot they hold.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Priterix.Stat;
using Valrarel.Data;
using Priterix.Utilities;

public class MissionManager : MonoBehaviour
{
	
	private static MissionManager instance_;
	/// <summary>
	/// AnyOne stands for no member, the same value an empty slot holds in the checks below.
	/// </summary>
	private FamilyMembers selectedMember_ = FamilyMembers.AnyOne;


	public static MissionManager Instance
	{
		get
		{
			return instance_;
		}
	}

	public List<Mission> DungeonSideMissions;
	[HideInInspector]
	public List<Mission> ActiveSideQuest;

	public MissionSlotUI MainRunUI;
	public MissionSlotUI MainRunSideKickUI;

	public int MainRunFatigue;
	public int SideKickFatigue;
	public int EasySideQuestFatigue;
	public int NormalSideQuestFatigue;
	public int HardSideQuestFatigue;
	public int restGain;

	/// <summary>
	/// createSideQuests writes to missionUIs[0] through [2], so at least three panels must be
	/// assigned.
	/// </summary>
	public MissionUI[] missionUIs = new MissionUI[3];
	public PlayerSelectionUI[] playerSelectionUIs = new PlayerSelectionUI[6];
	public FamilyMembers selectedFamilyMember
	{
		get
		{
			return selectedMember_;
		}
		set
		{
			// On a change, every selector other than the new member's is told it is deselected
			// before the new value is stored.
			if (selectedMember_ != value)
			{
				for (int i = 0; i < this.playerSelectionUIs.Length; i++)
				{
					if (playerSelectionUIs[i].relativeMember != value)
					{
						playerSelectionUIs[i].OnDeselected();
					}
				}
				selectedMember_ = value;
			}
		}
	}


	// Use this for initialization
	void Awake()
	{
		instance_ = this;
	}

	void Start()
	{
		
	}

	public void createSideQuests()
	{
		ActiveSideQuest = new List<Mission>();
		// A pick already in the list is redrawn until a new one appears, so DungeonSideMissions
		// needs at least three distinct entries for the loop to end. An empty list makes the index
		// throw.
		int random = UnityEngine.Random.Range(0, DungeonSideMissions.Count);
		for (int i = 0; i < 3; i++)
		{
			while (ActiveSideQuest.Contains(DungeonSideMissions[random]))
			{
				random = UnityEngine.Random.Range(0, DungeonSideMissions.Count);
			}
			ActiveSideQuest.Add(DungeonSideMissions[random]);
			missionUIs[i].SetUI(DungeonSideMissions[random]);
		}
	}

	public void Run()
	{
		if (this.MainRunUI.assignedMember == FamilyMembers.AnyOne)
			return;

	}

	public void UpdateMoods()
	{
		// With no main runner, no mood changes: the turn only refreshes the displays after 0.2 s
		// and deals new side quests.
		if (this.MainRunUI.assignedMember == FamilyMembers.AnyOne)
		{
			StartCoroutine(StartMoodUpdates(0.2f));
			createSideQuests();
			return;
		}

		// Starts with all six members; each member given a job below is removed, and whoever
		// remains counts as resting.
		List<FamilyMembers> restingList = new List<FamilyMembers>()
		{
			FamilyMembers.Joey,
			FamilyMembers.John,
			FamilyMembers.Kevin,
			FamilyMembers.Linda,
			FamilyMembers.Lucy,
			FamilyMembers.Mark
		};

		FamilyMembers MainMember = this.MainRunUI.assignedMember;
		// Slot members are converted to the stat system's character enum to fetch each member's
		// Mood stat.
		Priterix.Player.PlayerCharacterEnum MainCharacter = EnumUtility.ToPlayerCharacterEnum(MainMember);
		StatAssetBase stat = StatStaticDataContainer.sSingleton.GetPlayerStat(MainCharacter, StatEnum.Mood);
		// Mood stats must be SerializableStatAsset, or the as-cast yields null. The clamp runs
		// after the add: a mood of 95 with MainRunFatigue 10 becomes 105 and is then set to 100.
		SerializableStatAsset SSA = stat as SerializableStatAsset;
		SSA.AddValue(MainRunFatigue);
		if (SSA.GetValue() > 100)
		{
			SSA.SetValue(100);
		}
		else if (SSA.GetValue() < -100)
		{
			SSA.SetValue(-100);
		}
		restingList.Remove(this.MainRunUI.assignedMember);

		// The sidekick is optional and is charged only when assigned.
		if (this.MainRunSideKickUI.assignedMember != FamilyMembers.AnyOne)
		{
			SSA = StatStaticDataContainer.sSingleton.
				GetPlayerStat(EnumUtility.ToPlayerCharacterEnum(this.MainRunSideKickUI.assignedMember), StatEnum.Mood)
				as SerializableStatAsset;
			SSA.AddValue(SideKickFatigue);
			if (SSA.GetValue() > 100)
			{
				SSA.SetValue(100);
			}
			else if (SSA.GetValue() < -100)
			{
				SSA.SetValue(-100);
			}
			restingList.Remove(this.MainRunSideKickUI.assignedMember);
		}
		
		for (int i = 0; i < missionUIs.Length; i++)
		{
			for (int k = 0; k < missionUIs[i].assingnedMembers.Count; k++)
			{
				// Fatigue follows the panel's mission difficulty. Any other difficulty charges
				// nothing, but the member is still taken off the resting list.
				switch (missionUIs[i].getMission().difficulty)
				{
					case MissionDifficulties.Easy:
						{
							SSA = StatStaticDataContainer.sSingleton.
								GetPlayerStat(EnumUtility.ToPlayerCharacterEnum(missionUIs[i].assingnedMembers[k]), StatEnum.Mood)
							as SerializableStatAsset;
							SSA.AddValue(this.EasySideQuestFatigue);
							if (SSA.GetValue() > 100)
							{
								SSA.SetValue(100);
							}
							else if (SSA.GetValue() < -100)
							{
								SSA.SetValue(-100);
							}
						}
						break;
					case MissionDifficulties.Medium:
						{
							SSA = StatStaticDataContainer.sSingleton.
								GetPlayerStat(EnumUtility.ToPlayerCharacterEnum(missionUIs[i].assingnedMembers[k]), StatEnum.Mood)
							as SerializableStatAsset;
							SSA.AddValue(this.NormalSideQuestFatigue);
							if (SSA.GetValue() > 100)
							{
								SSA.SetValue(100);
							}
							else if (SSA.GetValue() < -100)
							{
								SSA.SetValue(-100);
							}
						}
						break;
					case MissionDifficulties.Hard:
						{
							SSA = StatStaticDataContainer.sSingleton.
								GetPlayerStat(EnumUtility.ToPlayerCharacterEnum(missionUIs[i].assingnedMembers[k]), StatEnum.Mood)
							as SerializableStatAsset;
							SSA.AddValue(this.HardSideQuestFatigue);
							if (SSA.GetValue() > 100)
							{
								SSA.SetValue(100);
							}
							else if (SSA.GetValue() < -100)
							{
								SSA.SetValue(-100);
							}
						}
						break;
					default:
						break;
				}
				restingList.Remove(this.missionUIs[i].assingnedMembers[k]);
			}
		}

		// Members with no slot this turn gain restGain, clamped the same way.
		for (int i = 0; i < restingList.Count; i++)
		{
			SSA = StatStaticDataContainer.sSingleton.
						GetPlayerStat(EnumUtility.ToPlayerCharacterEnum(restingList[i]), StatEnum.Mood)
					as SerializableStatAsset;
			SSA.AddValue(restGain);
			if (SSA.GetValue() > 100)
			{
				SSA.SetValue(100);
			}
			else if (SSA.GetValue() < -100)
			{
				SSA.SetValue(-100);
			}
		}

		// The refresh is immediate here, while the no-runner branch waits 0.2 s.
		HomeSweetHome.Instance_.UpdateMoodes();
		createSideQuests();
	}

	/// <summary>
	/// Every slot other than AssignedSlot that holds the same member gets OnClick: the main slot,
	/// the sidekick slot and every panel slot. If AssignedSlot holds AnyOne, every other empty slot
	/// matches and is clicked too.
	/// </summary>
	public void RemoveAssignedPlayerFromOtherSlots(MissionSlotUI AssignedSlot)
	{
		if (MainRunUI != AssignedSlot)
			if (MainRunUI.assignedMember == AssignedSlot.assignedMember)
				MainRunUI.OnClick();
		if (MainRunSideKickUI != AssignedSlot)
			if (MainRunSideKickUI.assignedMember == AssignedSlot.assignedMember)
				MainRunSideKickUI.OnClick();
		for (int i = 0; i < missionUIs.Length; i++)
		{
			var u = missionUIs[i];
			for (int k = 0; k < u.slots.Length; k++)
			{
				if (u.slots[k] != AssignedSlot)
				{
					if (u.slots[k].assignedMember == AssignedSlot.assignedMember)
					{
						u.slots[k].OnClick();
					}
				}
			}
		}
	}

	/// <summary>
	/// Waits delay seconds, then asks HomeSweetHome to raise MoodsChanged.
	/// </summary>
	IEnumerator StartMoodUpdates(float delay)
	{
		yield return new WaitForSeconds(delay);
		HomeSweetHome.Instance_.UpdateMoodes();
	}
}
