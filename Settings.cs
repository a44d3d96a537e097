/*
 * Holds app settings as public static fields, each starting at its private default: both volumes
 * at 0.5, particles on and arrows off.
 */
using UnityEngine;

/// <summary>
/// Reads and writes app settings.
/// </summary>
public class Settings
{
	#region Constants 
	
	private const float _DEFAULT_MUSIC_VOLUME		= 0.5f;
	private const float _DEFAULT_EFFECTS_VOLUME		= 0.5f;
	private const bool	_DEFAULT_PARTICLES_OPTION	= true;
	private const bool	_DEFAULT_ARROWS_OPTION		= false;
	
	#endregion
	
	#region Declarations
	
	/// <summary>
	/// Static, so every reader shares one set of values.
	/// </summary>
	public static float musicVolume 	= _DEFAULT_MUSIC_VOLUME;
	public static float effectsVolume 	= _DEFAULT_EFFECTS_VOLUME;
	public static bool particlesUse 	= _DEFAULT_PARTICLES_OPTION;
	public static bool arrowsShow		= _DEFAULT_ARROWS_OPTION;
	
	#endregion
	
	#region Methods
	
	public static void Init() { }
	
	private static void Load() { }
	
	public static void Save() { }
	
	#endregion
}
