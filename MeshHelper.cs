/*
 * Builds one quad mesh in the XY plane, either unit-sized around the origin or spanning a given
 * Rect, with corner UVs from 0 to 1 and two triangles. The flip flag only reverses the triangle
 * winding, which turns the front face to the other side.
 */
using UnityEngine;

public class MeshHelper {

	public static Mesh QuadXY(bool pFlip) {
		
		Mesh m = new Mesh();
		
		m.vertices = new Vector3[] {
			new Vector3(-0.5f, -0.5f, 0),
			new Vector3( 0.5f, -0.5f, 0),
			new Vector3( 0.5f,  0.5f, 0),
			new Vector3(-0.5f,  0.5f, 0)
		};
		
		m.uv = new Vector2[] {
			new Vector2 (0, 0),
			new Vector2 (1, 0),
			new Vector2 (1, 1),
			new Vector2 (0, 1)
		};
		
		
		/* To flip the solid side of the mesh face: (Change Triangulated Faces) */
		if (pFlip == true) {
			// The same two triangles in reversed winding; the normals below still point along +Z
			// either way.
			m.triangles = new int[] {2, 1, 0,   3, 2, 0};
		}
		else {
			m.triangles = new int[] {0, 1, 2,   0, 2, 3};
		}
		 
		
		m.normals = new Vector3[] {
			new Vector3(0, 0, 1),
			new Vector3(0, 0, 1),
			new Vector3(0, 0, 1),
			new Vector3(0, 0, 1)
		};
		
		return m;
	}
	
	public static Mesh QuadXY(Rect pRect, bool pFlip) {
		
		Mesh m = new Mesh();
		
		// Corners run counter-clockwise from the Rect's x,y origin, in the same order as the UVs.
		m.vertices = new Vector3[] {
			new Vector3(pRect.x, pRect.y, 0),
			new Vector3(pRect.x + pRect.width, pRect.y, 0),
			new Vector3(pRect.x + pRect.width, pRect.y + pRect.height, 0),
			new Vector3(pRect.x, pRect.y + pRect.height, 0)
		};
		
		m.uv = new Vector2[] {
			new Vector2 (0, 0),
			new Vector2 (1, 0),
			new Vector2 (1, 1),
			new Vector2 (0, 1)
		};
		
		
		/* To flip the solid side of the mesh face: (Change Triangulated Faces) */
		if (pFlip == true) {
			m.triangles = new int[] {2, 1, 0,   3, 2, 0};
		}
		else {
			m.triangles = new int[] {0, 1, 2,   0, 2, 3};
		}
		 
		
		m.normals = new Vector3[] {
			new Vector3(0, 0, 1),
			new Vector3(0, 0, 1),
			new Vector3(0, 0, 1),
			new Vector3(0, 0, 1)
		};
		
		return m;
	}
}
