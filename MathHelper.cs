using UnityEngine;

public class MathHelper {

	/// <summary>
	/// Dividing by the squared norm lets non-unit quaternions give a pure rotation. The translation
	/// column and m33 stay zero from the default struct.
	/// </summary>
	public static Matrix4x4 QuatToMatrix(Quaternion q) {
        Matrix4x4 m = new Matrix4x4();

        double sqw = q.w * q.w;
        double sqx = q.x * q.x;
        double sqy = q.y * q.y;
        double sqz = q.z * q.z;
        // A zero quaternion gives an infinite invs, and the matrix fills with NaN.
        double invs = 1 / (sqx + sqy + sqz + sqw);
        m.m00 = (float)(( sqx - sqy - sqz + sqw) * invs);
        m.m11 = (float)((-sqx + sqy - sqz + sqw) * invs);
        m.m22 = (float)((-sqx - sqy + sqz + sqw) * invs);
    
        double tmp1 = q.x * q.y;
        double tmp2 = q.z * q.w;
        m.m10 = (float)(2.0f * (tmp1 + tmp2) * invs );
        m.m01 = (float)(2.0f * (tmp1 - tmp2) * invs );
		
        tmp1 = q.x * q.z;
        tmp2 = q.y * q.w;
        m.m20 = (float)(2.0f * (tmp1 - tmp2) * invs );
        m.m02 = (float)(2.0f * (tmp1 + tmp2) * invs );
        tmp1 = q.y * q.z;
        tmp2 = q.x * q.w;
        m.m21 = (float)(2.0f * (tmp1 + tmp2) * invs );
        m.m12 = (float)(2.0f * (tmp1 - tmp2) * invs );       

		return m;
    }
	
	
	
	/// <summary>
    /// This Function returns the sign of the passed in value
    /// It expects that zero is ZERO
    /// </summary>
    /// <param name="xValue">
    /// A <see cref="System.Single"/>
    /// </param>
    /// <returns>
    /// A <see cref="System.Int32"/>
    /// </returns>
    public static int SignNonZero(float xValue) {
		int s = 0;
		// Zero maps to 1, so the result is never 0.
		if (xValue >= 0) s = 1;
		else if (xValue < 0) s = -1;
		
		return s;
    }
	
	/// <summary>
    /// Normalizes an angle of rotation
    /// </summary>
    /// <param name="xA">
    /// A <see cref="System.Single"/>
    /// </param>
    /// <returns>
    /// A <see cref="System.Single"/>
    /// </returns>
    public static float NormalizeAngle(float xA) {
		float vAngle = xA;
		
		// Radians in, result within [-π, π]: 3π/2 wraps to -π/2, and -3π/2 to π/2.
		vAngle = (Mathf.Abs(vAngle) % (2.0f*Mathf.PI));
    	vAngle = vAngle > Mathf.PI ? (2.0f*Mathf.PI - vAngle) * SignNonZero(xA) * -1.0f : vAngle*SignNonZero(xA);

		return vAngle;
    }
}
