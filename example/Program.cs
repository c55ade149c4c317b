// The start: builds the scene, prints the screen, then reads one command a line and prints the screen
// after each.
using System;

GameScene scene = new GameScene();
Console.WriteLine(scene.Do("help"));
Console.Write(scene.Screen());
string line;
while ((line = Console.ReadLine()) != null) {
    if (line.Trim().Length > 0) Console.Write(scene.Do(line));
}
