/*
 * Subclasses HFSMComponent and overrides Initialization with an empty body, so this override adds
 * no setup.
 */
using UnityEngine;

using ZenraRen;

public class AttackerCompanionHFSM : HFSMComponent {
	protected override void Initialization() {
	}
}
