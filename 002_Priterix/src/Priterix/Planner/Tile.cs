using UnityEngine;

namespace Priterix.Planner {
}
