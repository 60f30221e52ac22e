using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, on a prefs file of its own, and types commands to it.
/// </summary>
public class Game
{
	public static string claimedToday = "dofl=" + DateTime.Now + "\nnudb=1\n";
	private static FieldInfo[] statics = typeof(S).GetFields().Concat(typeof(UM_GameServiceManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic)).ToArray();
	private static object[] initial = statics.Select(field => field.GetValue(null)).ToArray();
	public Host host;
	public string file = Path.GetTempFileName();
	private StringWriter output = new StringWriter();

	public Game(string prefs = null, Action setup = null)
	{
		File.WriteAllText(file, prefs ?? claimedToday);
		Start(setup);
	}

	/// <summary>
	/// A new start on the same prefs file, with the static state as a new process has it.
	/// </summary>
	public void Start(Action setup = null)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
		for (int i = 0; i < statics.Length; i++)
		{
			statics[i].SetValue(null, initial[i] is Array array ? array.Clone() : initial[i]);
		}
		SA_Singleton<UM_GameServiceManager>.instance = new UM_GameServiceManager();
		Application.isQuit = false;
		setup?.Invoke();
		host = new Host(output);
	}

	public T Get<T>() where T : MonoBehaviour
	{
		return host.Get<T>();
	}

	public string Type(params string[] commands)
	{
		int start = output.ToString().Length;
		foreach (string command in commands)
		{
			host.Command(command);
		}
		return output.ToString().Substring(start);
	}

	public Box Front()
	{
		MoveBox moveBox = Get<MoveBox>();
		return moveBox.lista[moveBox.indexFirstBox];
	}

	/// <summary>
	/// Strikes the piece at the anvil with its own tool, or with the other one.
	/// </summary>
	public string Strike(bool rightTool = true)
	{
		bool pliers = (Front().type == BoxType.blue) == rightTool;
		return Type("key " + (pliers ? "RightArrow" : "LeftArrow"), "wait 0.3");
	}

	/// <summary>
	/// Starts a round (from the menu), strikes right the given number of times, then wrong, and waits for the result.
	/// </summary>
	public string PlayToResult(int strikes, string start = "call GUIManager.ShowMenu false")
	{
		string shown = Type(start, "wait 4.5");
		for (int i = 0; i < strikes; i++)
		{
			shown += Strike();
		}
		return shown + Strike(false) + Type("wait 6");
	}
}
