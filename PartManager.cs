using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrollable tray of parts. Parts in the tray sit at local x = index * SPACING, and at most one
/// floatingPart follows the touch, either lifted from the tray (AddingToCube) or spawned from a
/// cube face (RemovingFromCube).
/// </summary>
public class PartManager : MonoBehaviour
{
	public const float MATCH_THRESHOLD = 0.001f; //Dist between two positions that will count as "overlapping" parts for cube data adding.
	public const float SCROLL_THRESHOLD = 0.5f; //Frame-to-frame screen space maximum travel before scroll is set to inactive.
	public const float SCROLL_MOVE_MULTI = 4f; //Multiplier for lateral scroll speed when inertial scrolling.
	public const float SCROLL_MOVE_THRESHOLD = 0.1f; //Exit inertial scroll state when approximately aligned at last touch position.
	public const float SPACING = 11.45f; //Distance in game units between the centers of floating parts.
	public float SCROLL_Y_THRESHOLD = 395; //in screen space, a threshold of vertical difference between the initial touch and current position - used to initiate the floating part state machine.

	public enum FloatingMode {RemovingFromCube, AddingToCube}

	//External setups.
	public Material[] materials = new Material[4];
	public PartTray tray;

	//Levels.
	private Level level;

	//Placement.
	private Vector3 positionDefault;

	//Styling conforms to a tiled line with spacing between the squares.
	private float _verticalOffset;
	public List<GameObject> lines = new List<GameObject>();

	//Parts.
	public List<Part> parts = new List<Part>();

	//Scroll input.
	private bool scrolling; //Mouse has down but not up (except for certain cases).
	private Vector2 scrollMouseLast; //Mouse position to be updated each frame when is touch.
	private bool scrollMoveActive; //FALSE when object has reached it's move destination.
	private Vector3 scrollMoveTo; //World desired destination.

	//Floating.
	private bool floatingPending; //TRUE when mouse held but part has not yet been established as a floating object.
	public bool floatingActive;
	public MeshCollider floatingCollider;
	public Part floatingPart;
	private int floatingPartIndex;
	public FloatingMode floatingMode;

	//Metrics.
	public uint removeCount; //Tracks how many parts have been removed.


	//System Overrides.

	//Position defaults to left-justified.
	private void Start()
	{
		positionDefault = this.transform.localPosition;
	}

	private void Update()
	{
		//Order matters here.

		Scroll_Update();
		// Scroll_Update runs first because it can turn floatingPending into an active float this
		// frame, so Floating_Update then snaps the new part to the touch without a frame of lag.
		Floating_Update();

		//This is a check for the Amazon bug where sometimes it will only emit UP events every other time there is an UP event (it ALWAYS gets DOWN) - so part(s) become stuck to finger movement.
		if (TouchAmazonSafe.error)
		{
			GuiDebug.Log("RELEASE ALL PIECES");

			//All parts *should* already be unlocked at this point (they're all selected), but do an extra check here to be safe.
			foreach (Part p in parts)
			{
				p.Event_Touch_Up();
			}

			// Re-layout after the forced release so any part that was dragged snaps back to its
			// slot.
			this.Layout();

			//Vomit all events so nothing locks up if the user drags pieces all over the place while this happens.
			UniversalInput.FlushEvents();

			SceneGame.instance.background.Event_Touch_Up();
			DialogManager.instance.WorldHalt();
			DialogManager.instance.WorldResume();
		}
	}

	//Methods.
	public void Init()
	{
		_verticalOffset = 0.25f; //Y

		//Get rendering aspect for placing parts bar at left (or at center depending on scroll and part count).
		float h = Camera.main.orthographicSize * 2f;
		float w = (h / Screen.height) * Screen.width;

		//How tall the primitive box is : z scaling
		float height = 0.15625f * w;

		//How wide the primitive box is
		float width = 0.04375f * w;
		Debug.Log("Cam w,h: " + w + " , " + h);

		// Left-justifies the tray. For example, with w = 20: -10 + 3.125/2 + 0.875 = -7.5625.
		positionDefault.x = -w / 2f + height / 2f + width;
		this.transform.position = positionDefault;
		this.tray.Init(this);
	}

	private void Remove(Part oPart)
	{
		oPart.active = false;
		parts.Remove(oPart);
		SceneGame.instance.Input_Touchables_Remove(oPart);

		// Detach before Destroy because Destroy only takes effect at the end of the frame, and a
		// Layout or Lines_Render in the meantime would still see the child.
		oPart.transform.parent = null;
		UnityEngine.Object.Destroy(oPart.gameObject);

		this.Layout();
	}

