using Priterix.GameManager;
using Priterix.Player;

namespace Priterix.LevelGeneration.Parameters {
}
