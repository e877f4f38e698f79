using UnityEngine;
using Valrarel;
using Priterix.Player;
using Priterix.Enemy;
using Priterix.App;
using Priterix.LevelGeneration.Merovingian;
using Priterix.Stat;
using Priterix.GameManager;
using Priterix.Audio;
using Priterix.Narrative;
using Priterix.Narrative.MentalTextSaveLoad;
using Priterix.Scene;
using Priterix.Morta;
using Priterix.Story;
using Priterix.Consumable;

namespace Priterix.LevelGeneration {
}
