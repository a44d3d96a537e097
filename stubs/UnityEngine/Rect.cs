// Stand-in for the game engine's Rect (UnityEngine), written from this project's callers.
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Kept as its edges, so setting one edge leaves the opposite one exactly where it was; x, y,
	/// width and height are read from them.
	/// </summary>
	public struct Rect
	{
		private float mXMin;
		private float mYMin;
		private float mXMax;
		private float mYMax;

		public Rect(float x, float y, float width, float height)
		{
			mXMin = x;
			mYMin = y;
			mXMax = x + width;
			mYMax = y + height;
		}

		public float x
		{
			get { return mXMin; }
			set { float w = width; mXMin = value; mXMax = value + w; }
		}

		public float y
		{
			get { return mYMin; }
			set { float h = height; mYMin = value; mYMax = value + h; }
		}

		public float width
		{
			get { return mXMax - mXMin; }
			set { mXMax = mXMin + value; }
		}

		public float height
		{
			get { return mYMax - mYMin; }
			set { mYMax = mYMin + value; }
		}

		public float xMin { get { return mXMin; } set { mXMin = value; } }
		public float yMin { get { return mYMin; } set { mYMin = value; } }
		public float xMax { get { return mXMax; } set { mXMax = value; } }
		public float yMax { get { return mYMax; } set { mYMax = value; } }

		public Vector2 center
		{
			get { return new Vector2(mXMin + width / 2f, mYMin + height / 2f); }
		}

		/// <summary>
		/// The low edges are inside, the high edges are not.
		/// </summary>
		public bool Contains(Vector2 point)
		{
			return point.x >= mXMin && point.x < mXMax && point.y >= mYMin && point.y < mYMax;
		}

		public bool Contains(Vector3 point)
		{
			return point.x >= mXMin && point.x < mXMax && point.y >= mYMin && point.y < mYMax;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}
}
