/*
 * Builds and drives the in-game screen chrome as shared static state: two door sprites that cover
 * the screen during loading, home, reset and tray sprites, and a full-screen black overlay. Init
 * must run first, because every other method reads the sprites it creates and the animators it
 * attaches. Init ends by starting Loading_Out, which slides the doors apart after a short wait.
 * Loading slides them back together and, when the right door finishes, hands control to the
 * scene's main-menu completion. BlinkOverlay starts a fade that Update advances one step per call,
 * and the level progresses at full black.
 */
using System.Collections;
using System;
using UnityEngine;

public class GameUI
{
	// SPRITES
	
	public static SpriteManager spriteManager;
	
	/// <summary>
	/// Home and reset start fully transparent and are faded in together with the tray by
	/// Nav_FadeIn.
	/// </summary>
	public static Sprite spriteHome;
	public static Sprite spriteReset;
	public static Sprite spriteTray;
	
	private static UIStateSprite _doorLeft;
	private static UIStateSprite _doorRight;
	/// <summary>
	/// Each door half is sized to half the screen width and the full height, and only its position
	/// is ever animated.
	/// </summary>
	public static Sprite spriteDoorLeft;
	public static Sprite spriteDoorRight;
	
	// smaller sprite
	
	public static Sprite overlay;
	
	// STATIC VARIABLES
	
	public static bool homePressed;
	/// <summary>
	/// Each flag is set on touch-down and read on touch-up, so a release that had no matching press
	/// on that button does nothing.
	/// </summary>
	public static bool resetPressed;

	// pseudo frame rate independent stuff
	
	public static bool fading;
	/// <summary>
	/// These are read by Update: fading gates all work, showing picks fade-in over fade-out, and
	/// hiding is set once the overlay reaches full black.
	/// </summary>
	public static bool showing;
	public static bool hiding;
	
	// TEXT
	
	public static GUIText textLevel;
	
