using UnityEngine;
using Priterix;
using Priterix.GameManager;

namespace Priterix.Home {
}
