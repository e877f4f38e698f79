using Priterix.Player.AI;
using Priterix.Player;
using Priterix.LevelGeneration.MapGimmick;
using Priterix.Scene;

namespace Priterix.LevelGeneration.Link {
}