	private void Add(int xPartIndex, int xColorIndex, Part.PartMaterial xMaterial, int xLevelPartIndex)
	{
		PartDefinition part = PartDefinition.CATALOG[xPartIndex];
		Part p = Part.Make(part);
		p.Init(this, part, xColorIndex, xMaterial, xLevelPartIndex);

		p.transform.parent = this.transform;
		p.transform.localPosition = new Vector3(0f, _verticalOffset, 0f);
		SceneGame.instance.Input_Touchables_Add(p);

		this.parts.Add(p);
	}

	/// <summary>
	/// Reassigns index and target position from list order, so it must run after every insert or
	/// remove to keep index matching the list slot.
	/// </summary>
	private void Layout()
	{
		for (int i = 0; i < parts.Count; i++)
		{
			parts[i].index = i;
			parts[i].position = new Vector3(i * SPACING, _verticalOffset, 0f);
		}

		this.Lines_Render();
	}

	public void Reset()
	{
		this.removeCount = 0;

		// Remove edits parts and re-runs Layout each time, so always take element 0 instead of
		// iterating the list.
		while (parts.Count > 0)
		{
			this.Remove(parts[0]);
		}

		this.transform.localPosition = positionDefault;

		this.Lines_Clear();
	}

	public void Show()
	{
		this.gameObject.active = true;
	}

	public void Hide()
	{
		this.Scroll_Halt();
		this.Reset();
		this.gameObject.active = false;
	}

	private void Lines_Clear()
	{
		for (int i = 0; i < lines.Count; i++)
		{
			UnityEngine.Object.Destroy(lines[i]);
		}

		lines.Clear();
	}

	private void Lines_Render()
	{
		this.Lines_Clear();

		// One divider between each pair of neighbours, so n parts get n-1 lines and an empty or
		// single-part tray gets none.
		for (int i = 0; i < (parts.Count - 1); i++)
		{
			GameObject line = UnityEngine.Object.Instantiate(ReferenceManager.INSTANCE.Objects_GetByName("Parts Line")) as GameObject;
			line.transform.parent = this.transform;
			lines.Add(line);
			// 5.725 is half of SPACING, which centres divider i between parts i and i+1.
			line.transform.localPosition = new Vector3(5.725f + i * SPACING, _verticalOffset, 0f);
		}
	}

	/// <summary>
	/// Spawns a fresh half-transparent, double-size copy of level part xPartIndex for dragging off
	/// the cube. It is not taken from parts, and floatingPartIndex is left unchanged.
	/// </summary>
	public void Floating_Start(int xPartIndex)
	{
		LevelPart levelPart = LevelManager.CATALOG[Player.levelIndex].parts[xPartIndex];
		PartDefinition part = PartDefinition.CATALOG[levelPart.partIndex];
		this.floatingPart = Part.Make(part);
		this.floatingPart.Init(this, part, levelPart.colorIndex, levelPart.material, xPartIndex);
		this.floatingPart.transform.parent = SceneGame.instance.transform;
		this.floatingPart.active = false; //Since this is not dragged from the tray, this needs to be false to enable it to receive input.
		this.floatingPart.transform.localScale = new Vector3(2f, 2f, 2f);

		Color c = this.floatingPart.renderer.material.GetColor("_TintColor");
		c.a *= 0.5f;
		this.floatingPart.renderer.material.SetColor("_TintColor", c);

		this.floatingMode = FloatingMode.RemovingFromCube;

		this.floatingActive = true;
	}

	public void Floating_Start(Part pPart)
	{
		this.floatingPart = pPart;
		// Saved so a failed drop can put the part back in the same slot. It must be read before
		// the Remove call below.
		this.floatingPartIndex = parts.IndexOf(pPart);
		this.floatingPart.active = false;
		SceneGame.instance.Input_Touchables_Remove(this.floatingPart);

		this.floatingPart.transform.parent = SceneGame.instance.transform;
		this.floatingPart.transform.localPosition = new Vector3();
		this.floatingPart.transform.localScale = new Vector3(2f, 2f, 2f);

		Color c = this.floatingPart.renderer.material.GetColor("_TintColor");
		c.a *= 0.5f;
		this.floatingPart.renderer.material.SetColor("_TintColor", c);

		this.parts.Remove(pPart);
		this.Layout();
		// The tray just got shorter, so clamp the scroll target again and let the ease-in run so
		// the tray does not sit past its new end.
		this.Scroll_Bound();

		this.scrollMoveActive = true;
		this.floatingMode = FloatingMode.AddingToCube;

		this.floatingActive = true;
	}

	private void Floating_Update()
	{
		if (this.floatingActive)
		{
			Vector3 mousePos = SceneGame.inputTouch.eventPosition;
			mousePos.y = SceneGame.instance.camera.pixelHeight - mousePos.y;
			mousePos = SceneGame.instance.camera.ScreenToWorldPoint(mousePos);
			mousePos.z = 0f;
			this.floatingPart.transform.position = mousePos;
		}
	}

