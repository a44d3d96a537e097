/*
 * Holds one face of the cube: the parts placed on it, a preset lock colour and a selection state,
 * and draws its colour from these. Start finds its side, the cube and its collider. Init, run from
 * CubeSide.Init, registers the face for touch input. A touch down on an unlocked face that holds
 * parts starts SelectPart. After 0.3 s, if the finger has stayed near its start, SelectPart starts
 * a touch pause timer that Update reads. After that pause, Update either begins removing parts or
 * hands the touch to Background. Touch up completes any removal and forwards the event. Over and
 * Out handle dragging a floating part across faces.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class CubeFace : MonoBehaviour, ITouchable
{
	public float TOUCH_PAUSE_TIME = 0.05f;
	public float TOUCH_PAUSE_DELTA = 3f;
	
	public const float DOT_THRESHOLD = 0.1f;

	public static Color[] SELECT_COLORS = new Color[]
	{
		ColorHelper.RGBA(231, 0, 19, 255), 
		ColorHelper.RGBA(0, 133, 69, 255),
		ColorHelper.RGBA(42, 53, 136, 255),
		ColorHelper.RGBA(245, 229, 81, 255),
		ColorHelper.RGBA(235, 0, 130, 255),
		ColorHelper.RGBA(0, 176, 232, 255),
		ColorHelper.RGBA(128, 128, 128, 255),
		ColorHelper.RGBA(0, 0, 0, 255)
	};

	public int index;
	public byte preset;
	public bool locked = false;
	public bool over = false;
	private Cube cube;
	public CubeSide side;
	private MeshCollider collider;
	public Mesh mesh;
	private GameObject flashObject;
	
	private float touchPauseTime;
	private bool touchPauseActive;
	private Vector2 touchPauseDownAt = new Vector2();

	public List<int> partIndexes = new List<int>();
	/// <summary>
	/// Both indexes use -1 for none. In Render, selectedColorIndex indexes Game.RYB.
	/// </summary>
	public int selectedStackIndex = -1;
	public int selectedColorIndex = -1;
	public Vector3 color = new Vector3(1, 1, 1);
	public Vector3 center = new Vector3();

	private Vector2 touchDownPosition = new Vector2();

	private bool _selected = false;
	/// <summary>
	/// Setting this stores the flag and then calls cube.Faces_Select(this, true); selectedSoft only
	/// stores the flag.
	/// </summary>
	public bool selected
	{
		get
		{
			return _selected;
		}
		set
		{
			selectedSoft = value;
			cube.Faces_Select(this, true);
		}
	}

	public bool selectedSoft
	{
		get
		{
			return _selected;
		}
		set
		{
			_selected = value;
		}
	}

	/// <summary>
	/// Compared with cube.facesFlatFaceIndex in Event_Touch_Over.
	/// </summary>
	public int flatlIndex = -1;

	public Vector3 normal
	{
		get
		{
			// Takes the collider mesh's first vertex normal and turns it into a world direction
			// through the face transform, so the mesh must have normals.
			return collider.transform.localToWorldMatrix.MultiplyVector (collider.sharedMesh.normals [0]);
		}
	}


	// Use this for initialization
	void Start ()
	{
		// Both inspector values are replaced here. The pause distance is 1/64 of the screen width,
		// so 10 pixels on a screen 640 wide.
		TOUCH_PAUSE_DELTA = 1f / 64f * Screen.width;
		TOUCH_PAUSE_TIME = 0.15f;
		
		side = transform.parent.gameObject.GetComponent<CubeSide> ();
		// Requires a scene object at the path "_scene/_cube".
		cube = GameObject.Find ("_scene/_cube").GetComponent<Cube> ();
		collider = GetComponent<MeshCollider> ();
		mesh = collider.sharedMesh;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (touchPauseActive)
		{
			touchPauseTime += Time.deltaTime;

			// Decides only once per pause, and only after 0.15 s with the touch still down.
			if (touchPauseTime >= TOUCH_PAUSE_TIME && SceneGame.inputTouch.down)
			{
				GuiDebug.Log("TOUCH_PAUSE " + touchPauseTime);
				touchPauseActive = false;

				// If the finger has stayed within TOUCH_PAUSE_DELTA of where the pause began,
				// removal starts; otherwise the touch goes to the background.
				if (Vector2.Distance(touchPauseDownAt, SceneGame.inputTouch.eventPosition) < TOUCH_PAUSE_DELTA)
				{
					GuiDebug.Log("Start Removing " + touchPauseTime);
					side.cube.Parts_Remove_Start(this);
				}
				else
				{
                    SceneGame.instance.background.Event_Touch_Down();
				}
			}
		}
	}

	public void Init ()
	{
        // Uses side, which Start sets, so Start must have run first.
        index = side.faces.IndexOf(this);
        CalculateCenter();

		SceneGame.instance.Input_Touchables_Add (this);
		
		renderer.material = ReferenceManager.INSTANCE.Materials_GetByName("CubeFace");
		
		this.gameObject.active = true;
	}

	public void Render ()
	{
        // Order of priority: locked, then selected, then holding parts, otherwise hidden. A locked
        // face is drawn at 80% brightness. A selected face with selectedColorIndex -1 leaves the
        // renderer unchanged.
        if (locked)
        {
            renderer.enabled = true;
            renderer.material.color = ColorHelper.RYBToRGB(color) * 0.8f;
        }
        else if (selected)
        {
            if (selectedColorIndex >= 0)
            {
                Vector3 pColor = Game.RYB[selectedColorIndex];

                // Mixes the chosen colour into the existing one and normalizes the sum.
                if (color != Vector3.zero)
                {
                    pColor += color;
                    pColor = ColorHelper.Normalize(pColor);
                }

                renderer.enabled = true;
                renderer.material.color = ColorHelper.RYBToRGB(pColor);
            }
        }
        else if (partIndexes.Count > 0)
        {
			renderer.enabled = true;
			renderer.material.color = ColorHelper.RYBToRGB (color);
		}
		else
		{
			renderer.enabled = false;
		}
	}

	public void Reset ()
	{
		selectedStackIndex = -1;
		color = Vector3.zero;
		partIndexes.Clear ();
		locked = false;
	}

	public void SetLevelData ()
	{
		// The preset is found by side index and face index. A value of 1 locks the face with the
		// level's colour for it, and a negative colour index gives a zero colour.
		preset = LevelManager.CATALOG [Player.levelIndex].preset[side.index, index];
		locked = preset == 1;

		if (locked)
		{
			int pColorIndex = Player.level.colors[side.index, index];

				Material_SetLocked (pColorIndex);
		}
	}

	private void CalculateCenter ()
	{
		// The centre is the mean of the first three mesh vertices, in the mesh's local space.
		center.x = (collider.sharedMesh.vertices [0].x + collider.sharedMesh.vertices [1].x + collider.sharedMesh.vertices [2].x) / 3f;
		center.y = (collider.sharedMesh.vertices [0].y + collider.sharedMesh.vertices [1].y + collider.sharedMesh.vertices [2].y) / 3f;
		center.z = (collider.sharedMesh.vertices [0].z + collider.sharedMesh.vertices [1].z + collider.sharedMesh.vertices [2].z) / 3f;
	}

	public GameObject TouchableGameObject ()
	{
		return gameObject;
	}

	public void Material_SetLocked (int pColorIndex)
	{
		if (pColorIndex >= 0)
		{
			color = Game.RYB [pColorIndex];
		}
		else
		{
			color = Vector3.zero;
		}
		
		locked = true;
		Render ();
	}

	public void Parts_Add (int pPartIndex)
	{
		partIndexes.Add (pPartIndex);
		Parts_ProcessColor ();
		Render ();
	}

	public void Parts_Remove (int pPartIndex)
	{
		// List.Remove deletes only the first match; Parts_Add does not check for duplicates.
		partIndexes.Remove (pPartIndex);
		Parts_ProcessColor ();
		Render ();
	}

	private Vector3 Parts_ParseColor (List<int> pPartIndexes)
	{
		Vector3 pReturn = new Vector3 (0, 0, 0);
		Vector3 pColor;
		
		for (int i=0; i<pPartIndexes.Count; i++)
		{
			// Adds up the RYB colours of the parts and normalizes after each one. A colour of
			// exactly (0.8,0.8,0.8) replaces the running sum, and later parts mix into it. An
			// empty list gives zero.
			pColor = Game.RYB [Player.level.parts [pPartIndexes [i]].colorIndex];
			
			if (pColor.x == 0.8f && pColor.y == 0.8f && pColor.z == 0.8f)
			{
				pReturn = pColor;
			}
			else
			{
				pReturn.x += pColor.x;
				pReturn.y += pColor.y;
				pReturn.z += pColor.z;
				pReturn = ColorHelper.Normalize(pReturn);
			}
		}
		
		return pReturn;
	}

	private void Parts_ProcessColor ()
	{
		color = Parts_ParseColor (partIndexes);
	}

	public void Parts_Flash ()
	{
		// Places a copy of the face mesh under the same parent with the same transform. It is
		// pushed out along the side normal by DOT_THRESHOLD so it sits in front of the face.
		flashObject = new GameObject ();
		MeshRenderer pMeshRenderer = flashObject.AddComponent<MeshRenderer>();
		MeshFilter pMeshFilter = flashObject.AddComponent<MeshFilter>();

		// The mesh is copied so that destroying it on completion leaves the shared mesh alone.
		pMeshFilter.mesh = Instantiate (mesh) as Mesh;
		pMeshRenderer.material = ReferenceManager.INSTANCE.Materials_GetByName ("Cube_Flash");

		flashObject.transform.parent = transform.parent;
		flashObject.transform.localPosition = transform.localPosition;
		flashObject.transform.localRotation = transform.localRotation;
		flashObject.transform.localScale = transform.localScale;

		flashObject.transform.position += side.normal * DOT_THRESHOLD;

		AnimatorColor pAnimatorColor = flashObject.AddComponent<AnimatorColor> ();
		pAnimatorColor.__completed = (pGameObject) => {
			GameObject.Destroy (pMeshFilter.mesh);
			GameObject.Destroy (pGameObject);
		};
		pAnimatorColor.tween = Tween.Mode.Sin180;
		pAnimatorColor.colorName = "_TintColor";
		pAnimatorColor.to = new Color (1, 1, 1, 1);
		pAnimatorColor.from = ColorHelper.RYBToRGB (color);
		// Starts fully transparent in the face colour and eases toward white; the object and its
		// mesh copy are destroyed when the tween completes.
		pAnimatorColor.from.a = 0;
		pAnimatorColor.Play (0.5f, Animator.Mode.OneShot);
	}
	 
	private IEnumerator SelectPart(float time)
	{
        GuiDebug.Log("SelectPart: " + time);
        yield return new WaitForSeconds (time);
        // The snap radius is the screen width / 37.5, clamped to 4–24 pixels. A screen 600 wide
        // gives 16; one 1200 wide gives 32, clamped to 24.
        float rad = Mathf.Max(4, Mathf.Min(24, 1f / 37.5f * Screen.width));
        // Lifts only if isDownInPart is still set after the wait (Background clears it on a long
        // drag, touch up clears it here) and the finger is within the radius.
        if (SceneGame.instance.cube.isDownInPart && isSnapping(Input.mousePosition, touchDownPosition, rad))
        {
            // Makes the next Background.DetectMovement use up the swipe instead of flipping.
            SceneGame.instance.background.isWaitingToSelectPart = true;
            touchPauseDownAt = SceneGame.inputTouch.eventPosition;
            touchPauseTime = 0;
            touchPauseActive = true;
			
			var pAudio = AudioManager.instance.Make("LiftPiece_0");
			pAudio.pitch = 1 + UnityEngine.Random.value * 0.2f;
			pAudio.Play();
        }
    }

    private bool isSnapping(Vector2 A, Vector2 B, float rad)
    {
        GuiDebug.Log("Finger slip: " + (B - A).magnitude + " / "+rad);
        return ((B - A).magnitude <= rad);
    }

	public void Event_Touch_Down ()
	{
		if (!locked && partIndexes.Count > 0)
		{
            SceneGame.instance.cube.isDownInPart = true;
			touchDownPosition.x = Input.mousePosition.x;
			touchDownPosition.y = Input.mousePosition.y;

            // The touch is also forwarded at once, so a drag can still become a flip.
            StartCoroutine (SelectPart (0.3f));
			SceneGame.instance.background.Event_Touch_Down ();
		}
		else
		{
            SceneGame.instance.background.Event_Touch_Down();
		}
	}

	public void Event_Touch_Up ()
	{
		GuiDebug.Log ("TOUCH UP B");
        SceneGame.instance.cube.isDownInPart = false;
		touchPauseActive = false;

		// Runs on every touch up, including when no removal began.
		side.cube.Parts_Remove_Complete ();

        SceneGame.instance.Edit_FlatFaceAdd(cube.facesFlat.IndexOf(this));
        if (SceneGame.instance.designer.active) SceneGame.instance.designer.SetFace(this);
        SceneGame.instance.background.Event_Touch_Up();
	}

	public void Event_Touch_Over ()
	{
		// A dot above 0.1 means the face points toward negative z, the side facing the camera.
		float pDot = Vector3.Dot (Vector3.back, normal);
		over = true;

		if (SceneGame.instance.parts.floatingActive && !locked && cube.facesFlatFaceIndex != flatlIndex && pDot > DOT_THRESHOLD)
		{
			// A Folding part may only go onto an empty face; a part with material None may go onto
			// any unlocked face.
			if (
			(SceneGame.instance.parts.floatingPart.material == Part.PartMaterial.Folding && partIndexes.Count == 0) || 
			SceneGame.instance.parts.floatingPart.material == Part.PartMaterial.None)
			{
				cube.Faces_FlatSelect(this, SceneGame.instance.parts.floatingPart);
			}
		}
	}

	public void Event_Touch_Out ()
	{
		over = false;
		cube.Faces_FlatDragOff ();
	}
}
