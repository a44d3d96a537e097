// Stand-in for the game engine's Ray (UnityEngine), written from this project's callers.
namespace UnityEngine
{
	public struct Ray
	{
		private Vector3 mOrigin;
		private Vector3 mDirection;

		public Ray(Vector3 origin, Vector3 direction)
		{
			mOrigin = origin;
			mDirection = direction.normalized;
		}

		public Vector3 origin
		{
			get { return mOrigin; }
			set { mOrigin = value; }
		}

		// Kept normalised.
		public Vector3 direction
		{
			get { return mDirection; }
			set { mDirection = value.normalized; }
		}
	}
}
