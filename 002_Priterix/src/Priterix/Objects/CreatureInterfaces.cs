using Priterix.Controller;
using Valrarel.Unity;
using Priterix.Audio;

namespace Priterix.Objects {
}
