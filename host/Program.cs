// Starts the game and reads the commands, one a line, until input ends or the game quits:
// click X Y, touch [X Y ...], wait S, enter TAG, exit TAG, speed X Y Z, screen, prefs.
using System;
using System.Linq;

Game game = new Game(args, Console.WriteLine);
string line;
while (!game.Quit && (line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	try
	{
		float[] numbers = words[0] == "enter" || words[0] == "exit" ? null : words.Skip(1).Select(float.Parse).ToArray();
		switch (words[0])
		{
			case "click": game.Click(numbers[0], numbers[1]); break;
			case "touch": game.Touch(numbers); break;
			case "wait": game.Wait(numbers[0]); break;
			case "enter": game.Enter(words[1]); break;
			case "exit": game.Exit(words[1]); break;
			case "speed": game.Speed(numbers[0], numbers[1], numbers[2]); break;
			case "screen": Console.WriteLine(string.Join(Environment.NewLine, game.Screen())); break;
			case "prefs": Console.WriteLine(string.Join(Environment.NewLine, game.Prefs())); break;
			default: Console.WriteLine("Unknown command: " + words[0]); break;
		}
	}
	catch (Exception e)
	{
		Console.WriteLine("Error: " + e.Message);
	}
}
