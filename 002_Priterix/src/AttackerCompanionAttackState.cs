/*
 * Declares an empty public class with no base type, fields or methods.
 */
#region namespaces
using UnityEngine;

using Valrarel.Data;
using Priterix.Weapon;

using Valrarel.Utilities;

using ZenraRen;
#endregion namespaces

public class AttackerCompanionAttackState {
}
