/*
 * Builds the main story's state machine in code and supplies its states with the cutscene assets
 * set in the inspector. Initialization creates a root state with one parallel branch and adds the
 * four story states to it. It then wires them into a single chain: Fall of Morta, Den Opening,
 * Cave, Done. The node classes keep their sequence fields private, so just before the machine sets
 * a state, hfsm_OnBeforeSettingHFSMState copies each inspector value into the matching node field
 * by reflection. The nodes and this component are therefore linked only by field name.
 */
using System;
using ZenraRen;
using Priterix.Narrative;
using UnityEngine;
using Valrarel.Utilities;
using Priterix.Home;
using Priterix.Morta;
using Priterix.GameManager;
using Priterix.Player;
using Priterix.LevelGeneration;
using Assets.SollaDor.MainStory;

public class MainStoryHFSM : HFSMComponent
{
	[SerializeField]
	private bool verbose_;
	[SerializeField]
	private SequenceAsset Fall_of_Morta_nightmare_sequence_;
	[SerializeField]
	private SequenceAsset Fall_of_Morta_intro_sequence_;
	[SerializeField]
	private SequenceAsset Fall_of_Morta_intro_john_leaving_sequence_;
	[SerializeField]
	private SequenceAsset backers_credits_sequence_;
	[SerializeField]
	private SequenceAsset Cave_wind_opening_in_den_sequence_;
	[SerializeField]
	private SequenceAsset Cave_wind_portal_active_idle_;
	[SerializeField]
	private SequenceAsset Den_Opening_den_opening_sequence_;
	
	/// <summary>
	/// These are fields rather than locals, unlike the root and Done states, because the reflection
	/// handler needs them after Initialization returns.
	/// </summary>
	private Node01_FallOfMorta Fall_of_Morta_1;
	private Node02_CompleteCaveMissionState Cave_2;
	private Assets.SollaDor.MainStory.Node01_DenOpening Den_Opening_5;
	
	protected override void Initialization()
	{
		Transform transform = this.transform;
		hfsm_ = new HFSM(transform);
		EmptyState State_ROOT =  new EmptyState();
		State_ROOT.InitializeStateBasics(transform, hfsm_, -1, "ROOT");
		State_ROOT.AddParallel();
		Fall_of_Morta_1 = new Node01_FallOfMorta();
		Fall_of_Morta_1.InitializeStateBasics(transform, hfsm_, 1, "Fall of Morta");
		// Fall of Morta is the only child added with the flag set to true, and it is also the one
		// state that no transition leads into.
		State_ROOT.AddChild(0, Fall_of_Morta_1, true);
		Cave_2 = new Node02_CompleteCaveMissionState();
		Cave_2.InitializeStateBasics(transform, hfsm_, 2, "Cave");
		State_ROOT.AddChild(0, Cave_2, false);
		EmptyState State_Done_3 =  new EmptyState();
		State_Done_3.InitializeStateBasics(transform, hfsm_, 3, "Done");
		State_ROOT.AddChild(0, State_Done_3, false);
		Den_Opening_5 = new Assets.SollaDor.MainStory.Node01_DenOpening();
		Den_Opening_5.InitializeStateBasics(transform, hfsm_, 5, "Den Opening");
		State_ROOT.AddChild(0, Den_Opening_5, false);
		// Transitions are added only after every state exists, since each one needs its target.
		// The ids 1, 2, 3 and 5 passed above are fixed per state and are not contiguous.
		Cave_2.AddTransition(new TransitionComponent(hfsm_, Cave_2, 0, null, State_Done_3));
		Den_Opening_5.AddTransition(new TransitionComponent(hfsm_, Den_Opening_5, 0, null, Cave_2));
		Fall_of_Morta_1.AddTransition(new TransitionComponent(hfsm_, Fall_of_Morta_1, 0, null, Den_Opening_5));
		State_ROOT.SetParentParallelIndex(null, 0);
		hfsm_.pRootState = State_ROOT;
		hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
	}
	
	/// <summary>
	/// Fields are looked up by string, so each name must match the private field in the node class
	/// exactly; verbose_ is pushed into all three nodes.
	/// </summary>
	void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
	{
		Type type = Fall_of_Morta_1.GetType();
		ReflectionUtility.GetField(type, "verbose_").SetValue(Fall_of_Morta_1, verbose_);
		ReflectionUtility.GetField(type, "nightmare_sequence_").SetValue(Fall_of_Morta_1, Fall_of_Morta_nightmare_sequence_);
		ReflectionUtility.GetField(type, "intro_sequence_").SetValue(Fall_of_Morta_1, Fall_of_Morta_intro_sequence_);
		ReflectionUtility.GetField(type, "intro_john_leaving_sequence_").SetValue(Fall_of_Morta_1, Fall_of_Morta_intro_john_leaving_sequence_);
		type = Cave_2.GetType();
		ReflectionUtility.GetField(type, "backers_credits_sequence_").SetValue(Cave_2, backers_credits_sequence_);
		ReflectionUtility.GetField(type, "verbose_").SetValue(Cave_2, verbose_);
		ReflectionUtility.GetField(type, "wind_opening_in_den_sequence_").SetValue(Cave_2, Cave_wind_opening_in_den_sequence_);
		ReflectionUtility.GetField(type, "wind_portal_active_idle_").SetValue(Cave_2, Cave_wind_portal_active_idle_);
		type = Den_Opening_5.GetType();
		ReflectionUtility.GetField(type, "den_opening_sequence_").SetValue(Den_Opening_5, Den_Opening_den_opening_sequence_);
		ReflectionUtility.GetField(type, "verbose_").SetValue(Den_Opening_5, verbose_);
	}
}
