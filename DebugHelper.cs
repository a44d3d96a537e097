using UnityEngine;

public class DebugHelper {

	/// <summary>
	/// Writes a message to the Unity log, only if enabled in Debug class
	/// </summary>
	/// <param name="xMessage">
	/// A <see cref="System.String"/>
	/// </param>
	public static void Log(string xMessage) {
		// The caller still builds the message when logging is off.
		if (Game.DEBUG) Debug.Log(xMessage);
	}
}