	/// <summary>
	/// Each mode has a success path and a failure path. Removing with success, or adding with
	/// failure, puts the part back in the tray at full alpha and size 1. The other two paths
	/// destroy the floating object. Alpha is doubled to undo the earlier halving.
	/// </summary>
	public void Floating_Halt(bool xSuccess)
	{
		if (this.floatingMode == FloatingMode.RemovingFromCube)
		{
			if (xSuccess)
			{
				AudioSource audioSource = AudioManager.instance.Make("Remove_0");
				audioSource.pitch = 1f + (UnityEngine.Random.value * 0.2f);
				audioSource.Play();

				this.floatingPart.transform.parent = this.transform;
				this.floatingPart.transform.localScale = new Vector3(1f, 1f, 1f);

				Color c = this.floatingPart.renderer.material.GetColor("_TintColor");
				c.a *= 2f;
				this.floatingPart.renderer.material.SetColor("_TintColor", c);

				// The insert slot comes from the drop point, not from the part's old position.
				this.parts.Insert(Floating_GetIndex(), this.floatingPart);
				this.Layout();

				this.removeCount++;

				this.floatingPart.active = true;
				SceneGame.instance.Input_Touchables_Add(this.floatingPart);

				SceneGame.instance.Triggers_Check(LevelTrigger.Type.Remove);
			}
			else
			{
				this.floatingPart.transform.parent = null;
				UnityEngine.Object.Destroy(this.floatingPart.gameObject);
			}
		}
		else
		{
			if (xSuccess)
			{
				this.floatingPart.transform.parent = null;
				UnityEngine.Object.Destroy(this.floatingPart.gameObject);
			}
			else
			{
				AudioSource audioSource = AudioManager.instance.Make("Remove_0");
				audioSource.pitch = 1f + (UnityEngine.Random.value * 0.2f);
				audioSource.Play();

				this.floatingPart.transform.parent = this.transform;
				this.floatingPart.transform.localScale = new Vector3(1f, 1f, 1f);

				Color c = this.floatingPart.renderer.material.GetColor("_TintColor");
				c.a *= 2f;
				this.floatingPart.renderer.material.SetColor("_TintColor", c);

				this.parts.Insert(this.floatingPartIndex, this.floatingPart);
				this.Layout();

				this.floatingPart.active = true;
				SceneGame.instance.Input_Touchables_Add(this.floatingPart);
			}
		}

		this.floatingActive = false;
		this.floatingPending = false;
	}

	private int Floating_GetIndex()
	{
		Vector3 mousePos = SceneGame.inputTouch.eventPosition;
		// Converts the touch from screen space to tray-local space by hand, from pixels to ortho
		// world units. The y axis is flipped because eventPosition is measured from the top.
		mousePos.y = SceneGame.instance.camera.pixelHeight - mousePos.y;
						
		mousePos.x -= SceneGame.instance.camera.pixelWidth * .5f;
		mousePos.y -= SceneGame.instance.camera.pixelHeight * .5f;
						
		mousePos.x *= (SceneGame.instance.camera.orthographicSize / (SceneGame.instance.camera.pixelHeight * .5f));
		mousePos.y *= (SceneGame.instance.camera.orthographicSize / (SceneGame.instance.camera.pixelHeight * .5f));
						
		mousePos = SceneGame.instance.camera.transform.TransformPoint(mousePos);
		
		mousePos = transform.InverseTransformPoint(mousePos);
		
		// The clamp upper bound is Count, not Count-1, so a drop past the last part appends. For
		// example, x = 25 with SPACING 11.45 rounds to slot 2.
		return (int)Mathf.Clamp(Mathf.Round(mousePos.x / SPACING), 0f, parts.Count);
	}

	public int Floating_ApplySelected()
	{
		List<CubeFace> faces = SceneGame.instance.cube.Faces_GetSelected();

		//Check for empty "intersector" returned by GetFacesSelected() - happens when there are no faces to highlight based on current cube position and view angle.
		if (faces.Count > 0)
		{
			AudioSource audioSource = AudioManager.instance.Make("Put_0");
			audioSource.pitch = 1f + (UnityEngine.Random.value * 0.2f);
			audioSource.Play();

			SceneGame.instance.cube.Faces_ApplySelected(this.floatingPart.partIndex);

			//Level trigger check.
			SceneGame.instance.Triggers_Check(LevelTrigger.Type.Win);
		}

		return faces.Count;
	}

	public void Level_Start()
	{
		level = LevelManager.CATALOG[Player.levelIndex];
		LevelPart part;

		for (int i = 0; i < level.parts.Length; i++)
		{
			part = level.parts[i];
			// i is the part's index in the level, which later lets Floating_Start(int) rebuild the
			// same part.
			this.Add(part.partIndex, part.colorIndex, part.material, i);
		}

		this.removeCount = 0;
		this.Show();
		this.Layout();
		this.tray.Layout(level.parts.Length);
	}

