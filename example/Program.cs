// The start: answers the menu's quiz with the six answers on the command line and prints each
// question with the answer taken, the winner, and the scene that the loader makes active.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

if (args.Length != 6 || args.Any(a => a != "1" && a != "2"))
{
    Console.Error.WriteLine("usage: dotnet run --project example -- A1 A2 A3 A4 A5 A6   (six answers, each 1 or 2)");
    return 2;
}

var menu = new MenuScene();
int n = 0;
menu.Answer(args, (question, answer) => Console.WriteLine($"{++n}. {question}\n   -> {answer}"));
Console.WriteLine(menu.Loader.progressText.text);
Engine.Run(2.1f);
Console.WriteLine("Winner: " + menu.Winner.getID());
Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
return 0;
