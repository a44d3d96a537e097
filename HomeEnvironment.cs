/*
 * Drives the home screen's 3D scene. It finds the logo, temple, sky, four season rocks, three
 * padlocks, lock messages and sparkle groups by tag, moves them to fixed positions, and turns taps
 * on screen regions into season selection. Create must run first, because every other method uses
 * the references and rectangles it fills. Player progress and the store's full-version flag decide
 * which padlocks are hidden and which sparkles show. Coroutines run on SceneHome.instance because
 * this class is not a MonoBehaviour. The pressed-rock fields and the message-open flag carry state
 * between calls.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Represents the environmental 3D object in the home screen.
/// </summary>
public class HomeEnvironment
{
	/// <summary>
	/// Animate-To position for the game logo image.
	/// </summary>
	public static Vector3 LOGO_TO = new Vector3(0.0120f, 1.4800f, 3.3090f);
	/// <summary>
	/// Animate-To position for the temple image.
	/// </summary>
	public static Vector3 TEMPLE_TO = new Vector3(1.0580f, 0.5770f, 3.3070f);
	/// <summary>
	/// Animate-To position for the sky image.
	/// </summary>
	public static Vector3 SKY_TO = new Vector3(-0.05f, 4.05f, 8.80f);
	/// <summary>
	/// Animate-To position for the  spring rock.
	/// </summary>
	public static Vector3 ROCK_SPRING_TO = new Vector3(-0.7520f, -0.7620f, 3.6810f);
	/// <summary>
	/// Animate-To position for the summer rock.
	/// </summary>
	public static Vector3 ROCK_SUMMER_TO = new Vector3(0.6430f, -0.7770f, 3.6810f);
	/// <summary>
	/// Animate-To position for the fall rock.
	/// </summary>
	public static Vector3 ROCK_FALL_TO = new Vector3(-0.8300f, -1.5030f, 3.45f);
	/// <summary>
	/// Animate-To position for the winter rock.
	/// </summary>
	public static Vector3 ROCK_WINTER_TO = new Vector3(0.6200f, -1.5300f, 3.45f);
	/// <summary>
	/// Animate-To position for the padlock on top of the summer rock.
	/// </summary>
	public static Vector3 LOCK_SUMMER_TO = new Vector3(0.7130f, -0.7080f, 3.6510f);
	/// <summary>
	/// Animate-To position for the padlock on top of the fall rock.
	/// </summary>
	public static Vector3 LOCK_FALL_TO = new Vector3(-0.6860f, -1.4480f, 3.4200f);
	/// <summary>
	/// Animate-To position for the padlock on top of the winter rock.
	/// </summary>
	public static Vector3 LOCK_WINTER_TO = new Vector3(0.7640f, -1.4850f, 3.3900f);

	/// <summary>
	/// Set from SceneHome.instance in SetProperties; its state gates input, and it receives the
	/// intro-complete callback and level-select requests.
	/// </summary>
	private SceneHome _home;

	private GameObject _logo;
	private GameObject _temple;
	private GameObject _sky;

	private GameObject _rockSpring;
	private GameObject _rockSummer;
	private GameObject _rockFall;
	private GameObject _rockWinter;

	private GameObject _lockSummer;
	private GameObject _lockFall;
	private GameObject _lockWinter;

	private GameObject _springSparkles;
	private GameObject _summerSparkles;
	private GameObject _fallSparkles;
	private GameObject _winterSparkles;

	private GameObject _glow;

	private GameObject _lockMessageSummer;
	private GameObject _lockMessageFall;
	private GameObject _lockMessageWinter;
	private GameObject _templeGlow;

	/// <summary>
	/// Set while a locked message is showing: from the start of its fade-in until DeactivateMessage
	/// clears it, about 3 seconds (2.5 plus 0.5). While it is set, other locked messages are
	/// ignored.
	/// </summary>
	private bool _isLockedMessageOpen;

	private Vector3 _inputPosition;
	/// <summary>
	/// Tap regions in screen pixels, built by CreateRects and tested against Input.mousePosition,
	/// whose origin is the bottom-left corner.
	/// </summary>
	private Rect _springRect;
	private Rect _summerRect;
	private Rect _fallRect;
	private Rect _winterRect;

	/// <summary>
	/// The rock under the current press, or null. _rockPressedActive records whether that rock was
	/// unlocked at press time and picks the restore tint: 1 for unlocked, 0.5 for locked.
	/// </summary>
	private GameObject _rockPressed;
	private bool _rockPressedActive;

	#region INTERFACE

	/// <summary>
	/// Create the 3D environment.
	/// </summary>
	public void Create()
	{
		// Order matters. SetProperties fills the object references and the lock state. CreateRects
		// reads the screen size now, so after a later resolution change the rectangles keep the
		// old size.
		SetProperties();
		CreateRects();
	}

	/// <summary>
	/// Updates the 3D environment.
	/// </summary>
	public void Update()
	{
		// Input is read only in the Season state, so the rocks ignore touches while another state,
		// such as the sales window's Sale state, is active.
		if (_home.state == HomeState.Season) CheckTouchInput();
	}

	/// <summary>
	/// Relocates the 3D objects with a zoom-out transformation.
	/// </summary>
	/// <param name="delay">Seconds to wait before start the transition.</param>
	/// <param name="activate">Determines if the objects should be made interactive.</param>
	public void ZoomOut(float delay, bool activate)
	{
		// A zero delay snaps every object into place and reports completion at once. Any other
		// value is passed as each tween's "time", so it sets how long the move lasts.
		if (delay == 0) {
			_logo.transform.position = LOGO_TO;
			_temple.transform.position = TEMPLE_TO;
			_sky.transform.position = SKY_TO;
			
			_rockSpring.transform.position = ROCK_SPRING_TO;
			_rockSummer.transform.position = ROCK_SUMMER_TO;
			_rockFall.transform.position = ROCK_FALL_TO;
			_rockWinter.transform.position = ROCK_WINTER_TO;
			
			_lockSummer.transform.position = LOCK_SUMMER_TO;
			_lockFall.transform.position = LOCK_FALL_TO;
			_lockWinter.transform.position = LOCK_WINTER_TO;
			_home.OnIntroComplete(activate);
		} else {
			iTween.MoveTo(_logo, iTween.Hash("position", LOGO_TO, "time", delay, "easetype", iTween.EaseType.easeOutQuart));
			iTween.MoveTo(_temple, iTween.Hash("position", TEMPLE_TO, "time", delay, "easetype", iTween.EaseType.easeOutQuart));
			iTween.MoveTo(_sky, iTween.Hash("position", SKY_TO, "time", delay, "easetype", iTween.EaseType.easeOutQuart));
			iTween.MoveTo(_rockSpring, iTween.Hash("position", ROCK_SPRING_TO, "time", delay, "easetype", iTween.EaseType.easeOutQuart));
			iTween.MoveTo(_rockSummer, iTween.Hash("position", ROCK_SUMMER_TO, "time", delay, "easetype", iTween.EaseType.easeOutQuart));
			iTween.MoveTo(_rockFall, iTween.Hash("position", ROCK_FALL_TO, "time", delay, "easetype", iTween.EaseType.easeOutQuart));
			// Only the winter rock tween carries the completion callback, with the caller's
			// activate flag. Because every tween has the same duration, this one stands for the whole
			// group.
			iTween.MoveTo(_rockWinter, iTween.Hash("position", ROCK_WINTER_TO, "time", delay, "oncompletetarget", _home.gameObject, "oncomplete", "OnIntroComplete", "oncompleteparams", activate, "easetype", iTween.EaseType.easeOutQuart));
			iTween.MoveTo(_lockSummer, iTween.Hash("position", LOCK_SUMMER_TO, "time", delay, "easetype", iTween.EaseType.easeOutQuart));
			iTween.MoveTo(_lockFall, iTween.Hash("position", LOCK_FALL_TO, "time", delay, "easetype", iTween.EaseType.easeOutQuart));
			iTween.MoveTo(_lockWinter, iTween.Hash("position", LOCK_WINTER_TO, "time", delay, "easetype", iTween.EaseType.easeOutQuart));
		}
	}

	/// <summary>
	/// Displays the completed stages of each season with some sparkling effects.
	/// </summary>
	public void ShowSparkles()
	{
		// Only the furthest completed season sparkles, judged from the progress entries at indexes
		// 35, 23 and 11, and fall and winter also need the full version. Example: with 30 entries,
		// entry 23 won and the full version, the first test fails on the count and fall sparkles
		// show. Without the full version, summer sparkles show if entry 11 is won.
		if (StoreManager.Instance.IsFullVersion() && Player.progress.Count >= 36 && Player.progress[35].wins > 0){
			// With all 48 entries present and the last one won, no container is faded in by this
			// call.
			if (Player.progress.Count == 48 && Player.progress[47].wins > 0){
				// Leave the game winter sparkles on
			} else {
				FadeSparkles(_winterSparkles);
			}
		} else if (StoreManager.Instance.IsFullVersion() && Player.progress.Count >= 24 && Player.progress[23].wins > 0){
			FadeSparkles(_fallSparkles);
		} else if (Player.progress.Count >= 12 && Player.progress[11].wins > 0){
			FadeSparkles(_summerSparkles);
		} else {
			FadeSparkles(_springSparkles);
		}
	}

	/// <summary>
	/// Starts to move the locks in a slight wave motion.
	/// </summary>
	public void MoveLocks()
	{
		HomeLock l;

		// Only locks still shown get the wave. HomeLock.StartMove ignores a lock that is already
		// moving and takes its current height as the centre of the wave.
		if (_lockSummer.active){
			l = (HomeLock)_lockSummer.GetComponent("HomeLock");
			l.StartMove();
		}

		if (_lockFall.active){
			l = (HomeLock)_lockFall.GetComponent("HomeLock");
			l.StartMove();
		}

		if (_lockWinter.active){
			l = (HomeLock)_lockWinter.GetComponent("HomeLock");
			l.StartMove();
		}
	}

	/// <summary>
	/// Stops the movement of the locks.
	/// </summary>
	public void StopLocks()
	{
		HomeLock l;

		// A stopped lock stays at whatever height the wave had reached, and the next StartMove
		// centres the wave on that height.
		if (_lockSummer.active){
			l = (HomeLock)_lockSummer.GetComponent("HomeLock");
			l.StopMove();
		}

		if (_lockFall.active){
			l = (HomeLock)_lockFall.GetComponent("HomeLock");
			l.StopMove();
		}

		if (_lockWinter.active){
			l = (HomeLock)_lockWinter.GetComponent("HomeLock");
			l.StopMove();
		}
	}

	/// <summary>
	/// Prevents transitions within the environmental scene.
	/// </summary>
	public void Freeze()
	{
		// Only the padlock motion is paused here; rock input goes on being read through Update.
		StopLocks();
	}

	/// <summary>
	/// Allows transition within the environmental scene.
	/// </summary>
	public void Unfreeze()
	{
		MoveLocks();
	}

	/// <summary>
	/// Unlocks the specified season and shows a sweet animation effect while doing so.
	/// </summary>
	/// <param name="season">The season to unlock.</param>
	public void Unlock(string season)
	{
		Debug.Log("UNLOCK THIS SEASON: " + season);
		Material mat;
		float shade = 0.5f;
		
		// The chosen lock is shown again and its rock dimmed to 0.5 grey. Then the lock fades out
		// while the rock brightens to white, and DisableLock later hides the lock. Any string
		// other than Summer, Fall or Winter does nothing.
		if (season == "Summer"){
			_lockSummer.active = true;
			mat = _rockSummer.renderer.material;
			mat.color = new Color(shade, shade, shade);
			_rockSummer.renderer.material = mat;
			// 2500 * 0.001f is 2.5 seconds, shorter than the 3-second wait in DisableLock, so the
			// fade ends before the lock is deactivated.
			iTween.FadeTo(_lockSummer, 0, 2500 * 0.001f);
			iTween.ColorTo(_rockSummer, new Color(1, 1, 1), 2500 * 0.001f);
			SceneHome.instance.StartCoroutine(DisableLock(_lockSummer));
		} else if (season == "Fall"){
			_lockFall.active = true;
			mat = _rockFall.renderer.material;
			mat.color = new Color(shade, shade, shade);
			_rockFall.renderer.material = mat;
			iTween.FadeTo(_lockFall, 0, 2500 * 0.001f);
			iTween.ColorTo(_rockFall, new Color(1, 1, 1), 2500 * 0.001f);
			SceneHome.instance.StartCoroutine(DisableLock(_lockFall));
		} else if (season == "Winter"){
			_lockWinter.active = true;
			mat = _rockWinter.renderer.material;
			mat.color = new Color(shade, shade, shade);
			_rockWinter.renderer.material = mat;
			iTween.FadeTo(_lockWinter, 0, 2500 * 0.001f);
			iTween.ColorTo(_rockWinter, new Color(1, 1, 1), 2500 * 0.001f);
			SceneHome.instance.StartCoroutine(DisableLock(_lockWinter));
		}
	}

	public void UnlockBuy()
	{
		// If the fall progress entry is already won, the fall padlock fades out and is later
		// deactivated. Otherwise the fall and winter padlocks only get SceneHome's normalLock
		// material, and the locks resume moving.
		if (Player.progress.Count >= 24 && Player.progress[23].wins > 0){
			iTween.FadeTo(_lockFall, 0, 2500 * 0.001f);
			iTween.ColorTo(_rockFall, new Color(1, 1, 1), 2500 * 0.001f);
			_lockWinter.renderer.material = SceneHome.instance.normalLock;
			SceneHome.instance.StartCoroutine(DisableLock(_lockFall));
		} else {
			_lockFall.renderer.material = SceneHome.instance.normalLock;
			_lockWinter.renderer.material = SceneHome.instance.normalLock;
			MoveLocks();
		}
	}

	#endregion

	#region ACTIONS

	/// <summary>
	/// Find the 3D environment object in the template scene and store their references for later use the script instance.
	/// </summary>
	private void SetProperties()
	{
		// FindGameObjectWithTag returns only active objects, so every tagged object must be active
		// in the scene when this runs. The messages and sparkles are hidden only after they are
		// found.
		_home = SceneHome.instance;

		_logo = GameObject.FindGameObjectWithTag("Logo");
		_temple = GameObject.FindGameObjectWithTag("Temple");
		_sky = GameObject.FindGameObjectWithTag("Sky");
		_rockSpring = GameObject.FindGameObjectWithTag("RockSpring");
		_rockSummer = GameObject.FindGameObjectWithTag("RockSummer");
		_rockFall = GameObject.FindGameObjectWithTag("RockFall");
		_rockWinter = GameObject.FindGameObjectWithTag("RockWinter");
		
		_lockSummer = GameObject.FindGameObjectWithTag("LockSummer");
		_lockFall = GameObject.FindGameObjectWithTag("LockFall");
		_lockWinter = GameObject.FindGameObjectWithTag("LockWinter");

		_lockMessageSummer = GameObject.FindGameObjectWithTag("LockMessageSummer");
		_lockMessageSummer.active = false;
		_lockMessageFall = GameObject.FindGameObjectWithTag("LockMessageFall");
		_lockMessageFall.active = false;
		_lockMessageWinter = GameObject.FindGameObjectWithTag("LockMessageWinter");
		_lockMessageWinter.active = false;

		_springSparkles = GameObject.FindGameObjectWithTag("SpringSparkles");
		_springSparkles.SetActiveRecursively(false);
		_summerSparkles = GameObject.FindGameObjectWithTag("SummerSparkles");
		_summerSparkles.SetActiveRecursively(false);
		_fallSparkles = GameObject.FindGameObjectWithTag("FallSparkles");
		_fallSparkles.SetActiveRecursively(false);
		_winterSparkles = GameObject.FindGameObjectWithTag("WinterSparkles");
		_winterSparkles.SetActiveRecursively(false);

		_templeGlow = GameObject.FindGameObjectWithTag("TempleGlow");
		_templeGlow.GetComponent<TempleGlow>().Initialize();

		_isLockedMessageOpen = false;
		
		// Must follow the lock and rock lookups, since it reads and changes those objects.
		CheckLocked();
	}

	/// <summary>
	/// Checks which locks are to be displayed depending in the player progress.
	/// </summary>
	private void CheckLocked()
	{
		Material mat;
		float shade = 0.5f;
		// A padlock is hidden only when its progress entry is won and HomeInfo.seasonUnlocked does
		// not name that season. Otherwise the rock is dimmed to 0.5 grey and the lock stays, so
		// Unlock can fade it out on this visit. Example: with entry 11 won and seasonUnlocked set
		// to Summer, the summer lock stays for the animation.
		if (Player.progress.Count >= 12 && Player.progress[11].wins > 0 && HomeInfo.seasonUnlocked != "Summer"){
			_lockSummer.active = false;
		} else {
			mat = _rockSummer.renderer.material;
			mat.color = new Color(shade, shade, shade);
			_rockSummer.renderer.material = mat;
		}
		if (StoreManager.Instance.IsFullVersion() && Player.progress.Count >= 24 && Player.progress[23].wins > 0 && HomeInfo.seasonUnlocked != "Fall"){
			_lockFall.active = false;
		} else {
			mat = _rockFall.renderer.material;
			mat.color = new Color(shade, shade, shade);
			_rockFall.renderer.material = mat;
		}
		if (StoreManager.Instance.IsFullVersion() && Player.progress.Count >= 36 && Player.progress[35].wins > 0 && HomeInfo.seasonUnlocked != "Winter"){
			_lockWinter.active = false;
		} else {
			mat = _rockWinter.renderer.material;
			mat.color = new Color(shade, shade, shade);
			_rockWinter.renderer.material = mat;
		}
	}

	/// <summary>
	/// Disables the specified lock after waiting time.
	/// </summary>
	/// <param name="obj">The lock game object to be disable.</param>
	private IEnumerator DisableLock(GameObject obj)
	{
		// After the wait, ShowSparkles re-reads progress and MoveLocks restarts the wave for the
		// locks that are still active.
		yield return new WaitForSeconds(3f);

		obj.active = false;
		ShowSparkles();
		MoveLocks();
	}

	private void CreateRects()
	{
		// Each rectangle is a fraction of the screen. On a 320x480 screen, spring covers x 27 to
		// 138 and y 131 to 177 measured from the bottom. The fall and winter regions sit nearest
		// the bottom edge, matching their lower rock positions.
		_springRect  = new Rect(0.084375f * Screen.width, 0.272916670f * Screen.height, 0.34687500f * Screen.width, 0.09583333f * Screen.height);
		_summerRect  = new Rect(0.571875f * Screen.width, 0.266666680f * Screen.height, 0.31875000f * Screen.width, 0.11875000f * Screen.height);
		_fallRect    = new Rect(0.015625f * Screen.width, 0.029166667f * Screen.height, 0.39375000f * Screen.width, 0.20208333f * Screen.height);
		_winterRect  = new Rect(0.600000f * Screen.width, 0.025000000f * Screen.height, 0.37500000f * Screen.width, 0.20416667f * Screen.height);
	}

	/// <summary>
	/// Displays the specified container of sparkles with fade in animation.
	/// </summary>
	/// <param name="container">The container game object that holds all the sparkle objects.</param>
	private void FadeSparkles(GameObject container)
	{
		// The whole container is activated before scaling. Each child needs a Sparkles component;
		// it is asked for 0.008 with a second argument of 0, then 0.04 with 3, a fivefold growth.
		container.SetActiveRecursively(true);
		GameObject obj;
		Sparkles s;
		foreach (Transform c in container.transform){
			obj = c.gameObject;
			s = (Sparkles)obj.GetComponent("Sparkles");
			s.ScaleTo(new Vector3(.008f,.008f,.008f), 0);
			s.ScaleTo(new Vector3(0.04f,0.04f,0.04f), 3);
		}
	}

	private void CheckMouseInput()
	{
		if (Input.GetMouseButtonDown(0)) CheckPress();
		else if (Input.GetMouseButtonUp(0)) CheckRelease();
	}

	private void CheckTouchInput()
	{
		// A touch that begins, moves and ends over several frames runs CheckPress, CheckMoved and
		// CheckRelease in turn. Other touch phases are ignored.
		foreach (Touch touch in TouchAmazonSafe.touches) {
			if (touch.phase == TouchPhase.Began) CheckPress();
			else if (touch.phase == TouchPhase.Moved) CheckMoved();
			else if (touch.phase == TouchPhase.Ended) CheckRelease();
		}
	}
	
	private void CheckPress()
	{
		// A press on any rock plays the click and tints the rock 0.7 grey. The spring rock always
		// counts as unlocked; the others count as unlocked only while their padlock is inactive.
		_inputPosition = Input.mousePosition;
		
		if (_springRect.Contains(_inputPosition)){
			AudioManager.instance.Make("RockClick_1").Play();
			_rockPressed = _rockSpring;
			_rockPressedActive = true;
			Material mat;
			float shade = _rockPressedActive ? 0.7f : 0.7f;
			mat = _rockPressed.renderer.material;
			mat.color = new Color(shade, shade, shade);
			_rockPressed.renderer.material = mat;
		} else if (_summerRect.Contains(_inputPosition)){
			AudioManager.instance.Make("RockClick_1").Play();
			_rockPressed = _rockSummer;
			_rockPressedActive = !_lockSummer.active;
			Material mat;
			float shade = _rockPressedActive ? 0.7f : 0.7f;
			mat = _rockPressed.renderer.material;
			mat.color = new Color(shade, shade, shade);
			_rockPressed.renderer.material = mat;
		} else if (_fallRect.Contains(_inputPosition)){
			AudioManager.instance.Make("RockClick_1").Play();
			_rockPressed = _rockFall;
			_rockPressedActive = !_lockFall.active;
			Material mat;
			float shade = _rockPressedActive ? 0.7f : 0.7f;
			mat = _rockPressed.renderer.material;
			mat.color = new Color(shade, shade, shade);
			_rockPressed.renderer.material = mat;
		} else if (_winterRect.Contains(_inputPosition)){
			AudioManager.instance.Make("RockClick_1").Play();
			_rockPressed = _rockWinter;
			_rockPressedActive = !_lockWinter.active;
			Material mat;
			float shade = _rockPressedActive ? 0.7f : 0.7f;
			mat = _rockPressed.renderer.material;
			mat.color = new Color(shade, shade, shade);
			_rockPressed.renderer.material = mat;
		}
	}

	private void CheckMoved()
	{
		_inputPosition = Input.mousePosition;
		
		// If the pointer leaves the pressed rock's region, the tint goes back to 1 or 0.5 and the
		// press is cleared. If it stays inside, the 0.7 tint remains.
		if (_rockPressed == _rockSpring){
			if (_springRect.Contains(_inputPosition)){
				// keep going
			} else {
				Material mat;
				float shade = _rockPressedActive ? 1 : 0.5f;
				mat = _rockPressed.renderer.material;
				mat.color = new Color(shade, shade, shade);
				_rockPressed.renderer.material = mat;
				
				_rockPressed = null;
				_rockPressedActive = true;
			}
		} else if (_rockPressed == _rockSummer){
			if (_summerRect.Contains(_inputPosition)){
				// keep going
			} else {
				Material mat;
				float shade = _rockPressedActive ? 1 : 0.5f;
				mat = _rockPressed.renderer.material;
				mat.color = new Color(shade, shade, shade);
				_rockPressed.renderer.material = mat;
				
				_rockPressed = null;
				_rockPressedActive = true;
			}
		} else if (_rockPressed == _rockFall){
			if (_fallRect.Contains(_inputPosition)){
				// keep going
			} else {
				Material mat;
				float shade = _rockPressedActive ? 1 : 0.5f;
				mat = _rockPressed.renderer.material;
				mat.color = new Color(shade, shade, shade);
				_rockPressed.renderer.material = mat;
				
				_rockPressed = null;
				_rockPressedActive = true;
			}
		} else if (_rockPressed == _rockWinter){
			if (_winterRect.Contains(_inputPosition)){
				// keep going
			} else {
				Material mat;
				float shade = _rockPressedActive ? 1 : 0.5f;
				mat = _rockPressed.renderer.material;
				mat.color = new Color(shade, shade, shade);
				_rockPressed.renderer.material = mat;

				_rockPressed = null;
				_rockPressedActive = true;
			}
		}
	}

	private void CheckRelease()
	{
		_inputPosition = Input.mousePosition;

		// The tint is restored first. The action below depends only on where the release lands,
		// not on which rock was pressed.
		if (_rockPressed != null){
			Material mat;
			float shade = _rockPressedActive ? 1 : 0.5f;
			mat = _rockPressed.renderer.material;
			mat.color = new Color(shade, shade, shade);
			_rockPressed.renderer.material = mat;
			_rockPressed = null;
		}

		if (_springRect.Contains(_inputPosition)){
			AudioManager.instance.Make("RockClick_1").Play();
			_home.ShowLevelSelect(Level.Season.Spring, 0);
		} else if (_summerRect.Contains(_inputPosition)){
			// A locked rock shows its message instead of opening level select. Each season plays
			// its own click sound, and spring always opens.
			if (!_lockSummer.active){
				AudioManager.instance.Make("RockClick_3").Play();
				_home.ShowLevelSelect(Level.Season.Summer, 0);
			} else {
				ShowLockedMessage(_lockMessageSummer);
			}
		} else if (_fallRect.Contains(_inputPosition)){
			if (!_lockFall.active){
				AudioManager.instance.Make("RockClick_0").Play();
				_home.ShowLevelSelect(Level.Season.Autumn, 0);
			} else {
				ShowLockedMessage(_lockMessageFall);
			}
		} else if (_winterRect.Contains(_inputPosition)){
			if (!_lockWinter.active){
				AudioManager.instance.Make("RockClick_2").Play();
				_home.ShowLevelSelect(Level.Season.Winter, 0);
			} else {
				ShowLockedMessage(_lockMessageWinter);
			}
		}
	}

	private void ShowLockedMessage(GameObject message)
	{
		// Only one message shows at a time. Taps on any locked rock are ignored until
		// DeactivateMessage clears the flag.
		if (_isLockedMessageOpen) return;
		
		_isLockedMessageOpen = true;

		// Alpha is set to zero before activation so the 0.3-second fade-in starts from
		// transparent.
		Color c = message.renderer.material.color;
        c.a = 0;
        message.renderer.material.color = c;
        
		message.active = true;
		iTween.FadeTo(message, 1, 0.3f);
		SceneHome.instance.StartCoroutine(HideMessage(message));
	}
	
	private IEnumerator HideMessage(GameObject message)
	{
		// The message stays visible for 2.5 seconds and then fades over 0.3 seconds.
		// DeactivateMessage waits 0.5 seconds, so the fade ends before the message is deactivated.
		yield return new WaitForSeconds(2.5f);
		iTween.FadeTo(message, 0, 0.3f);
		SceneHome.instance.StartCoroutine(DeactivateMessage(message));
	}
	
	private IEnumerator DeactivateMessage(GameObject message)
	{
		yield return new WaitForSeconds(0.5f);
		message.active = false;
		_isLockedMessageOpen = false;
	}

	#endregion

}
