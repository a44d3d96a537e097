/*
 * Sets up and animates the home scene: it finds the UI toolkits by tag, builds the play, trophy
 * and settings buttons, the settings and sales panels and two door sprites, then runs one of two
 * door sequences. On first launch the doors close over the splash and reopen with the menu music,
 * the light ramps up and the play button slides in. When returning from a game the doors start
 * closed and simply open. Update ticks both panels, the light ramp and a volume fade that ends by
 * loading the game scene. This class is not a component, so every coroutine is started on
 * SceneHome.instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeUI {

	// STATE
	private bool      _updatingLight;
	/// <summary>
	/// _lightRatio is the running light intensity fed back each frame; _lightSpeed is the fraction
	/// of the remaining gap to 0.59 closed per frame.
	/// </summary>
	private float     _lightRatio;
	private float	  _lightSpeed;
	/// <summary>
	/// Set by OnDoorsClosed; while true, Update lowers the volume and loads the game scene when it
	/// reaches zero.
	/// </summary>
	private bool      _updatingAudio;

	// UI Toolkits
	public UIToolkit backgroundSpringToolkit;
	public UIToolkit doorsToolkit;
	public UIToolkit uiToolkit;
	public UIToolkit levelToolkit;
	public UIToolkit settingsToolkit;
	public UIToolkit salesToolkit;

	// OBJCTS
	private GameObject    _splashScreen;
	private Light		  _light;

	// UI
	private UIButton	  _playButton;
	private HomeSettings  _settings;
	private HomeSales 	  _sales;
	private HomeSeasonUnlocked _seasonUnlocked;
	private LevelSelectUI _level;

	// DOORS
	private UIStateSprite _doorLeft;
	private UIStateSprite _doorRight;
		
	private UIButton      _trophyButton;
	private UIButton      _settingsButton;

	// CONSTRUCTORS ------------------------------------------------
	
	public HomeUI() { }

	// GETTERS & SETTERS -------------------------------------------

	public HomeSeasonUnlocked seasonUnlocked { get { return _seasonUnlocked; } }

	public LevelSelectUI level { get { return _level; } }

	// PUBLIC METHODS ----------------------------------------------

	public void Create(bool backFromGame, bool activate) {

		// toolkit
		backgroundSpringToolkit = GameObject.FindGameObjectWithTag("BackgroundSpringToolkit").GetComponent<UIToolkit>();
		doorsToolkit = GameObject.FindGameObjectWithTag("DoorsToolkit").GetComponent<UIToolkit>();
		uiToolkit = GameObject.FindGameObjectWithTag("UIToolkit").GetComponent<UIToolkit>();
		levelToolkit = GameObject.FindGameObjectWithTag("LevelToolkit").GetComponent<UIToolkit>();
		settingsToolkit = GameObject.FindGameObjectWithTag("SettingsToolkit").GetComponent<UIToolkit>();
		salesToolkit = GameObject.FindGameObjectWithTag("SalesToolkit").GetComponent<UIToolkit>();

		// STATE
		_updatingLight = false;
		_lightRatio = 0;
		_updatingAudio = false;

		if (!ScreenUtil.isHighPerformance) {
			// The ramp in Update closes 8% of the gap per frame here, against 2% on
			// high-performance devices, so it needs fewer frames.
			_lightSpeed = 0.08f;
		} else {
			_lightSpeed = 0.02f;
		}

		// OBJECTS
		_splashScreen = GameObject.FindGameObjectWithTag("Splash");

		GameObject lightObject = GameObject.FindGameObjectWithTag("Light");
		_light = (Light)lightObject.GetComponent("Light");

		// UI
		_playButton = UIButton.create(uiToolkit, "PlayButton.png", "PlayButton.png", 0, 0);
		UiFix.scaleBackToNewScreen(_playButton);
		_playButton.onTouchUpInside += OnPlayButtonPressed;

		// The toolkits must be found first, because HomeSettings.Create builds its sprites on
		// settingsToolkit.
		_settings = new HomeSettings();
		_settings.Create();

		_sales = new HomeSales ();
		_sales.Create ();

		_seasonUnlocked = new HomeSeasonUnlocked ();

		_level = new LevelSelectUI();

		_doorLeft = UIStateSprite.create(doorsToolkit, "DoorLeft.jpg", 0, 0);
		_doorRight = UIStateSprite.create(doorsToolkit, "DoorRight.jpg", 0, 0);

		// Each door is scaled to cover half the screen width and the full height, e.g. a 512-wide
		// door on a 640-wide screen gets x scale 320/512 = 0.625.
		_doorLeft.scale = new Vector3 (Screen.width / 2f / _doorLeft.width, Screen.height / _doorLeft.height, 1 );
		_doorRight.scale = new Vector3 (Screen.width / 2f / _doorRight.width, Screen.height / _doorRight.height, 1 );

		_trophyButton = UIButton.create(uiToolkit, "Trophy.png", "Trophy.png", 0, 0);
		_trophyButton.onTouchUpInside += OnTrophyButtonPressed;
		_trophyButton.alpha = 0;
		_trophyButton.hidden = true;
		_trophyButton.localScale = new Vector3(0.9f, 0.9f, 1);
		
		_settingsButton = UIButton.create(uiToolkit, "SettingsIcon.png", "SettingsIcon.png", 0, 0);
		_settingsButton.onTouchUpInside += OnSettingsButtonPressed;
		_settingsButton.alpha = 0;
		_settingsButton.hidden = true;

		UiFix.scaleBackToNewScreen(_settingsButton, true); // fix bug black Screen
		UiFix.scaleBackToNewScreen(_trophyButton, true);   // fix bug black Screen
		
		// POSITION
		_playButton.position = new Vector3((int)(Screen.width - _playButton.width) / 2, -Screen.height, 0);
		
		_trophyButton.positionFromTopLeft(0, 0);
		_settingsButton.positionFromTopRight(0, 0);

		// CHECKS IF THIS IS AT THE START UP OR NOT
		if ( backFromGame ) {
			
			// DESTROYS SPLASH SCREEN
			Object.Destroy(_splashScreen);
			// Returning from a game: the splash is removed, the play button stays hidden below the
			// view, and the doors start meeting at the centre (the pose CloseDoors ends in), so
			// only the non-intro OpenDoors runs.
			_playButton.hidden = true;

			// DOORS
			_doorLeft.position = new Vector3 ( Screen.width / 2 - _doorLeft.width, 0, 0);
			_doorRight.position = new Vector3 ( Screen.width / 2, 0, 0);

			// SHOWS THE BUTTONS
			_trophyButton.alphaTo(0.4f, 1.0f, Easing.Linear.easeOut);
            // The trophy fades in either way, but is only unhidden when achievements are in use.
            if (SoapAmazonGameCircle.isUsingAnyGameAchivements())
            {
                _trophyButton.hidden = false;
            }

			_settingsButton.alphaTo(0.4f, 1.0f, Easing.Linear.easeOut);
			_settingsButton.hidden = false;

			SceneHome.instance.environment.ZoomOut(0.0f, activate);

			// RUNS LOGIC
			SceneHome.instance.StartCoroutine( OpenDoors(0.5f, false) );

		} else {

			// SETUPS
			_doorLeft.position = new Vector3 ( -_doorLeft.width, 0, 0);
			_doorRight.position = new Vector3 ( Screen.width, 0, 0);

			// Both start-up paths end in CloseDoors with isIntro true; with a carrier or LAN
			// connection the close is reached through ShowMoreGamesStartUp, which adds a further
			// 0.5 s delay.
			if ( Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ) {
				SceneHome.instance.StartCoroutine( ShowMoreGamesStartUp(0.5f) );
			} else {
				// RUNS LOGIC
				SceneHome.instance.StartCoroutine( CloseDoors(0.5f, true) );
			}
			
			// EXTRAS
			UpdateSplashMaterial();
		}
		
	}
	

	public IEnumerator ShowMoreGamesStartUp(float delay) {

		yield return new WaitForSeconds(delay);

		OnShowMoreGamesClose();
	}
	
	public void OnShowMoreGamesClose () {
		// RUNS LOGIC
		SceneHome.instance.StartCoroutine( CloseDoors(0.5f, true) );
	}

	public void Update() {

		// UPDATE SETTINGS
		_settings.Update();
		_sales.Update();

		// UPDATE AUDIO
		if (_updatingAudio) {
			// A step of 0.05 per frame takes a full volume of 1 down to 0 in 20 frames; the level
			// load happens only once because the flag is cleared first.
			AudioListener.volume -= 0.05f;
			if (AudioListener.volume <= 0) {
				_updatingAudio = false;
				AudioListener.volume = 0;
				
				Application.LoadLevel(SceneGame.NAME);
			}
		}
		
		// UPDATE LIGHT
		if (!_updatingLight) { return; }
		// Exponential approach to 0.59: with intensity reset to 0 and speed 0.02, the first step
		// gives 0.0118 and the next 0.0118 + 0.5782 * 0.02 ≈ 0.0234; once past 0.58 the value
		// snaps to 0.59 and the ramp stops.
		_lightRatio += (0.59f - _light.intensity) * _lightSpeed;
		
		_light.intensity = _lightRatio;
		if (_lightRatio > 0.58f) { 
			_light.intensity = 0.59f;
			_updatingLight = false;
		}
	}

	public void ShowSettingsButton () {
		_trophyButton.alphaTo(0.4f, 1.0f, Easing.Linear.easeOut);
        if (SoapAmazonGameCircle.isUsingAnyGameAchivements())
        {
            _trophyButton.hidden = false;
        }

		_settingsButton.alphaTo(0.4f, 1.0f, Easing.Linear.easeOut);
		_settingsButton.hidden = false;
	}

	public void HideSettingsButton () {

		// FADES BUTTON
		_trophyButton.alphaTo(0.1f, 0.0f, Easing.Linear.easeOut);
		_settingsButton.alphaTo(0.1f, 0.0f, Easing.Linear.easeOut);
		
		// The buttons fade out in 0.1 s but are only hidden by the coroutine after 0.3 s.
		SceneHome.instance.StartCoroutine( DeactivateSettingsButton() );
	}

	public void ShowSales () {
		_sales.Show();
	}

	// PRIVATE METHODS ---------------------------------------------

	public IEnumerator CloseDoors (float delay, bool isIntro) {

		yield return new WaitForSeconds(delay);

		// CLOSES THE DOORS
		Vector3 leftPosition  = new Vector3(Screen.width / 2 - _doorLeft.width, 0, 0);
		Vector3 rightPosition = new Vector3(Screen.width / 2, 0, 0);
		_doorLeft.positionTo(0.5f, leftPosition, Easing.Quartic.easeOut);
		// Only the right door's animation carries the completion callback; both doors share the
		// 0.5 s duration, so it marks the close of both.
		UIAnimation anim = _doorRight.positionTo(0.5f, rightPosition, Easing.Quartic.easeOut);

		// SOUND
		AudioManager.instance.Make("DoorsClose_0").Play();

		// REFERENCES
		if (!isIntro) {
			// A non-intro close hands off to OnDoorsClosed, which starts the volume fade that
			// loads the game scene.
			anim.onComplete = OnDoorsClosed;
		} else {
			anim.onComplete = OnDoorsIntroClosed;
		}
	}
	
	private IEnumerator OpenDoors (float delay, bool isIntro) {

		yield return new WaitForSeconds(delay);
		
		// OPEN DOORS
		Vector3 leftPosition  = new Vector3(-_doorLeft.width, 0, 0);
		Vector3 rightPosition = new Vector3(Screen.width, 0, 0);
		_doorLeft.positionTo(0.5f, leftPosition, Easing.Quartic.easeOut);
		_doorRight.positionTo(0.5f, rightPosition, Easing.Quartic.easeOut);

		// SOUND
		AudioManager.instance.Make("DoorsOpen_0").Play();
		AudioManager.instance.Make("MenuMusic_0").Play();

		// Only the intro opening starts the light ramp (after 0.35 s) and the play button slide
		// (after 0.6 s).
		if (isIntro) {
			// STARTS LIGHTING EFFECT
			SceneHome.instance.StartCoroutine( StartLighting() );

			// SHOW PLAY BUTTON
			SceneHome.instance.StartCoroutine( ShowPlayButton() );
		}

	}
	
	private void UpdateSplashMaterial() {
		Vector3 splashPosition = _splashScreen.transform.position;
		splashPosition.y = 0;
		
		_splashScreen.transform.position = splashPosition;
		Vector3 scale_ = _splashScreen.transform.localScale;
		
		_splashScreen.renderer.material = SceneHome.instance.splashMaterials[0];
		// The x scale shrinks in proportion to screen width: 0.23867 at 600 pixels, about 0.119 at
		// 1200.
		scale_.x = 0.23867f * (600f / Screen.width);
		
		_splashScreen.transform.localScale = scale_;
	}

	private IEnumerator StartLighting () {
		yield return new WaitForSeconds(0.35f);
		_updatingLight = true;
	}

	private IEnumerator ShowPlayButton () {

		yield return new WaitForSeconds(0.6f);

		// MOVE BUTTON
		_playButton.positionTo (
			0.5f, 
			new Vector3((int)(Screen.width - _playButton.width) / 2, -(int)(Screen.height - _playButton.height), 0), 
			Easing.Quartic.easeOut
		);

		// Product data is requested one second after the slide begins, through
		// InitializeGameCenter.
		SceneHome.instance.StartCoroutine( InitializeGameCenter() );
	}

	private IEnumerator InitializeGameCenter () {

		yield return new WaitForSeconds(1.0f);
	
		StoreManager.Instance.RequestProductData();
	}
	
	// LISTENERS ---------------------------------------------------
	
	private void OnPlayButtonPressed (UIButton button) {

		// SOUND
		AudioManager.instance.Make("PlayClick_0").Play();
		
		// ANALYTICS
		GAUtil.TrackPage("index");

		// ZOOM OUT
		SceneHome.instance.environment.ZoomOut(1.4f, true);
		
		// MOVE BUTTON
		UIAnimation anim = _playButton.positionTo (
			0.3f, 
			new Vector3((int)(Screen.width - _playButton.width) / 2, -Screen.height, 0), 
			Easing.Quartic.easeOut
		);
		
		// The button is hidden only after its 0.3 s slide off-screen finishes.
		anim.onComplete = HidePlayButton;
	}

	private void OnTrophyButtonPressed (UIButton button) {

		AudioManager.instance.Make( "MenuClick_" + (int)(Random.value * 2 ) ).Play();

        GameCenterUtil.ShowAchievements();
	}
	
	private void OnSettingsButtonPressed (UIButton button) {

		AudioManager.instance.Make( "MenuClick_" + (int)(Random.value * 2 ) ).Play();

		// The same button opens and closes the settings panel, depending on HomeSettings.isOpen.
		if ( _settings.isOpen ) {
			_settings.Hide();
		} else {
			_settings.Show();
		}
	}

	private void HidePlayButton () {
		_playButton.hidden = true;
	}
	
	private void OnDoorsIntroClosed() {
		// The splash is removed while the doors cover the screen, and the light is zeroed so the
		// Update ramp starts from darkness.
		Object.Destroy(_splashScreen);
		
		_light.intensity = 0;
		SceneHome.instance.StartCoroutine( OpenDoors(0.3f, true) );
	}

	private void OnDoorsClosed() {
		_updatingAudio = true;
	}

	private IEnumerator DeactivateSettingsButton ( ) {
		yield return new WaitForSeconds(0.3f);

		_trophyButton.hidden = true;
		_settingsButton.hidden = true;
	}

}
