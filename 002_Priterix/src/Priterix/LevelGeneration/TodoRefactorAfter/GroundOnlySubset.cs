using Valrarel;
using UnityEngine;
using Priterix.LevelGeneration.Environment;
using Priterix.LevelGeneration.LightPriterixInternal;
using Priterix.VFX;

namespace Priterix.LevelGeneration.TodoRefactorAfter {
}
