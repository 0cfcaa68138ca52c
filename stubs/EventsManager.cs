/*
 * Stand-in for the analytics service. It keeps every event it is given and prints it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventsManager
{
	public static List<string> events = new List<string>();

	public static void LogEvent(string name)
	{
		events.Add(name);
		Debug.Log("Analytics stand-in: " + name);
	}

	public static void LogEventWithParams(string name, string jsonParams)
	{
		events.Add(name + " " + jsonParams);
		Debug.Log("Analytics stand-in: " + name + " " + jsonParams);
	}
}
