/*
 * Holds a map cube's sides, passes Init and Render down to them, and slides the cube vertically.
 * Start records the resting local position and then lifts the cube by MOVE_DELTA, so it begins
 * raised. Show animates it down to rest and Hide back up, each over MOVE_TIME.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapCube : MonoBehaviour
{
	// CONST
	
	private const float MOVE_TIME = 0.5f;
	/// <summary>
	/// The hidden position is this offset, 13 units up in local y, added to the resting position.
	/// </summary>
	private static Vector3 MOVE_DELTA = new Vector3( 0.0f, 13.0f, 0.0f );
	
	// cube components
	
	public GameObject cube;
	public GameObject cubeObject;
	public List< MapCubeSide > sides = new List<MapCubeSide>( 6 );
	
	// positions
	
	private AnimatorTransform transformer;
	private Vector3 origen;
	
	public void Start ()
	{
		cubeObject = GameObject.Find( "_scene/_map/_cubeObject" );
		
		origen = transform.localPosition;
		
		transform.localPosition += MOVE_DELTA;
		
		transformer = transform.GetComponent< AnimatorTransform >();
	}
	
	public void Update ()
	{
	}
	
	public void Init()
	{	
		for( int l_iIndex = 0; l_iIndex < sides.Count; l_iIndex++ )
		{
			sides[ l_iIndex ].Init();
		}
	}
	
	public void Render()
	{
		for( int l_iIndex = 0; l_iIndex < sides.Count; l_iIndex++ )
		{
			sides[ l_iIndex ].Render();
		}
	}
	
	public void Refresh()
	{
		// Copies cube's rotation onto the separate object found in Start, keeping the two aligned
		// whenever this is called.
		cubeObject.transform.localRotation = cube.transform.localRotation;
	}
	
	public void Hide()
	{
		// Hide starts from wherever the cube is now, so a Hide during a Show begins partway.
		// Rotation and scale stay unchanged.
		transformer.fromPosition = transform.localPosition;
		transformer.fromRotation = transform.localRotation;
		transformer.fromScale = transform.localScale;

		transformer.toPosition = origen + MOVE_DELTA;
		transformer.toRotation = transform.localRotation;
		transformer.toScale = transform.localScale;
		
		transformer.Play( MOVE_TIME, Animator.Mode.OneShot );
	}
	
	public void Show()
	{
		transformer.fromPosition = origen + MOVE_DELTA;
		transformer.fromRotation = transform.localRotation;
		transformer.fromScale = transform.localScale;
		
		transformer.toPosition = origen;
		transformer.toRotation = transform.localRotation;
		transformer.toScale = transform.localScale;
		
		transformer.Play( MOVE_TIME, Animator.Mode.OneShot );
	}
}