	private void Scroll_Start()
	{
		scrollMouseLast = SceneGame.inputTouch.eventPosition;
		scrollMoveTo = this.transform.localPosition;
		scrolling = true;
		scrollMoveActive = true;
	}

	private void Scroll_Update()
	{
		if (scrolling && TouchAmazonSafe.touchCount <= 2)
		{
			Vector2 mousePos = SceneGame.inputTouch.eventPosition;
			// Pixel delta times world units per pixel (orthoSize / half pixel height), so the tray
			// tracks the finger 1:1 horizontally.
			scrollMoveTo.x += (mousePos.x - scrollMouseLast.x) * (SceneGame.instance.camera.orthographicSize / (SceneGame.instance.camera.pixelHeight * .5f));
			this.Scroll_Bound();
			scrollMouseLast = mousePos;
			scrollMoveActive = true;

			//Check for floating part creation or final, touch down only is regarded as "floaitng" - drag is regarded as scroll.
			//Initiates the floatingPart state machine with the current cached part via: floatingPart.
			if(floatingPending && SceneGame.inputTouch.eventPosition.y < SCROLL_Y_THRESHOLD)
			{
				this.Floating_Start(floatingPart);
				this.Scroll_Halt();
			}
		}

		if (this.scrollMoveActive)
		{
			if (Vector3.Distance(this.transform.localPosition, scrollMoveTo) > PartManager.SCROLL_MOVE_THRESHOLD)
			{
				float dist = Vector3.Distance(this.transform.localPosition, this.scrollMoveTo);
				float delta = dist * PartManager.SCROLL_MOVE_MULTI;
				float t = 1f;

				if (dist > 0f)
				{
					// t = 4 * deltaTime, so each frame closes a fixed fraction of the gap (an
					// exponential ease), about 6.7% at 60 fps. The clamp to 1 avoids overshoot on
					// long frames.
					t = Mathf.Clamp((delta * Time.deltaTime) / dist, 0f, 1f);
				}

				this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, scrollMoveTo, t);
			}
			else
			{
				// Snap once within 0.1 so the ease never creeps forever.
				this.transform.localPosition = scrollMoveTo;
				this.scrollMoveActive = false;
			}
		}
	}

	//Position is adjusted for touch down movement ONLY.  Overshoots and floating object "slide" checks done elsewhere.
	private void Scroll_Bound()
	{
		//Get rendering aspect for placing parts bar at left (or at center depending on scroll and part count).
		float h = Camera.main.orthographicSize * 2f;
		float w = (h / Screen.height) * Screen.width;

		//How tall the primitive box is : z scaling
		float height = 0.15625f * w;

		//How wide the primitive box is
		float width = 0.04375f * w;

		//Total length of all the tiles plus half of one tile
		float totalX = parts.Count * height + (parts.Count + 1) * width;

		//From the far left : Touch raw X = w (768)
		float a = this.positionDefault.x;
		// b is the leftmost allowed x, at which the last tile's end lines up near the screen's
		// centre line. If all tiles fit within w, scrolling is locked at the default position.
		float b = -(totalX - (w * 0.5f) + width);

		//Don't put it far enough left that it runs off the "bottom of the world".  Start at 0,0.
		if (totalX < w)
		{
			a = b = this.positionDefault.x;
		}

		this.scrollMoveTo.x = Mathf.Clamp(this.scrollMoveTo.x, b, a);
	}

	private void Scroll_Halt()
	{
		this.scrolling = false;
	}

	//Hooks from part.
	public void Event_Touch_Down(Part oPart)
	{
		if (oPart != null)
		{
			//Set flag to TRUE which will result in the part being floating once the final touch raw screen coord is past a certain threshold.
			this.floatingPending = true;
			this.floatingPart = oPart;

			//Turn *OFF* multitouch for floating object, it "pins" the floating part when a second part is is tapped (see PartTouchDown calls in Part.cs).  Scroll conditions dealt with in Scroll_Update event.
			Input.multiTouchEnabled = false;
		}

		// Every touch down starts a scroll, whether a part was touched or only the tray (null).
		this.Scroll_Start();
	}

	public void Event_Touch_Up(Part oPart)
	{
		GuiDebug.Log("TOUCH UP D");

		this.Scroll_Halt();

		//Ensure floating success when dragging parts onto the cube.
		if (this.floatingActive && floatingMode == FloatingMode.AddingToCube)
		{
			int countFacesSelected = this.Floating_ApplySelected();
			this.Floating_Halt(countFacesSelected > 0);
		}

		this.floatingPending = false;

		// Multitouch is re-enabled on every release, even when it was never disabled.
		Input.multiTouchEnabled = true;
	}
}
