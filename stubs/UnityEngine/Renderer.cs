// Stand-in for the game engine's Renderer and MeshRenderer (UnityEngine), written from this
// project's callers. Nothing is drawn; the materials are kept.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] _materials = new Material[1];

		public bool enabled = true;

		/// <summary>The first material as assigned, never copied.</summary>
		public Material sharedMaterial
		{
			get { return _materials.Length > 0 ? _materials[0] : null; }
			set { material = value; }
		}

		/// <summary>
		/// This renderer's own first material: a material that is not yet its own (one assigned
		/// from elsewhere) is copied on the first read and used from then on, as in the engine.
		/// </summary>
		public Material material
		{
			get
			{
				if (_materials.Length == 0) return null;
				return Own(0);
			}
			set
			{
				if (_materials.Length == 0) _materials = new Material[1];
				_materials[0] = value;
			}
		}

		/// <summary>This renderer's own materials (see material); a copy of the array.</summary>
		public Material[] materials
		{
			get
			{
				for (int i = 0; i < _materials.Length; i++) Own(i);
				return (Material[])_materials.Clone();
			}
			set { _materials = (Material[])value.Clone(); }
		}

		Material Own(int index)
		{
			Material m = _materials[index];
			if (m != null && m.owner != this)
			{
				Material copy = new Material(m);
				copy.name = m.name + " (Instance)";
				copy.owner = this;
				_materials[index] = copy;
				m = copy;
			}
			return m;
		}

		protected internal override Object Copy()
		{
			Renderer r = (Renderer)base.Copy();
			r._materials = (Material[])_materials.Clone();
			return r;
		}
	}

	public class MeshRenderer : Renderer
	{
	}
}
