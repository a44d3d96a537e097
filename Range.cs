using UnityEngine;

/// <summary>
/// A span of values from one number to another.
/// </summary>
public class Range
{
	public float from;
	public float to;

	public Range( float xFrom, float xTo ) { from = xFrom; to = xTo; }

	/// <summary>
	/// Where xValue lies in the span: 0 at from, 1 at to, beyond either end outside them.
	/// </summary>
	public float Ratio( float xValue )
	{
		return ( xValue - from ) / ( to - from );
	}

	/// <summary>
	/// The value at xRatio of the span, not clamped.
	/// </summary>
	public float Lerp( float xRatio )
	{
		return from + ( to - from ) * xRatio;
	}
}
