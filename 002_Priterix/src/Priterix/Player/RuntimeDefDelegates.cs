using Priterix.Stat;
using Priterix.LevelGeneration;
using Priterix.Player;

#pragma warning disable 1587
namespace Priterix.Player {
}
