using UnityEngine;

/// <summary>
/// Represents the home scene state.
/// </summary>
public static class HomeInfo
{
	/// <summary>
	/// Home scene state that persists across scene loads because it is static.
	/// </summary>
	public static HomeState state = HomeState.Season;
	/// <summary>
	/// Name of a season just unlocked ("Summer", "Fall" or "Winter"). CheckLocked keeps that season
	/// locked so the unlock animation can play.
	/// </summary>
	public static string seasonUnlocked = string.Empty;
}
