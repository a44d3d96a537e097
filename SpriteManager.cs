/*
 * Builds a "_ui" container under the camera, scaled so one local unit is one screen pixel with its
 * origin at the screen's top-left. It keeps the sprites parented to that container in a list
 * sorted by depth. It also cuts and blends pixel arrays from named textures, and each frame it
 * sends presses and releases to the deepest hit sprite under them. The camera must be assigned
 * before Start, because Init parents to it and Transform reads it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sprite manager.
/// </summary>
public class SpriteManager : MonoBehaviour 
{
	public enum SpriteMaterial
	{
		Diffuse,
		Add,
		Multiply,
		PreMultiply
	}
	
	private const float DEPTH_SPACE = 0.001f;
	
	private int hitCount;
	private int inputCount;
	
	// source data refs
	public Camera camera;
	public GameObject container;
	public Material[] materials = new Material[4];
	
	private List<Sprite> stack = new List<Sprite>();
	public List<Texture2D> textures = new List<Texture2D>();
	private List<Sprite> hit = new List<Sprite>();
	public List<InputEntity> inputs = new List<InputEntity>();
	
	void Start () 
	{
		Init();
	}
	
	void Update () 
	{
		// try to find who has been touch
		Sprite_Hit_Update();
	}
	
	public void Init()
	{
		container =  new GameObject("_ui");
		container.transform.parent = camera.transform;
		Transform();
	}
	
	public void Transform()
	{
		if( camera.orthographic )
		{
			// Scale is world units per pixel (orthographicSize / half pixel height). For example,
			// size 5 at 960 pixels high gives 5/480, about 0.0104. The position is then the
			// top-left corner: x = -320 * 0.0104, about -3.33, for a width of 640, and y = 480 *
			// 0.0104 = 5. The z value sits just past the near plane.
			container.transform.localPosition = new Vector3( camera.pixelWidth * -0.5f * ( camera.orthographicSize / ( camera.pixelHeight * 0.5f ) ), camera.pixelHeight * 0.5f * ( camera.orthographicSize / ( camera.pixelHeight * 0.5f ) ), camera.near + 0.0001f );
			container.transform.localScale = new Vector3( camera.orthographicSize / ( camera.pixelHeight * 0.5f ), camera.orthographicSize / ( camera.pixelHeight * 0.5f ), 1 );
		} else
		{
			Rect cr = camera.pixelRect;
			// Pins the top-left viewport corner on the near plane. The top-right corner below is
			// converted to camera space, where its x is half the visible width, so er.x * 2 /
			// width gives world units per pixel.
			container.transform.position = camera.ViewportToWorldPoint( new Vector3( 0, 1, camera.near ) );
			Vector3 er = camera.ViewportToWorldPoint( new Vector3( 1, 1, camera.near ) );
	
			// get right edge in camera space (x) to use for edge width 
			er = camera.transform.InverseTransformPoint( er );
			// The tiny z scale flattens the stacking offsets that Sprite_Sort writes.
			container.transform.localScale = new Vector3( er.x * 2 / cr.width, er.y * 2 / cr.height, .0001f );
		}
	}
	
	public void Dispose()
	{
		
	}
	
	public void Hide()
	{

	}
	
	public void Show()
	{
		
	}
	
	// Textures
	public Texture2D Textures_GetByName( string xName )
	{		
		int i;
		Texture2D retTexture = null;
		// Uses a linear search and returns the first texture with that name, or null when none
		// matches.
		for( i = 0; i < textures.Count; i++)
		{
			if( textures[i].name == xName )
			{
				retTexture = textures[i];
				break;
			}
		}
		
		return retTexture;						
	}
	
	public Texture2D Textures_SheetSlice( string xSheetName, Rect oRect )
	{
		Texture2D ret = null;
		Texture2D sheet = Textures_GetByName( xSheetName );
		if( sheet != null )
		{
			// This overload passes oRect.y straight to GetPixels, so y counts from the sheet's
			// bottom edge. It returns a new ARGB32 texture without mipmaps, or null when the sheet
			// is missing.
			Color[] cols = sheet.GetPixels( (int)oRect.x, (int)oRect.y, (int)oRect.width, (int)oRect.height );
			ret = new Texture2D( (int)oRect.width, (int)oRect.height, TextureFormat.ARGB32, false );
			ret.SetPixels( 0, 0, (int)oRect.width, (int)oRect.height, cols );
			ret.Apply();
		}	
		
		return ret;
	}
	
	public void Textures_SheetSlice( string xSheetName, Rect oRect, ref Texture2D pTexture )
	{
		Texture2D pSheet = Textures_GetByName( xSheetName );
		if( pSheet != null )
		{
			// Here y counts from the top: with a sheet 256 tall, y 10 and height 32, reading
			// starts at row 214. The pixels go into the caller's existing texture.
			Color[] cols = pSheet.GetPixels( (int)oRect.x, pSheet.height - (int)oRect.y - (int)oRect.height, (int)oRect.width, (int)oRect.height );
			pTexture.SetPixels( 0, 0, (int)oRect.width, (int)oRect.height, cols );
			pTexture.Apply();
		}	
	}
	
	public void Textures_SheetSlice_Color( string xSheetName, Rect oRect, ref Color[] pColors )
	{
		Texture2D pSheet = Textures_GetByName( xSheetName );
		if( pSheet != null )
		{
			// pColors is left unchanged when no sheet has that name.
			pColors = pSheet.GetPixels( (int)oRect.x, pSheet.height - (int)oRect.y - (int)oRect.height, (int)oRect.width, (int)oRect.height );
		}
	}
	
	public static void Textures_Mix_Color(int pSourceWidth, int pSourceHeight, int pDestWidth, int pDestHeight, int pX, int pY, ref Color[] pSource, ref Color[] pDestination)
	{
		int i;
		int j;
		 
		// Converts pY from a top-down offset into the bottom-up row of the destination array.
		pY = pDestHeight - pY - pSourceHeight;
		 
		for( i = 0; i < pSource.Length; i++)
		{
		     // Source pixel i maps to column i % width and row i / width. For example, i 37 with
		     // width 16 gives (5, 2).
		     int sourceX = i % pSourceWidth;
		     int sourceY = (int)Mathf.Floor( i / pSourceWidth );
		     int destX = sourceX + pX;
		     int destY = sourceY + pY;
		     j = destX + ( destY * pDestWidth );
		     // Standard "over" blend per RGB channel: a destination red of 1 under a source red of
		     // 0 at alpha 0.25 gives 0.75. Alpha adds up and is capped at 1.
		     pDestination[j][0] = ( pDestination[j][0] * ( 1 - pSource[i].a ) ) + ( pSource[i][0] * pSource[i].a );
		     pDestination[j][1] = ( pDestination[j][1] * ( 1 - pSource[i].a ) ) + ( pSource[i][1] * pSource[i].a );
		     pDestination[j][2] = ( pDestination[j][2] * ( 1 - pSource[i].a ) ) + ( pSource[i][2] * pSource[i].a );
		     pDestination[j].a = Mathf.Min( pDestination[j].a + pSource[i].a, 1 );
		}
	}
	
	public static void Textures_Add_Color(int pSourceWidth, int pSourceHeight, int pDestWidth, int pDestHeight, int pX, int pY, ref Color[] pSource, ref Color[] pDestination)
	{
		int i;
		int j;
		 
		pY = pDestHeight - pY - pSourceHeight;
		 
		for( i = 0; i < pSource.Length; i++)
		{
		     int sourceX = i % pSourceWidth;
		     int sourceY = (int)Mathf.Floor( i / pSourceWidth );
		     int destX = sourceX + pX;
		     int destY = sourceY + pY;     
		     j = destX + ( destY * pDestWidth );
		     // Additive blend: each source channel is weighted by its alpha and added. Only alpha
		     // is capped at 1, so RGB values in the array can exceed 1.
		     pDestination[j][0] = pDestination[j][0] + ( pSource[i][0] * pSource[i].a );
		     pDestination[j][1] = pDestination[j][1] + ( pSource[i][1] * pSource[i].a );
		     pDestination[j][2] = pDestination[j][2] + ( pSource[i][2] * pSource[i].a );
		     pDestination[j].a = Mathf.Min( pDestination[j].a + pSource[i].a, 1 );
		}
	}

	// Sprites
	public void Sprite_Add( Sprite pSprite )
	{
		pSprite.manager = this;
		pSprite.transform.parent = container.transform;	
		stack.Add( pSprite );
		
		// A _depth of -1 is treated as unset and puts the sprite on top of the current stack,
		// before the sort renumbers everything.
		if(pSprite._depth == -1) {
			pSprite._depth = stack.Count - 1;
		}
		
		Sprite_Sort();
	}
	
	public void Sprite_Sort()
	{
		// List.Sort is not stable, so sprites with equal depth may swap order between sorts.
		stack.Sort( this.Sprite_DepthCompare );
		
		// Rewrites _depth as 0..n-1 and spaces sprites 0.001 apart in local z, so the third sprite
		// gets z 0.002.
		for(int i=0; i<stack.Count; i++) {
			stack[i]._depth = i;
			stack[i].transform.localPosition = new Vector3( stack[i].transform.localPosition.x, stack[i].transform.localPosition.y, i*DEPTH_SPACE );
		}
	}
	
	private int Sprite_DepthCompare( Sprite oEnt1, Sprite oEnt2 ) 
	{
		// Null entries sort before any sprite.
		if( oEnt1 == null) {
			if( oEnt2 == null ) {
				return 0;	
			}
			return -1;
			
		} else if ( oEnt2 == null ) {
			return 1;
			
		} else {
			
			return oEnt1.depth.CompareTo( oEnt2.depth );

		}
		
	}
	
	public void Sprite_Hit_Add( Sprite pSprite )
	{
		if(!hit.Contains(pSprite)) {
			hit.Add( pSprite );	
		}
		// Counts are cached because Sprite_Hit_Update loops by them rather than by list size.
		hitCount = hit.Count;
	}
	
	public void Sprite_Hit_Remove( Sprite pSprite )
	{
		if(hit.Contains(pSprite)) {
			hit.Remove( pSprite );	
		}
		hitCount = hit.Count;
	}
	
	private void Sprite_Hit_Update() 
	{
		Sprite overSprite;
		
		if( hitCount > 0 && inputCount > 0) 
		{
			for( int j = 0; j < inputCount; j++ ) 
			{
				// Only inputs that were pressed or released are tested.
				if( inputs[j].pressed || inputs[j].released )
				{
					overSprite = null;
				
					for(int i=0; i<hitCount; i++)
					{
						// Keeps the containing sprite with the highest depth. On equal depth, the
						// first one in the list wins.
						if(overSprite == null || (overSprite != null && overSprite.depth < hit[i].depth )) {
							if(hit[i].hitArea.Contains(inputs[j].eventPosition)) {
								overSprite = hit[i];
							}
						}
					}
				
					if( overSprite != null ) 
					{
						// Both events can fire on the same sprite in one frame when an input is
						// pressed and released together.
						if(inputs[j].pressed) {
							overSprite.Event_Pressed();	
						}
						if(inputs[j].released) {
							overSprite.Event_Released();	
						}
					}
				}
			}
		}
	}
	
	public void Input_Add( InputEntity pInput )
	{
		if(!inputs.Contains(pInput)) {
			inputs.Add( pInput );
		}
		inputCount = inputs.Count;
	}
	
	public void Input_Remove( InputEntity pInput )
	{
		if(inputs.Contains(pInput)) {
			inputs.Remove( pInput );
		}
		inputCount = inputs.Count;
	}
	
}