	/// <summary>
	/// Each call makes a fresh set of sprites and sizes them from the current Screen dimensions.
	/// SceneGame.instance must already exist, because this method writes its scroll threshold and
	/// starts a coroutine on it.
	/// </summary>
	public static void Init( SpriteManager pManager )
	{
		spriteManager = pManager;
	    
		fading = false;
		
		// MAIN GUI

		spriteDoorLeft = Sprite.Make( spriteManager, SpriteManager.SpriteMaterial.Diffuse, spriteManager.Textures_GetByName( "Door_Left_4g" ) );
		// Scale is the wanted size divided by the sprite's width and height. On an 800x480 screen
		// with a 256x512 texture, x = 800/2/256 = 1.5625 and y = 480/512 = 0.9375, giving a
		// 400x480 door.
		spriteDoorLeft.scale = new Vector2(Screen.width / 2.0f / spriteDoorLeft.width, Screen.height / spriteDoorLeft.height);
		spriteDoorLeft.position = new Vector2(0, 0);
	    	
    	spriteDoorRight = Sprite.Make( spriteManager, SpriteManager.SpriteMaterial.Diffuse, spriteManager.Textures_GetByName( "Door_Right_4g" ) );
		spriteDoorRight.scale = new Vector2(Screen.width / 2.0f / spriteDoorRight.width, Screen.height / spriteDoorRight.height);
		// Both doors start in the closed position, covering the screen, and Loading_Out's start
		// points match these positions.
		spriteDoorRight.position = new Vector2(Screen.width - spriteDoorRight.width, 0);
		
		// NAV
		
		spriteHome = Sprite.Make( spriteManager, SpriteManager.SpriteMaterial.Diffuse, spriteManager.Textures_GetByName( "nav_home" ) );
		// Scale grows linearly with screen width: 0.35 on a 320-pixel-wide screen, 0.7 on 640.
		spriteHome.scale = (Vector2.one * 0.35f / 320.0f) * Screen.width;
		spriteHome.position = new Vector2( Screen.width - spriteHome.width, 0 );	
		
		spriteTray = Sprite.Make( spriteManager, SpriteManager.SpriteMaterial.Diffuse, spriteManager.Textures_GetByName( "item_tray_4g" ) );
		// The tray's height after this helper runs is used both to place it and for the scroll
		// threshold below.
		UiFix.scaleBackToNewScreen(spriteTray);
		spriteTray.position = new Vector2( 0, Screen.height - spriteTray.height );

		spriteReset = Sprite.Make( spriteManager, SpriteManager.SpriteMaterial.Diffuse, spriteManager.Textures_GetByName( "Reset" ) );
		spriteReset.scale = (Vector2.one * 0.35f / 320.0f) * Screen.width;
		spriteReset.position = new Vector2( 0, 0 );	
		
		// OVERLAY
		
		overlay = Sprite.Make( spriteManager, SpriteManager.SpriteMaterial.Diffuse, spriteManager.Textures_GetByName( "BlackTexture" ) );
		// The overlay covers the whole screen but stays hidden until BlinkOverlay shows it.
		overlay.scale = new Vector2( Screen.width / overlay.width, Screen.height / overlay.height );
		overlay.position = new Vector2(0, 0);	
		overlay.visible = false;

		// Part scrolling is bounded by the tray's top edge plus a margin of 28 per 480 screen
		// pixels. On a 480-high screen with a 100-high tray this gives 480 - 100 + 28 = 408. It
		// must come after the tray is sized.
		SceneGame.instance.parts.SCROLL_Y_THRESHOLD = Screen.height - spriteTray.height + (28 * (Screen.height / 480));
		
		// ANIMATORS
		
		AnimatorColor animator;
		
		// Nav_FadeIn and Nav_FadeOut fetch these animators with GetComponent, so they must exist
		// before either of those is called.
		animator = spriteHome.gameObject.AddComponent<AnimatorColor>();
		animator.colorName = "_TintColor";
		
		animator = spriteReset.gameObject.AddComponent<AnimatorColor>();
		animator.colorName = "_TintColor";
		
		animator = spriteTray.gameObject.AddComponent<AnimatorColor>();
		animator.colorName = "_TintColor";
		
		
		// Loading and Loading_Out set fresh endpoints on these animators before each play.
		AnimatorTransform transform = spriteDoorLeft.gameObject.AddComponent<AnimatorTransform>();
		transform.tween = Tween.Mode.In;
		transform.local = true;
		transform.ignoreTimeJump = true;
		
		transform = spriteDoorRight.gameObject.AddComponent<AnimatorTransform>();
		transform.tween = Tween.Mode.In;
		transform.local = true;
		transform.ignoreTimeJump = true;
		
		spriteHome.alpha = 0.0f;
		spriteReset.alpha = 0.0f;
		
		// This has to run after sizing, because it shrinks and offsets the hit areas using the
		// sprites' widths.
		Events_Set();
		
		//ye another random value to compensate for a reset script bug
		spriteTray.transform.localPosition += new Vector3(0,0,150);
		
		// The coroutine runs on SceneGame's instance because this plain static class cannot start
		// coroutines itself.
		SceneGame.instance.StartCoroutine( Loading_Out() );
	}
	
	/// <summary>
	/// Alpha moves by a fixed step per call, not per second. Fading in takes about 29 calls
	/// (1/0.035) and fading out about 34 (1/0.03).
	/// </summary>
	public static void Update()
	{
		if( fading )
		{
			if( showing )
			{
				overlay.alpha += 0.035f;
				
				// The level changes while the screen is fully black. Level_Progress runs once,
				// because fading is cleared first. The fade-out branch only runs after fading is
				// set again with showing false.
				if( overlay.alpha > 1.0f )
				{
					fading = false;
					showing = false;
					hiding = true;
					
					overlay.alpha = 1.0f;
					
					SceneGame.instance.Level_Progress();
				}
			}
			else
			{
				overlay.alpha -= 0.03f;
				
				// The overlay is clamped back to 0 and hidden so it stops drawing once it is
				// clear.
				if( overlay.alpha < 0.0f )
				{
					fading = false;
					showing = false;
					hiding = false;
					
					overlay.alpha = 0.0f;

					overlay.visible = false;
				}
			}
		}
	}
	
