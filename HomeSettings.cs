/*
 * Builds and runs the home screen's settings overlay: a dimmed background, a sound toggle shown as
 * one of two stacked buttons, and three screen regions that link out or close the panel. Create
 * must run once first, because every other method uses the sprites and rects it builds. Show fades
 * the overlay in, sets the home state to Settings and freezes the environment. While that state
 * holds, Update passes finished touches to CheckRectangle. Hide fades out, and HideElements
 * restores the Season state only when the fade completes.
 */
using UnityEngine;

public class HomeSettings {

	// STATE
	private bool _isOpen;

	// REFERENCE
	private SceneHome _home;

	// INPUT
	private Vector3 _inputPosition;

	// UI
	private UIStateSprite _background;
	/// <summary>
	/// Both sound buttons sit in the same box; only the one matching AudioManager.isPlaying is
	/// visible, and each press swaps them.
	/// </summary>
	private UIButton      _soundOnButton;
	private UIButton      _soundOffButton;

	// SOAP AND FACEBOOK REFERENCES
	private Rect _soapRect;
	/// <summary>
	/// Hit areas in pixels with a top-left origin, derived in Create from screen fractions; on a
	/// 640x960 screen the soap area starts near x 101, y 447.
	/// </summary>
	private Rect _facebookRect;
	private Rect _closeRect;

	// CONSTRUCTORS ------------------------------------------------

	public HomeSettings() { }

	// GETTERS & SETTERS -------------------------------------------

	public bool isOpen { get { return _isOpen; } }

	// PUBLIC METHODS ----------------------------------------------

	public void Create() {
		_isOpen = false;
		
		// Needs SceneHome.instance already set with its ui.settingsToolkit assigned; HomeUI.Create
		// finds the toolkits before calling this.
		_home = SceneHome.instance;

		// BACKGROUND
		_background = UIStateSprite.create(_home.ui.settingsToolkit, "Options.png", 0, 0);
		UiFix.scaleBackToNewScreen(_background);
		_background.positionCenter();
		_background.alpha = 0;
		_background.hidden = true;

		// BUTTONS
		_soundOnButton = UIStateButton.create(_home.ui.settingsToolkit, "SoundOn.png", "SoundOn.png", 0, 0);
		UiFix.scaleBackToNewScreen(_soundOnButton);
		// The box is passed together with the 320x480 reference size it is expressed in.
		UiFix.setBoxCenterPosition(_soundOnButton, new Rect ( 171, 161, 91, 47 ), 320, 480);
		_soundOnButton.onTouchUpInside += OnSoundOnButtonPressed;
		_soundOnButton.alpha = 0;
		_soundOnButton.hidden = true;
		
		_soundOffButton = UIStateButton.create(_home.ui.settingsToolkit, "SoundOff.png", "SoundOff.png", 0, 0);
		UiFix.scaleBackToNewScreen(_soundOffButton);
		UiFix.setBoxCenterPosition(_soundOffButton, new Rect ( 171, 161, 91, 47 ), 320, 480);
		_soundOffButton.onTouchUpInside += OnSoundOffButtonPressed;
		_soundOffButton.alpha = 0;
		_soundOffButton.hidden = true;

		// SOAP AND FACEBOOK REFERENCES
		_soapRect = new Rect ( 0.1579652f * Screen.width, 
		                          0.46565565f * Screen.height, 
		                          0.33601072f * Screen.width, 
		                          0.17305976f * Screen.height);

		_facebookRect = new Rect ( 0.5167336f * Screen.width, 
		                          0.46654773f * Screen.height, 
		                          0.34136546f * Screen.width, 
		                          0.17127565f * Screen.height);
		
		_closeRect	  = new Rect (  0.15662651f * Screen.width, 
		                          0.65209633f * Screen.height, 
		                          0.6961178f * Screen.width, 
		                          0.09812667f * Screen.height);
	}

	/// <summary>
	/// Input is only read while the home state is Settings, which Show sets and HideElements
	/// reverts, so nothing reacts while the panel is closed.
	/// </summary>
	public void Update() {

		// GETS INPUT
		if ( _home.state == HomeState.Settings ) CheckTouchInput();

	}

	public void Show() {
		
		// IF ALREADY OPEN RETURN
		if ( _isOpen ) return;
		// Set before any fade starts, so a second Show during the fade-in returns early.
		_isOpen = true;

		// REFERENCES
		_home.state = HomeState.Settings;

		_background.alpha = 0;
		_background.alphaTo(0.8f, 1.0f, Easing.Quartic.easeOut);
		_background.hidden = false;

		// HEADER
		if ( !AudioManager.isPlaying ) {
			_soundOffButton.alpha = 0;
			_soundOffButton.alphaTo(0.8f, 1.0f, Easing.Quartic.easeOut);
			_soundOffButton.hidden = false;
		} else {
			_soundOnButton.alpha = 0;
			_soundOnButton.alphaTo(0.8f, 1.0f, Easing.Quartic.easeOut);
			_soundOnButton.hidden = false;
		} 

		// ENVIRONMENT
		_home.environment.Freeze();
		
		// ANALYTICS
		GAUtil.TrackPage("settings");
	}

