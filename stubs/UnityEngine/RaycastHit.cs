// Stand-in for the game engine's RaycastHit (UnityEngine), written from this project's callers.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
	}
}
