/*
 * Turns touches on the empty area around the cube into cube moves. Each frame Update runs three
 * steps in order: a two-finger twist check that banks the cube, a drag that turns the cube along
 * each axis, and a swipe check. The swipe check calls DetectMovement once the finger has moved
 * more than 60 pixels. DetectMovement reduces the swipe to one unit axis and flips the cube. It
 * does nothing if a twist happened or a face has started lifting a part. CubeFace forwards its
 * touch down and up events here, so both share the down, pressed and waiting flags.
 */
using System;
using UnityEngine;

public class Background : MonoBehaviour, ITouchable
{
	public Cube cube;
	// Finger position at Touch Down
	private Vector2 positionDown = new Vector2();
	// Finger position at Touch Up
	private Vector2 positionUp = new Vector2();
	/// <summary>
	/// Finger positions saved when the second finger lands (twistDown) and the latest positions
	/// (twistUp).
	/// </summary>
	private Vector2[] twistDown = new Vector2[2];
	private Vector2[] twistUp = new Vector2[2];
	// Distance for the move to occur
	public float flipThreshold = 20;
	public float bankThreshold = 40;

	public bool isWaitingToSelectPart = false;
	public bool down = false;
	public bool pressed = false;
	public bool waitingToDetect = false;
	private bool twistActive = false;
	private bool doubleTouched = false;
	private Vector2 moveDelta = new Vector2 ();
	private int moveXDirection;
	private int moveYDirection;

