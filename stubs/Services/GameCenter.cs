// Stand-in for Game Center achievements (the phone platform's achievement service), written from
// this project's callers (GameCenterUtil). A reported achievement id is recorded, once, in the
// order first reported, and the report answers success; showing the achievements prints the
// recorded list on one line.
using System;
using System.Collections.Generic;

public static class GameCenter
{
	static readonly List<string> achievements = new List<string>();

	/// <summary>Records the achievement and answers through onDone.</summary>
	public static void ReportAchievement(string id, Action<bool> onDone)
	{
		if (!achievements.Contains(id)) achievements.Add(id);
		onDone(true);
	}

	/// <summary>Prints the recorded achievements: "achievements: id1, id2".</summary>
	public static void ShowAchievements()
	{
		Console.WriteLine("achievements: " + string.Join(", ", achievements));
	}
}
