namespace Priterix.Player {
}
