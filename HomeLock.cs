using UnityEngine;

/// <summary>
/// Represents one single padlock in the home scene 3D objects.
/// </summary>
public class HomeLock : MonoBehaviour
{
	#region PROPERTIES

	// Values for sin wave motion
	private float _ratio;
	private float _distance;
	private float _speed;

	// Temporals
	private Vector3 _position;

	// State
	private bool _moving;
	private float _initialY;

	#endregion

	#region METHODS

	/// <summary>
	/// Initialize the sin wave values for the source 3D object.
	/// </summary>
	public void Start()
	{
		_ratio = 0;
		// The wave amplitude is 1/_distance, so 28 to 36 gives a bob of about 0.028 to 0.036
		// units.
		_distance = 28 + Random.value * 8;
		// Degrees added per frame. At 1.5 to 3 degrees, one full wave takes 240 to 120 frames, so
		// the speed depends on frame rate.
		_speed = 1.5f + Random.value * 1.5f;
		_moving = false;
	}

	/// <summary>
	/// Moves the padlock up and down following a sin wave pattern when active..
	/// </summary>
	public void Update()
	{
		if (!_moving) return;

		_position = transform.position;		
				
		_ratio += _speed;
		// Wrapping keeps the angle in the 0 to 360 range.
		_ratio = _ratio % 360;
		_position.y = _initialY + Mathf.Sin(_ratio * 3.1415f/ 180) / _distance;  
		
		transform.position = _position;
	}

	/// <summary>
	/// Starts the movement of the padlock.
	/// </summary>
	public void StartMove()
	{
		// The guard stops a second call from capturing a mid-wave height as the new base.
		if (_moving) return;

		_ratio = 0;
		_initialY = transform.position.y;
		_moving = true;
	}

	/// <summary>
	/// Stops the movement of the padlock.
	/// </summary>
	public void StopMove()
	{
		// The lock stays where it is. The next StartMove takes that height as the new base.
		_moving = false;
	}

	#endregion
}
