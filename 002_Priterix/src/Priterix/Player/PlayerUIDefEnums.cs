using Valrarel;
using Priterix.Stat;

namespace Priterix.Player {
}
