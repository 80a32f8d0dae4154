// Stand-in for the public "DebugConsole" script (an in-game developer console, an outside script not in
// the tree): commands registered by name. It draws nothing; the host runs a command line through
// DebugConsole.Execute.
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate object DebugCommand(params string[] args);

public class DebugConsole : MonoBehaviour
{
	static readonly Dictionary<string, DebugCommand> commands = new Dictionary<string, DebugCommand>();

	public static void RegisterCommand(string commandString, DebugCommand commandCallback)
	{
		commands[commandString.ToLowerInvariant()] = commandCallback;
	}

	// The console would show the variable's value; nothing is drawn.
	public static void RegisterWatchVar(WatchVarBase watchVar)
	{
	}

	// The console would show the game's log messages from now on; nothing is drawn.
	public static void RegisterLogCallback()
	{
	}

	// Host side: runs a command line as the console's input field would ("var 30011"): the first word
	// names the command, and the handler gets every word, the command's name first. Returns the
	// handler's result (the text the console would print).
	public static object Execute(string commandLine)
	{
		string[] args = (commandLine ?? "").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (args.Length == 0)
		{
			return null;
		}
		DebugCommand command;
		if (!commands.TryGetValue(args[0].ToLowerInvariant(), out command))
		{
			return "Command " + args[0] + " not found.";
		}
		return command(args);
	}

	// Host side: forgets every command (between tests).
	public static void Clear()
	{
		commands.Clear();
	}
}

public abstract class WatchVarBase
{
}

public class WatchVar<T> : WatchVarBase
{
	public WatchVar(string name, T value)
	{
	}
}
