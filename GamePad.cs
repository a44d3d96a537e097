/// <summary>
/// Names for gamepad analog inputs, one- and two-axis, and buttons.
/// </summary>
public enum GamePadAnalog1D {
	Left,
	Right
}

public enum GamePadAnalog2D {
	Left,
	Right,
}

public enum GamePadButton {
	A,
	B,
	X,
	Y,
	Start,
	Back,
	Up,
	Down,
	Left,
	Right,
	ShoulderLeft,
	ShoulderRight,
	AnalogLeft,
	AnalogRight
};
