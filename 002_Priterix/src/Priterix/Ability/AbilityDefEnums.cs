using Valrarel;
using Valrarel.Data;

namespace Priterix.Ability {
}
