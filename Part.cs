/*
 * Represents a touchable square piece whose look comes from a shared texture atlas and a tint, and
 * which eases toward its target position each frame. Make builds the mesh, renderer and collider,
 * and Init must follow before Render or touches can work. Touch down and touch up are passed to
 * the manager along with the part itself.
 */
using UnityEngine;
using System;

public class Part : MonoBehaviour, ITouchable
{
	// const
	
	public const float SCALE = 10.5f;
	private const float MOVE_THRESHOLD = 0.1f;
	private const float MOVE_MULTI = 4.0f;
	
	// material
	
	public enum PartMaterial : int
	{
		Projection,
		Folding,
		Universal,
		/// <summary>
		/// None shares Projection's value 0.
		/// </summary>
		None = Projection
	}
	
	public PartDefinition definition;
	public PartManager manager;
	
	// data
	
	public int colorIndex;
	public Part.PartMaterial material;
	public int partIndex;
	
	// solution ref
	
	public int index;
	
	// positioning
	
	public Vector3 position;
	
	// mesh ref
	
	public Mesh mesh;
	
	// etc
	
	public bool active = true;
	
	// INIT
	
	public void Init( PartManager pManager, PartDefinition pDef, int pColorIndex, Part.PartMaterial pMaterial, int xPartIndex )
	{
		definition = pDef;
		manager = pManager;
		colorIndex = pColorIndex;
		material = pMaterial;
		partIndex = xPartIndex;

		mesh = GetComponent< MeshFilter >().mesh;
		
		// Each part gets its own copy of the material, so setting _UV and _TintColor changes only
		// this part.
		renderer.material = UnityEngine.Object.Instantiate( manager.materials[ (int)material ] ) as Material;

		Render();
	}
	
	private void Render()
	{
		// The catalogue is repeated once per material in the atlas. With 20 definitions, a Folding
		// (1) part with definition index 3 uses cell 23.
		float index = definition.index + (int)material * PartDefinition.CATALOG.Count;
		
		// The atlas is an 8x8 grid. Cell 23 is column 23 % 8 = 7 and row 2, giving offset (0.875,
		// 0.875 - 0.25 = 0.625).
		Vector4 vector = new Vector4( (index % 8.0f) / 8.0f, 0.875f - Mathf.Floor( index / 8.0f ) / 8.0f, 0.0f, 0.0f );
		
		renderer.material.SetVector( "_UV", vector );
		
		Color color;
		
		color = ColorHelper.RYBToRGB( Game.RYB[ colorIndex ] );
		color *= 0.5f;
		// Alpha is 0.5 for Projection and 1.0 for Folding.
		color.a = 0.5f * (int)material + 0.5f;
		
		renderer.material.SetColor( "_TintColor", color );
	}
	
	// UPDATE
	
	private void Start ()
	{
	}
	
	private void Update ()
	{
		if( active && position != transform.localPosition )
		{
			// Within 0.1 units the part snaps to its target, so the easing does not creep on
			// forever.
			if( Vector3.Distance( position, transform.localPosition ) < MOVE_THRESHOLD )
			{
				transform.localPosition = position;
			}
			else
			{
				float distance = Vector3.Distance( transform.localPosition, position );
				float delta = distance * MOVE_MULTI;
				
				float t = 1;
				
				if( distance > 0 )
				{
					// delta / distance always equals MOVE_MULTI, so t is 4 * deltaTime clamped to
					// 1. At 60 fps each frame covers about 6.7% of the remaining gap.
					t = Mathf.Clamp( delta * Time.deltaTime / distance, 0, 1 );
				}
				
				transform.localPosition = Vector3.Lerp( transform.localPosition, position, t );
			}
		}
	}
	
	// INPUT

	public GameObject TouchableGameObject()
	{
		return gameObject;
	}
	
	public void Event_Touch_Down()
	{
		manager.Event_Touch_Down( this );
	}
	
	public void Event_Touch_Up()
	{
		GuiDebug.Log("TOUCH UP C");
		manager.Event_Touch_Up( this );
	}
	
	public void Event_Touch_Over()
	{
	}
	
	public void Event_Touch_Out()
	{
	}
	
	// STATIC
	
	public static Part Make( PartDefinition pDefinition )
	{
		GameObject gameObject = new GameObject( "Part" );
		
		MeshFilter filter = gameObject.AddComponent< MeshFilter>();
		// Builds a 10.5-unit quad centred on the origin, spanning -5.25 to 5.25.
		filter.mesh = MeshHelper.QuadXY( new Rect( -5.25f, -5.25f, SCALE, SCALE ), true );
		
		gameObject.AddComponent< MeshRenderer >();
		gameObject.AddComponent< MeshCollider >();
		
		return gameObject.AddComponent< Part >();
	}
}
