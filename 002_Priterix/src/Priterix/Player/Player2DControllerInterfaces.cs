using UnityEngine;
using Priterix.InputHandling;
using Valrarel;

namespace Priterix.Player {
}
