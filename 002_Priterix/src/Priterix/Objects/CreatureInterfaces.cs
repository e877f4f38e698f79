
namespace Priterix.Objects {
}
