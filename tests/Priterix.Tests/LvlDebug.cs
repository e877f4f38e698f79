namespace Priterix.Tests
{
	public static class LvlDebug
	{
		[System.Runtime.CompilerServices.ModuleInitializer]
		public static void Init()
		{
			var w = new System.IO.StreamWriter("/tmp/lvl-console.txt", true) { AutoFlush = true };
			System.Console.SetOut(w);
		}
	}
}
