// Stand-in for the Google Analytics V3 plug-in: not the service; it records each event and prints it.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	// Host: every event logged, as "category / action / label / value".
	public static List<string> events = new List<string>();

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		string e = eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value;
		events.Add(e);
		Debug.Log("[Analytics] " + e);
	}
}
