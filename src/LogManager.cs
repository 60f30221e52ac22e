using UnityEngine;

/// <summary>
/// Writes the game's messages and events to the log.
/// </summary>
public class LogManager : MonoBehaviour
{
	public void LogScreen(string title, string message, bool isError)
	{
		Debug.Log(title + ": " + message);
	}

	public void LogEvent(string category, string action, string label, int value)
	{
		Debug.Log(category + " | " + action + " | " + label + " | " + value);
	}
}
