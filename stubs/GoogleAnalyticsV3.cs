// Stand-in for the Google Analytics plugin: LogEvent prints the event.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogEvent(string category, string action, string label, long value) {
		Console.WriteLine("[analytics] " + category + " / " + action + " / " + label + " / " + value);
	}
}
