using Priterix.Player.AI;
using Priterix.Player;

namespace Priterix.LevelGeneration.Link {
}
