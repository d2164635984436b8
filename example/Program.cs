// The host program: Unity would start the player at the first scene and run its frame loop; here the host
// builds the scenes, starts at MainMenu and runs the typed commands from standard input (see Commands.cs)
// until the input ends or a line says `quit`.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.LoadScene("MainMenu");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit")
			{
				break;
			}
			Commands.Run(line);
		}
	}
}
