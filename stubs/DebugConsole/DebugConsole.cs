// Stand-in for the public "DebugConsole" script (an in-game developer console, an outside script not in
// the tree): commands and watched variables registered by name. It draws nothing; the host runs a
// command line through DebugConsole.Execute.
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate object DebugCommand(params string[] args);

public class DebugConsole : MonoBehaviour
{
	static readonly Dictionary<string, DebugCommand> commands = new Dictionary<string, DebugCommand>();
	static readonly Dictionary<string, WatchVarBase> watchVars = new Dictionary<string, WatchVarBase>();
	static readonly List<string> messages = new List<string>();

	public static bool IsLogCallbackRegistered { get; private set; }

	public static IList<string> Messages { get { return messages.AsReadOnly(); } }

	public static void RegisterCommand(string commandString, DebugCommand commandCallback)
	{
		commands[commandString.ToLowerInvariant()] = commandCallback;
	}

	public static void RegisterWatchVar(WatchVarBase watchVar)
	{
		watchVars[watchVar.Name] = watchVar;
	}

	public static WatchVarBase GetWatchVar(string name)
	{
		WatchVarBase watchVar;
		return watchVars.TryGetValue(name, out watchVar) ? watchVar : null;
	}

	// The console shows the game's log messages from now on.
	public static void RegisterLogCallback()
	{
		IsLogCallbackRegistered = true;
	}

	static void Log(object message)
	{
		messages.Add(message == null ? "Null" : message.ToString());
	}

	// Host side: runs a command line as the console's input field would ("var 30011"): the first word
	// names the command, and the handler gets every word, the command's name first. Returns the
	// handler's result, which the console also logs.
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
			string error = "Command " + args[0] + " not found.";
			Log(error);
			return error;
		}
		Log("> " + commandLine);
		object result = command(args);
		if (result != null)
		{
			Log(result);
		}
		return result;
	}

	// Host side: forgets every command, watched variable and message (between tests).
	public static void Clear()
	{
		commands.Clear();
		watchVars.Clear();
		messages.Clear();
		IsLogCallbackRegistered = false;
	}
}

public abstract class WatchVarBase
{
	public string Name { get; private set; }

	protected WatchVarBase(string name)
	{
		Name = name;
	}

	public abstract object ObjValue { get; }

	public override string ToString()
	{
		return Name + ": " + ObjValue;
	}
}

public class WatchVar<T> : WatchVarBase
{
	public T Value;

	public WatchVar(string name) : base(name)
	{
	}

	public WatchVar(string name, T value) : base(name)
	{
		Value = value;
	}

	public override object ObjValue { get { return Value; } }
}