	public static void Dispose()
	{
	}
	
	public static void Level_Start()
	{
		Nav_FadeIn();
	}
	
	/// <summary>
	/// Tints the three sprites from transparent to half grey over one second. Each sprite is marked
	/// active only when its own animation completes.
	/// </summary>
	public static void Nav_FadeIn()
	{
		AnimatorColor animator;
		
		Sprite[] sprites = { spriteReset, spriteHome, spriteTray };
		
		foreach( Sprite sprite in sprites )
		{
			animator = sprite.gameObject.GetComponent< AnimatorColor >();
			
			animator.from = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
			animator.to = new Color( 0.5f, 0.5f, 0.5f, 0.5f );
			// Each call replaces the completion callback, so only the latest fade decides the
			// final active state.
			animator.__completed = delegate(GameObject oObject){ oObject.GetComponent< Sprite >().active = true; };
			
			animator.Play( 1.0f, Animator.Mode.OneShot );
		}
	}
	
	public static void Nav_FadeOut()
	{
		AnimatorColor animator;
		
		Sprite[] sprites = { spriteReset, spriteHome, spriteTray };
		
		foreach( Sprite sprite in sprites )
		{
			animator = sprite.gameObject.GetComponent< AnimatorColor >();
			
			animator.from = new Color( 0.5f, 0.5f, 0.5f, 0.5f );
			animator.to = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
			// Active is cleared only at the end, so the buttons stay active while they fade out.
			animator.__completed = delegate(GameObject oObject){ oObject.GetComponent< Sprite >().active = false; };
			
			animator.Play( 1.0f, Animator.Mode.OneShot );
		}
	}
	
	/// <summary>
	/// Slides both doors in from off-screen to meet at the middle in half a second. Rotation and
	/// scale are copied to both ends so only position changes.
	/// </summary>
	public static void Loading()
	{
		AnimatorTransform animator;
		
		animator = spriteDoorLeft.gameObject.GetComponent< AnimatorTransform >();
		animator.fromPosition = new Vector3( -spriteDoorLeft.width, 0, 0 );
		// The left door ends flush at the centre. On an 800-wide screen with a 400-wide door, it
		// moves from -400 to 0.
		animator.toPosition = new Vector3( Screen.width / 2.0f - spriteDoorLeft.width, 0, 0 );
		animator.fromRotation = spriteDoorLeft.transform.localRotation;
		animator.toRotation = spriteDoorLeft.transform.localRotation;
		animator.fromScale = spriteDoorLeft.transform.localScale;
		animator.toScale = spriteDoorLeft.transform.localScale;
		animator.Play( 0.5f, Animator.Mode.OneShot );
		
		animator = spriteDoorRight.gameObject.GetComponent< AnimatorTransform >();
		animator.fromPosition = new Vector3( Screen.width, 0, 0 );
		animator.toPosition = new Vector3( Screen.width / 2.0f, 0, 0 );
		animator.fromRotation = spriteDoorRight.transform.localRotation;
		animator.toRotation = spriteDoorRight.transform.localRotation;
		animator.fromScale = spriteDoorRight.transform.localScale;
		animator.toScale = spriteDoorRight.transform.localScale;
		// Only the right door's completion advances the game. Both doors use the same duration, so
		// they finish together.
		animator.__completed = delegate(GameObject oObject){ SceneGame.instance.Game_MainMenu_Complete(); };
		animator.Play( 0.5f, Animator.Mode.OneShot );

		AudioManager.instance.Make( "DoorsClose_0" ).Play();
	}
	
