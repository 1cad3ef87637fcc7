// The start: Unity loads the scene and runs the player; here the player reads typed commands.
new UnityEngine.Player(Scene.Build()).Run(System.Console.In);
