using UnityEngine;

/// <summary>
/// Generic interface to register for Touch events
/// </summary>
public interface ITouchable
{
	/// <summary>
	/// Returns the Object of which touches are being monitored
	/// </summary>
	/// <returns>
	/// A <see cref="GameObject"/>
	/// </returns>
	GameObject TouchableGameObject();
	
    /// <summary>
    /// These callbacks take no arguments, so any touch data must be fetched by the implementer.
    /// </summary>
    void Event_Touch_Down();

    void Event_Touch_Over();

    void Event_Touch_Out();
    
    void Event_Touch_Up();
}
