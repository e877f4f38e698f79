using UnityEngine;
using ZenraRen;
using Priterix.Morta;
using Valrarel.Handle;
using Priterix.LevelGeneration;
using Priterix.Narrative;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Smith;
using Valrarel.Events;
using Priterix.Home;
using Priterix.Utilities;

namespace Priterix.SollaDor {
}
