using UnityEngine;
using Priterix.Family;
using Priterix.LevelGeneration;
using Priterix.Enemy;
using Priterix.Morta;
using Priterix.GameManager;
using Priterix.King;
using Valrarel;
using Priterix.LevelGeneration.Parameters;
using Priterix.LevelGeneration.Merovingian;
using Priterix.UI;
using Priterix.Luna;
using Priterix.Player;
using MiniJSON;
using Priterix.Story;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.InMemory;
using Priterix.OSCustom;
using Priterix.FinalScript;
using Priterix.Physics;
using Priterix.L18n;
using Priterix.Narrative;
using Priterix.Narrative.Delta;
using Priterix.Narrative.MentalTextSaveLoad;
using Priterix.Scene;

namespace Priterix.Narrative {
}
