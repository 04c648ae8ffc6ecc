/*
 * The story scripting engine's entry: its console commands set story flags by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class TorvaBexFungusEngine : MonoBehaviour
{
	public class ConsoleCommands
	{
		public Dictionary<string, string> flags = new Dictionary<string, string>();

		public void SetFlag(string flag, string value)
		{
			flags[flag] = value;
		}
	}

	public static TorvaBexFungusEngine current;

	public ConsoleCommands consoleCommands = new ConsoleCommands();

	private void Awake()
	{
		current = this;
	}
}
