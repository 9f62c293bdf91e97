// The console host: plays Unity's part for the GamePlay scene. The argument (arcade or timesmash)
// sets the game type, as the main menu would; commands come one a line on standard input.
using System;

Global.Instance.gameType = args.Length > 0 && args[0] == "timesmash" ? GameType.Timesmash : GameType.Arcade;
GamePlayScene.Build();
string line;
while ((line = Console.ReadLine()) != null && GamePlayScene.Execute(line))
	Console.WriteLine(GamePlayScene.Status());
