// Stand-in for the game engine's Mesh and MeshFilter (UnityEngine), written from this project's
// callers. As in the engine, the mesh arrays are copied in and out.
namespace UnityEngine
{
	public class Mesh : Object
	{
		Vector3[] _vertices = new Vector3[0];
		Vector2[] _uv = new Vector2[0];
		int[] _triangles = new int[0];
		Vector3[] _normals = new Vector3[0];

		/// <summary>The MeshFilter whose own instance this mesh is, if any.</summary>
		internal MeshFilter owner;

		public Vector3[] vertices
		{
			get { return (Vector3[])_vertices.Clone(); }
			set { _vertices = (Vector3[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])_uv.Clone(); }
			set { _uv = (Vector2[])value.Clone(); }
		}

		public int[] triangles
		{
			get { return (int[])_triangles.Clone(); }
			set { _triangles = (int[])value.Clone(); }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])_normals.Clone(); }
			set { _normals = (Vector3[])value.Clone(); }
		}

		protected internal override Object Copy()
		{
			Mesh m = (Mesh)base.Copy();
			m._vertices = (Vector3[])_vertices.Clone();
			m._uv = (Vector2[])_uv.Clone();
			m._triangles = (int[])_triangles.Clone();
			m._normals = (Vector3[])_normals.Clone();
			m.owner = null;
			return m;
		}
	}

	public class MeshFilter : Component
	{
		Mesh _mesh;

		public Mesh sharedMesh
		{
			get { return _mesh; }
			set { _mesh = value; }
		}

		/// <summary>This filter's own mesh: the shared one is copied on the first read, as in the engine.</summary>
		public Mesh mesh
		{
			get
			{
				if (_mesh != null && _mesh.owner != this)
				{
					Mesh copy = (Mesh)_mesh.Copy();
					copy.name = _mesh.name + " Instance";
					copy.owner = this;
					_mesh = copy;
				}
				return _mesh;
			}
			set
			{
				_mesh = value;
				if (value != null) value.owner = this;
			}
		}
	}
}
