/*
 * Runs the game as a console session: builds the scene, runs one frame, then reads commands until
 * input ends, echoing each one and passing it to the scene, the screen manager or the frame loop.
 * Game time moves only during that first frame and on "wait".
 */
using System;
using UnityEngine;

/// <summary>
/// Starts the game and reads the player's actions from standard input, one a line.
/// </summary>
public static class Program
{
	private const string Usage = "actions: tap NAME | touch I J ... | back | wait SECONDS";

	public static void Main()
	{
		Scene scene = Scene.Build();
		// The first frame wakes and starts every behaviour, so GameManager.Start fills the
		// category list before any command.
		Loop.Run(1f / 60f);
		Console.WriteLine(Usage);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Console.WriteLine("> " + line);
			try
			{
				if (words.Length == 2 && words[0] == "tap")
				{
					scene.Tap(words[1]);
				}
				else if (words.Length > 1 && words[0] == "touch")
				{
					// An unknown tap name or a touch position past the tiles ends in a list index
					// out of range, which the catch below turns into the usage line.
					scene.Touch(Array.ConvertAll(words[1..], int.Parse));
				}
				else if (words.Length == 1 && words[0] == "back")
				{
					scene.screenUIManager.OnGameScreenBackButtonClicked();
				}
				else if (words.Length == 2 && words[0] == "wait")
				{
					// Loop.Run rounds to whole frames: "wait 0.5" runs 30 frames of 1/60 s.
					Loop.Run(float.Parse(words[1]));
				}
				else
				{
					Console.WriteLine(Usage);
				}
			}
			catch (Exception e) when (e is FormatException || e is ArgumentOutOfRangeException)
			{
				Console.WriteLine(Usage);
			}
		}
	}
}
