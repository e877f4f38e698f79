using Valrarel;
using Valrarel.Unity;
using Priterix.Stat;

namespace Priterix.Player {
}
