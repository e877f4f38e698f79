using Valrarel.Quit;
using Priterix.Scene;
using Priterix.GameManager;
using Priterix.Story;
using Priterix.Player;
using Priterix.RichText;
using Priterix.App;

namespace Priterix.LevelGeneration.Parameters {
}
