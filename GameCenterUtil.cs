/*
 * Forwards achievement reporting and display to GameCenter, and logs whether each report
 * succeeded.
 */
using UnityEngine;

public static class GameCenterUtil {
	public static bool initialized = false;
	
	public static void Initialize() {
		if (initialized) return;
		// Only the flag is set; no other setup happens here.
		initialized = true;
	}
	
	public static void SaveAchievement(string id) {
		// The outcome arrives later through OnSaveAchievement.
		GameCenter.ReportAchievement(id, OnSaveAchievement);
	}
	
	public static void ShowAchievements() {
		GameCenter.ShowAchievements();
	}
	
	private static void OnResetAchievements(bool success)
    {
		if (success) Debug.Log("Achievements Reseted");
	}
	
	private static void OnSaveAchievement(bool success)
    {
        if (success)
        {
			Debug.Log("Achievement Saved");
        }
        else
        {
            Debug.Log("Achievement Failed to Save");
        }
	}
}
