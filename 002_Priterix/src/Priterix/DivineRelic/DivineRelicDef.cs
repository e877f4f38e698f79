using Priterix.Stat;

namespace Priterix.DivineRelic {
}