	public void Hide() {

		// The background fade drives the teardown: its completion calls HideElements, so _isOpen
		// and the Settings state stay set for the 0.3 s fade and touches are still checked until
		// then.
		UIAnimation anim = _background.alphaTo(0.3f, 0.0f, Easing.Quartic.easeOut);
		anim.onComplete = HideElements;
		
		// HEADER
		_soundOnButton.alphaTo(0.3f, 0.0f, Easing.Quartic.easeOut);
		_soundOffButton.alphaTo(0.3f, 0.0f, Easing.Quartic.easeOut);
		
	}
	
	// PRIVATE METHODS ---------------------------------------------

	private void HideElements () {

		// STATE
		_isOpen = false;
		_home.state = HomeState.Season;
		
		// HIDE
		_background.hidden = true;
		_soundOnButton.hidden = true;
		_soundOffButton.hidden = true;

		// ENVIRONMENT
		_home.environment.Unfreeze();

	}

	// LISTENERS ----------------------------------------------------

	private void OnSoundOnButtonPressed (UIButton button) {
		
		// TURN OFF SOUND
		AudioManager.isPlaying = false;

		// CLICK
		AudioManager.instance.Make( "MenuClick_" + (int)(Random.value * 2 ) ).Play();
		
		// SWITCH AUDIO
		AudioManager.instance.ToggleSound();
		
		// BUTTONS
		_soundOnButton.hidden = true;
		// The swap is instant and at full alpha, unlike the 0.8 fade-in used by Show.
		_soundOnButton.alpha = 0;
		
		_soundOffButton.hidden = false;
		_soundOffButton.alpha = 1;
		
	}
	
	private void OnSoundOffButtonPressed (UIButton button) {

		// TURN ON SOUND
		AudioManager.isPlaying = true;

		// CLICK
		AudioManager.instance.Make( "MenuClick_" + (int)(Random.value * 2 ) ).Play();
		
		// SWITCH AUDIO
		AudioManager.instance.ToggleSound();
		
		// BUTTONS
		_soundOffButton.hidden = true;
		_soundOffButton.alpha = 0;
		
		_soundOnButton.hidden = false;
		_soundOnButton.alpha = 1;
		
	}

	// INPUT METHODS -----------------------------------------------
	
	private void CheckMouseInput () {
		if ( Input.GetMouseButtonUp(0) ) CheckRectangle();
	}

	private void CheckTouchInput () {
		// Every touch that ended this frame runs a full hit test, so two touches ending together
		// trigger it twice.
		foreach ( Touch touch in TouchAmazonSafe.touches ) {
			if ( touch.phase == TouchPhase.Ended ) CheckRectangle();
		}
	}

	private void CheckRectangle () {

		_inputPosition = Input.mousePosition;
		// Input.mousePosition counts y from the bottom; flipping it matches the rects' top-left
		// origin, e.g. y 100 on a 960-pixel screen becomes 860.
		_inputPosition.y = Screen.height - _inputPosition.y;

		if ( _soapRect.Contains(_inputPosition) ) {

			AudioManager.instance.Make( "MenuClick_" + (int)(Random.value * 2 ) ).Play();
			
			GAUtil.TrackEvent("linkOut", "soap", 0);
			// SOAP
			Rect normalizedRect = UiFix.getNRect(84,  92,  472, 769, 640, 960);
			
			// The normalized rect comes from a box in a 640x960 reference layout and is handed to
			// SoapMoreGames.Load before the panel hides.
			SoapMoreGames.Load(normalizedRect);

			// HIDE
			Hide();

		} else if ( _facebookRect.Contains(_inputPosition) ) {

			AudioManager.instance.Make( "MenuClick_" + (int)(Random.value * 2 ) ).Play();

			// Unlike the other two regions, this link-out leaves the panel open.
			GAUtil.TrackEvent("linkOut", "facebook", 0);
			// FACEBOOK
			Application.OpenURL("https://www.facebook.com/examplegame");		
			
		} else if ( _closeRect.Contains(_inputPosition) ) {

			AudioManager.instance.Make( "MenuClick_" + (int)(Random.value * 2 ) ).Play();

			// HIDE
			Hide();

		}

	}

}
