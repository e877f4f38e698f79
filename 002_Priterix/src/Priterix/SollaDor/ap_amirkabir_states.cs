using UnityEngine;
using ZenraRen;
using Priterix.Database;
using Priterix.Morta;
using Valrarel.Handle;
using Priterix.LevelGeneration;
using Priterix.Narrative;
using Valrarel.Narrative;
using Priterix.Narrative.Utility;
using Priterix.LevelGeneration.Copenhagen;
using Valrarel.Input;
using Priterix.LevelGeneration.Smith;
using Valrarel.Events;
using Priterix.Home;
using Priterix.Utilities;

namespace Priterix.SollaDor {
}
