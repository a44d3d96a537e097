/*
 * Sends page views and events through the shared analytics helper under a fixed id prefix, once
 * Initialize has configured it a single time.
 */
using UnityEngine;

public static class GAUtil {
	public static bool initialized = false;
	
	private static string id = "zen3_google";
	
	public static void Initialize() {
		if (initialized) return;
		initialized = true;
		GoogleAnalyticsHelper.Instance.Settings("UA-00000000-0", "http://www.studio.example/zen3/");
	}
	
    public static void TrackPage(string page) {
		GoogleAnalyticsHelper.Instance.LogPage(id + "/" + page);
    }
	
    public static void TrackEvent(string action, string label, int value) {
		GoogleAnalyticsHelper.Instance.LogEvent(id, id, action, label, value);
    }
	
	public static string FormatLevel(int level) {
		// Shifts the level to one-based and pads it to two digits, so 0 gives "01" and 9 gives
		// "10".
		level++;
		return level > 9 ? level.ToString() : "0" + level.ToString();
	}
}
