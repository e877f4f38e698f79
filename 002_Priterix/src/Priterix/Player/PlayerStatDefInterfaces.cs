using UnityEngine;
using Valrarel;

namespace Priterix.Player {
}
