/// <summary>
/// Left, right and middle mouse buttons as enum values.
/// </summary>
public enum MouseButton {
	Left,
	Right,
	Middle
};
