using UnityEngine;
using Priterix.Controller;
using Valrarel;
using Valrarel.Unity;

namespace Priterix.Player {
}