	/// <summary>
	/// This is the reverse of Loading: after 0.4 seconds each door slides off its own edge in 0.3
	/// seconds.
	/// </summary>
	public static IEnumerator Loading_Out()
	{
		yield return new WaitForSeconds(0.4f);
		
		// open the doors

		AnimatorTransform oAnimator;
		
		oAnimator = spriteDoorLeft.gameObject.GetComponent< AnimatorTransform >();
		oAnimator.fromPosition = new Vector3( 0, 0, 0 );
		oAnimator.toPosition = new Vector3( -spriteDoorLeft.width, 0, 0 );
		oAnimator.fromRotation = spriteDoorLeft.transform.localRotation;
		oAnimator.toRotation = spriteDoorLeft.transform.localRotation;
		oAnimator.fromScale = spriteDoorLeft.transform.localScale;
		oAnimator.toScale = spriteDoorLeft.transform.localScale;
		oAnimator.Play( 0.3f, Animator.Mode.OneShot );
		
		oAnimator = spriteDoorRight.gameObject.GetComponent< AnimatorTransform >();
		oAnimator.fromPosition = new Vector3( Screen.width - spriteDoorRight.width, 0, 0 );
		oAnimator.toPosition = new Vector3( Screen.width, 0, 0 );
		oAnimator.fromRotation = spriteDoorRight.transform.localRotation;
		oAnimator.toRotation = spriteDoorRight.transform.localRotation;
		oAnimator.fromScale = spriteDoorRight.transform.localScale;
		oAnimator.toScale = spriteDoorRight.transform.localScale;
		oAnimator.Play( 0.3f, Animator.Mode.OneShot );
		
		AudioManager.instance.Make( "DoorsOpen_0" ).Play();
		
		// This replaces any callback left on the right door by Loading with one that does nothing.
		oAnimator.__completed = delegate(GameObject obj){  };
	}

	/// <summary>
	/// Starts a fade to black from zero alpha, and Update does the rest. Calling it mid-fade
	/// restarts the fade from transparent.
	/// </summary>
	public static void BlinkOverlay()
	{
		overlay.alpha = 0.0f;
		overlay.visible = true;

		showing = true;
		hiding = false;
		
		fading = true;
	}

	/// <summary>
	/// Shrinks each hit area to 80%, and shifts home's area right so it stays against the sprite's
	/// right edge. If the area starts as wide as a 100-wide sprite, it becomes 80 wide and moves 20
	/// to the right.
	/// </summary>
	public static void Events_Set()
	{
		spriteHome.hitArea.width *= 0.8f;
		spriteHome.hitArea.height *= 0.8f;
		spriteHome.hitArea.x += spriteHome.width - spriteHome.hitArea.width;
		
		spriteHome.Events_Set
		(
			delegate( Sprite pSprite )
			{
				if(!SceneGame.instance.parts.floatingActive){
					homePressed = true;				
				}
			},
			delegate( Sprite pSprite )
			{									
				if( homePressed )
				{	
					homePressed = false;		
					
					// The click sound is chosen by appending a random integer suffix.
					AudioManager.instance.Make( "MenuClick_" + (int)(UnityEngine.Random.value * 2) ).Play();
					// floatingActive is checked again here. The click still sounds, but no pause
					// dialog opens if floatingActive became set after the press.
					if(!SceneGame.instance.parts.floatingActive){
						DialogManager.instance.Make("dialogPause", typeof(Dialog_Pause), null);						
					}
				}
			}					
		);
		
		spriteReset.hitArea.width *= 0.8f;
		spriteReset.hitArea.height *= 0.8f;
		
		spriteReset.Events_Set
		(
			delegate( Sprite pSprite )
			{
				if(!SceneGame.instance.parts.floatingActive){
					resetPressed = true;			
				}
			},
			delegate( Sprite pSprite )
			{									
				// Unlike home, this check comes first. If floatingActive is set at release, no
				// sound plays and resetPressed stays set.
				if(!SceneGame.instance.parts.floatingActive && resetPressed )
				{	
					resetPressed = false;		
					
					AudioManager.instance.Make( "MenuClick_" + (int)(UnityEngine.Random.value * 2) ).Play();

					SceneGame.instance.Level_Reset();
				}
			}					
		);
	}
}
