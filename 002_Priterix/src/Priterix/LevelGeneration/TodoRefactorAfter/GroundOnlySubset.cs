using Valrarel;
using UnityEngine;
using Priterix.LevelGeneration.Environment;
using Priterix.VFX;

namespace Priterix.LevelGeneration.TodoRefactorAfter {
}
