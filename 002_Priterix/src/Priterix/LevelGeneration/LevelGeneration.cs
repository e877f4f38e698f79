using UnityEngine;
using Priterix.GameManager;
using Priterix.Scene;
using Valrarel;
using Priterix.Player;
using Priterix.Stat;
using Priterix.LevelGeneration.Merovingian;
using Priterix.Loot;
using Priterix.Story;
using Priterix.Narrative;
using Priterix.App;
using Valrarel.Quit;
using Priterix.RichText;
using Priterix.King;
using Priterix.Enemy;
using Priterix.AI;
using Priterix.Time;

namespace Priterix.LevelGeneration {
}
