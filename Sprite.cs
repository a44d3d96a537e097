using UnityEngine;

/// <summary>
/// A textured quad on the SpriteManager's screen layer. Positions and the hit area are in screen
/// pixels from the top left; the manager's container holds one unit per pixel with y up, so the
/// quad hangs down and right from its own origin at the sprite's top-left corner.
/// </summary>
public class Sprite : MonoBehaviour
{
	public delegate void SpriteCallback( Sprite pSprite );
	
	public SpriteManager manager;
	
	/// <summary>
	/// -1 means unset, so SpriteManager.Sprite_Add puts the sprite on top.
	/// </summary>
	public int _depth = -1;
	
	/// <summary>
	/// Press and release fire only while active.
	/// </summary>
	public bool active = false;
	
	/// <summary>
	/// Screen pixels from the top left. Setting position or scale resets it to the sprite's
	/// bounds, so shrink it only after both are set.
	/// </summary>
	public Rect hitArea;
	
	private Vector2 _position = Vector2.zero;
	private Vector2 _scale = Vector2.one;
	
	private SpriteCallback __pressed;
	private SpriteCallback __released;
	
	// Properties
	
	public int depth
	{
		get { return _depth; }
	}
	
	public Vector2 position
	{
		get { return _position; }
		set
		{
			_position = value;
			// Screen y grows downwards and the container's y grows upwards; SpriteManager owns z.
			transform.localPosition = new Vector3( _position.x, -_position.y, transform.localPosition.z );
			HitArea_Set();
		}
	}
	
	public Vector2 scale
	{
		get { return _scale; }
		set
		{
			_scale = value;
			transform.localScale = new Vector3( _scale.x, _scale.y, 1 );
			HitArea_Set();
		}
	}
	
	public float width
	{
		get { return renderer.material.mainTexture.width * _scale.x; }
	}
	
	public float height
	{
		get { return renderer.material.mainTexture.height * _scale.y; }
	}
	
	public float alpha
	{
		get { return renderer.material.color.a; }
		set
		{
			Color color = renderer.material.color;
			color.a = value;
			renderer.material.color = color;
		}
	}
	
	public bool visible
	{
		get { return renderer.enabled; }
		set { renderer.enabled = value; }
	}
	
	// Events
	
	public void Events_Set( SpriteCallback pPressed, SpriteCallback pReleased )
	{
		__pressed = pPressed;
		__released = pReleased;
		
		manager.Sprite_Hit_Add( this );
	}
	
	public void Event_Pressed()
	{
		if( active )
		{
			__pressed( this );
		}
	}
	
	public void Event_Released()
	{
		if( active )
		{
			__released( this );
		}
	}
	
	private void HitArea_Set()
	{
		hitArea = new Rect( _position.x, _position.y, width, height );
	}
	
	// Static
	
	public static Sprite Make( SpriteManager pManager, SpriteManager.SpriteMaterial xMaterial, Texture2D pTexture )
	{
		Sprite sprite;
		
		GameObject gameObject = new GameObject( "Sprite" );
		
		MeshFilter filter = gameObject.AddComponent< MeshFilter >();
		// The quad spans the texture in pixels, from its top-left corner at the origin down to the
		// right, wound to face the camera.
		filter.mesh = MeshHelper.QuadXY( new Rect( 0, -pTexture.height, pTexture.width, pTexture.height ), true );
		
		MeshRenderer meshRenderer = gameObject.AddComponent< MeshRenderer >();
		// Each sprite gets its own material copy, so its texture and alpha do not change other
		// sprites.
		meshRenderer.material = Instantiate( pManager.materials[ (int)xMaterial ] ) as Material;
		meshRenderer.material.mainTexture = pTexture;
		
		sprite = gameObject.AddComponent< Sprite >();
		
		// Sprite_Add parents the quad to the container, which keeps its world pose, so the local
		// pose is set again afterwards.
		pManager.Sprite_Add( sprite );
		
		sprite.transform.localRotation = Quaternion.identity;
		sprite.scale = Vector2.one;
		sprite.position = Vector2.zero;
		
		return sprite;
	}
}
