// The start: builds the scene, then plays the commands typed one a line (see README) until the
// input ends or the game quits.
using System;
using UnityEngine;

int bolum = 0;
bool sifirla = false;
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--level" && i + 1 < args.Length && int.TryParse(args[i + 1], out bolum)) i++;
    else if (args[i] == "--reset") sifirla = true;
    else
    {
        Console.Error.WriteLine("usage: dotnet run --project example [--level N] [--reset] < commands");
        return 1;
    }
}
GameScene sahne = new GameScene(bolum, sifirla);
Console.WriteLine(sahne.Hud());
string satir;
while (!Application.quitRequested && (satir = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + satir);
    Console.WriteLine(sahne.Komut(satir));
}
return 0;
