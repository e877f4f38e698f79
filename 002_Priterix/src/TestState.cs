/*
 * A state whose lifecycle overrides do nothing; it only carries attributed fields, two marked
 * MementoField and one ExposeField. SetVal writes fixed values to the memento fields, and ShowVal
 * logs them, printing 998 ==> 899 after SetVal.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Data;

public class TestState : State {
	[MementoField]
	private int int_savable_value_;
	[MementoField]
	private string string_savable_value_;
	[ExposeField()]
	private int int_value_;

	public void SetVal() {
		int_savable_value_ = 998;
		string_savable_value_ = "899";
	}

	public void ShowVal() {
		Debug.Log(int_savable_value_ + " ==> " + string_savable_value_);
	}

	public override void CheckNotification(object sender, params object[] notification_parameters) {
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters) {
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters) {
	}

	protected override void LateUpdate() {
	}

	protected override void Update() {
	}
}
