using UnityEngine;
using Priterix.Stat;
using Priterix.Player;
using Priterix.Player.Camera;
using Priterix.Controller;
using Priterix.VisualEffect;
using Priterix.Payload;
using Priterix.Effect;
using Priterix.Damage;
using Priterix.InputHandling;
using Valrarel;
using Priterix.HUD;
using Priterix.GameManager;
using Priterix.Event;
using Priterix.LevelGeneration;
using Priterix.Container;
using Priterix.Audio;
using Priterix.Enemy;
using Priterix.Scene;
using Priterix.Loot;
using Priterix.Objects;

namespace Priterix.Player {
}
