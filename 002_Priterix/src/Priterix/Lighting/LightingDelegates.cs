namespace Priterix.Lighting {
}
