// Stand-in for the game engine's Camera (UnityEngine), written from this project's callers.
// The camera looks along its transform's forward (0, 0, 1); it fills the whole screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 100;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		/// <summary>The old name of nearClipPlane.</summary>
		public float near
		{
			get { return nearClipPlane; }
			set { nearClipPlane = value; }
		}

		/// <summary>The old name of farClipPlane.</summary>
		public float far
		{
			get { return farClipPlane; }
			set { farClipPlane = value; }
		}

		public float pixelWidth
		{
			get { return Screen.width; }
		}

		public float pixelHeight
		{
			get { return Screen.height; }
		}

		public Rect pixelRect
		{
			get { return new Rect(0, 0, Screen.width, Screen.height); }
		}

		public float aspect
		{
			get { return pixelWidth / pixelHeight; }
		}

		/// <summary>First enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		/// <summary>The enabled cameras on active objects.</summary>
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> found = new List<Camera>();
				foreach (Component c in Engine.components)
				{
					Camera cam = c as Camera;
					if (cam != null && !cam.destroyed && cam.enabled && cam.gameObject.active) found.Add(cam);
				}
				return found.ToArray();
			}
		}

		/// <summary>x, y from 0 to 1 across the screen (origin bottom left), z the distance in front of the camera.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			float halfHeight = orthographic ? orthographicSize : p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfWidth = halfHeight * aspect;
			Vector3 local = new Vector3((p.x * 2 - 1) * halfWidth, (p.y * 2 - 1) * halfHeight, p.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>x, y in screen pixels (origin bottom left), z the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			return ViewportToWorldPoint(new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z));
		}

		/// <summary>Starts on the near plane under the screen point and goes away from the camera.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			Vector3 direction = orthographic ? transform.rotation * new Vector3(0, 0, 1) : origin - transform.position;
			return new Ray(origin, direction);
		}
	}
}
