/// <summary>
/// Five touch buttons, A through E, as enum values.
/// </summary>
public enum TouchButton {
	A,B,C,D,E
};
