#region namespaces
using UnityEngine;

using Valrarel.Data;
using Priterix.Weapon;

using Valrarel.Utilities;

using ZenraRen;
using Valrarel.Utilities.Debug;
#endregion namespaces

public class AttackerCompanionAttackState {
}
