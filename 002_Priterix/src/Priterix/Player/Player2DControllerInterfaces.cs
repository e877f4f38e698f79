using UnityEngine;
using Priterix.InputHandling;
using Priterix.Controller;
using Valrarel;

namespace Priterix.Player {
}