	public Texture2D[] textures = new Texture2D[4];

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The twist runs first so that doubleTouched is already set when DetectMovement runs later
		// in the same frame, which stops a one-finger flip.
		Twisting_Update ();
		Input_Update ();
		CheckMovement ();
	}

	public GameObject TouchableGameObject ()
	{
		return gameObject;
	}

	public void Init ()
	{
		SceneGame.instance.Input_Touchables_Add (this);
	}

	public void Level_Start ()
	{
		// The season value indexes textures, so the array needs an entry for every season value.
		renderer.material.SetTexture ("_MainTex", textures [(int)Player.level.season]);
	}

	private void Twisting_Update ()
	{
		// While a twist is active, doubleTouched is set again every frame. The twist ends when
		// fewer than two touches remain or after a bank.
		if (twistActive)
		{
			doubleTouched = true;
			
			if (TouchAmazonSafe.touchCount >= 2)
			{
				twistUp [0] = TouchAmazonSafe.touches [0].position;
				twistUp [1] = TouchAmazonSafe.touches [1].position;

				float T1 = Mathf.Sqrt(
				Mathf.Pow(twistDown[0].x - twistUp[0].x, 2) + Mathf.Pow(twistDown[0].y - twistUp[0].y, 2)
				);

				float T2 = Mathf.Sqrt(
					Mathf.Pow(twistDown[1].x - twistUp[1].x, 2) + Mathf.Pow(twistDown[1].y - twistUp[1].y, 2)
					);

				// Both fingers must each move more than 60 pixels from their start. If one moves
				// 80 and the other 40, nothing happens yet.
				if (T1 > 60 && T2 > 60)
				{
					Twisting_Touch_Process ();
				}
			}
			else
			{
				twistActive = false;
			}
		    }
		else
		{
			if (TouchAmazonSafe.touchCount >= 2)
			{
				twistActive = true;
				doubleTouched = true;
				twistDown [0] = TouchAmazonSafe.touches [0].position;
				twistDown [1] = TouchAmazonSafe.touches [1].position;
			}
		}
	}

	private void Twisting_Touch_Process ()
	{
		// The vector between the fingers, at the start and now, is normalized so that their dot
		// product is the cosine of the turn angle.
		Vector2 pDown = twistDown [0] - twistDown [1];
		Vector2 pUp = twistUp [0] - twistUp [1];
		pDown.Normalize ();
		pUp.Normalize ();

		// pNormal is pDown turned by (x,y)->(y,-x). For pDown (1,0) it is (0,-1). A
		// counter-clockwise twist then gives a negative dot, so Flip_Bank gets +1; a clockwise
		// twist gets -1.
		Vector2 pNormal = new Vector2 (pDown.y, pDown.x * -1);
		
		if (Vector2.Dot (pDown, pUp) < 0.9f)
		{
			// A dot below 0.9 means a turn of more than about 26 degrees. Clearing twistActive
			// makes the next frame that still has two fingers take new start positions, so a
			// longer twist can bank again.
			twistActive = false;
			cube.Flip_Bank((int) Mathf.Sign(Vector2.Dot(pNormal, pUp)) * -1);
		}
	}

	private void Input_Update ()
	{
		// Reduces the offset from positionDown to a sign per axis, with y inverted against x. A
		// finger moved right and up gives (-1, 1), and that is passed to Rotate on every frame the
		// touch is down.
		if (SceneGame.inputTouch.down)
		{
			moveDelta.x = positionDown.x - Input.mousePosition.x;
			moveDelta.y = positionDown.y - Input.mousePosition.y;
			
			if (moveDelta.x > 0)
			{
				moveXDirection = 1;
			}
			else if(moveDelta.x < 0)
			{
				moveXDirection = -1;
			}
			else
			{
				moveXDirection = 0;
			}

			if (moveDelta.y > 0)
			{
				moveYDirection = -1;
			}
			else if (moveDelta.y < 0)
			{
				moveYDirection = 1;
			}
			else
			{
				moveYDirection = 0;
			}

			moveDelta.x = moveXDirection;
			moveDelta.y = moveYDirection;
			
			cube.Rotate (moveDelta);
		}
	}

	private void CheckMovement ()
	{
		// A drag of over 60 pixels triggers detection only once, because DetectMovement clears
		// down.
		if (down && !DialogManager.isOpen && !cube.winningActive)
		{
			float pDelta = Mathf.Sqrt (
				Mathf.Pow (positionDown.x - Input.mousePosition.x, 2) +
				Mathf.Pow (positionDown.y - Input.mousePosition.y, 2)
				);
			
			if (pDelta > 60)
			{
                // Clearing this stops a pending part lift in CubeFace.SelectPart.
                SceneGame.instance.cube.isDownInPart = false;
				DetectMovement ();
			}
		}
	}

	public void Event_Touch_Down ()
	{
		// pressed makes further touch down events do nothing until Event_Touch_Up clears it.
		if (pressed || DialogManager.isOpen || cube.winningActive)
		{
			return;
		}

		pressed = true;
		GameUI.homePressed = false;
		GameUI.resetPressed = false;

		CheckInputPosition ();
	}

	public void Event_Touch_Up ()
	{
		GuiDebug.Log ("TOUCH UP A");
		pressed = false;
		down = false;
		waitingToDetect = false;
	}

	public void CheckInputPosition ()
	{
		if (!pressed)
		{
			return;
		}

		doubleTouched = false;

		// Touches at or below this height do not start a swipe. On a screen 1024 pixels wide, y
		// must be above 243.2.
		float pLine = 0.2375f * Screen.width;
		if (Input.mousePosition.y  > pLine)
		{
			positionDown.x = Input.mousePosition.x;
			positionDown.y = Input.mousePosition.y;
			down = true;
		}
		else
		{
			down = false;
			waitingToDetect = false;
		}
	}
	
	public void DetectMovement ()
    {
        // A face has started lifting a part, so the swipe is used up without a flip, and
        // waitingToDetect is left as it is.
        if (isWaitingToSelectPart)
        {
            isWaitingToSelectPart = false;
            down = false;
            return;
        }
		
		if (!doubleTouched && down)
		{
			positionUp.x = Input.mousePosition.x;
			positionUp.y = Input.mousePosition.y;

			Vector2 pDelta = positionUp - positionDown;
			
			if (pDelta.magnitude > flipThreshold)
			{
				Vector2 pNormal = new Vector2(pDelta.x, pDelta.y);
				pNormal.Normalize();

				// The larger axis sets the flip, and a tie goes to horizontal. x is inverted and y
				// kept, so a swipe of (50, 10) flips with (-1, 0).
				if (Mathf.Abs(pNormal.x) >= Mathf.Abs(pNormal.y))
				{
					pDelta.x = Mathf.Sign(pNormal.x) * -1;
					pDelta.y = 0;
				}
				else
				{
					pDelta.y = Mathf.Sign(pNormal.y) * 1;
					pDelta.x = 0;
				}

				cube.Flip(pDelta);
			}
		}
		
		down = false;
		waitingToDetect = true;
	}

	public void Event_Touch_Over ()
	{
	}

	public void Event_Touch_Out ()
	{
	}
}
