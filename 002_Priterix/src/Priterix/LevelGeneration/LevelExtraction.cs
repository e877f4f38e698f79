using UnityEngine;
using Priterix.VFX;


namespace Priterix.LevelGeneration {
}
