/*
 * Converts byte colours to Unity colours and turns red, yellow and blue amounts into RGB. Each
 * RYB_ channel method blends eight fixed corner values of a colour cube with CubicInt, and
 * RYBToRGB joins the three channels into an opaque colour.
 */
using UnityEngine;

public class ColorHelper {

	public static Color RGBA(byte pR, byte pG, byte pB, byte pA) {
		return new Color(pR / 255.0f, pG / 255.0f, pB / 255.0f, pA / 255.0f);
	}
	
	public static Color Tint(byte pR, byte pG, byte pB, byte pA) {
		// Every channel, alpha included, is halved before conversion, so 200 becomes 100 and then
		// about 0.392.
		return ColorHelper.RGBA((byte)(pR*0.5f), (byte)(pG*0.5f), (byte)(pB*0.5f), (byte)(pA*0.5f));
	}
	
	private static float CubicInt(float t, float A, float B)	{
		// Smoothstep weight: t of 0 gives A, 1 gives B and 0.5 the midpoint, with the curve
		// flattening near both ends.
		float vWeight	= t * t * (3.0f - 2.0f * t);
		
		return A + vWeight * (B -A);
	}
	
	public static float RYB_R(float pR, float pY, float pB) {
		// The blend runs along blue first, then yellow, then red; with all three inputs at 0 each
		// channel returns its first corner value of 1, so zero input yields white.
		float x0 = CubicInt(pB, 1.0f, 0.163f);
		float x1 = CubicInt(pB, 1.0f, 0.0f);
		float x2 = CubicInt(pB, 1.0f, 0.5f);
		float x3 = CubicInt(pB, 1.0f, 0.2f);
		
		float y0 = CubicInt(pY, x0, x1);
		float y1 = CubicInt(pY, x2, x3);
		
		return CubicInt(pR, y0, y1);
	}
	
	public static float RYB_G(float pR, float pY, float pB) {
		float x0 = CubicInt(pB, 1.0f, 0.373f);
		float x1 = CubicInt(pB, 1.0f, 0.66f);
		float x2 = CubicInt(pB, 0.0f, 0.0f);
		float x3 = CubicInt(pB, 0.5f, 0.094f);
		
		float y0 = CubicInt(pY, x0, x1);
		float y1 = CubicInt(pY, x2, x3);
		
		return CubicInt(pR, y0, y1);
	}
	
	public static float RYB_B(float pR, float pY, float pB) {
		float x0 = CubicInt(pB, 1.0f, 0.6f);
		float x1 = CubicInt(pB, 0.0f, 0.2f);
		float x2 = CubicInt(pB, 0.0f, 0.5f);
		float x3 = CubicInt(pB, 0.0f, 0.0f);
		
		float y0 = CubicInt(pY, x0, x1);
		float y1 = CubicInt(pY, x2, x3);
		
		return CubicInt(pR, y0, y1);
	}
	
	public static Color RYBToRGB(float pR, float pY, float pB) {
		return new Color(RYB_R(pR, pY, pB), RYB_G(pR, pY, pB), RYB_B(pR, pY, pB), 1.0f);
	}
	
	public static Color RYBToRGB(Vector3 pColor) {
		return ColorHelper.RYBToRGB(pColor.x, pColor.y, pColor.z);
	}
	
	public static Vector3 Normalize(Vector3 pColor) {
		Vector3 vReturn = pColor;
		float vLargestValue = Mathf.Max(new float[] {vReturn.x, vReturn.y, vReturn.z});
		vLargestValue = 1.0f / vLargestValue;
		
		vReturn.x = vReturn.x * vLargestValue;
		vReturn.y = vReturn.y * vLargestValue;
		vReturn.z = vReturn.z * vLargestValue;
		
		return vReturn;
	}
}
