using UnityEngine;

/// <summary>
/// Represents the sales mechanics in home scene (opening the image, displaying a buy button and a close button).
/// </summary>
public class HomeSales
{
	private bool _isOpen;
	private SceneHome _home;
	
	private Vector3 _inputPosition;
	private UIStateSprite _background;

	Rect _buyRect;
	Rect _closeRect;

	#region INTERFACE
	
	/// <summary>
	/// Determines whether this instance is open.
	/// </summary>
	public bool isOpen {
		get { return _isOpen; }
	}
	
    /// <summary>
    /// Create this instance.
    /// </summary>
	public void Create()
	{
		_isOpen = false;
		_home = SceneHome.instance;
		
		// The window is drawn by the sales toolkit. It stays hidden and transparent until Show.
		_background = UIStateSprite.create(_home.ui.salesToolkit, "SalesWindow.png", 0, 0);
		UiFix.scaleBackToNewScreen(_background);
		_background.positionCenter();
		_background.alpha = 0;
		_background.hidden = true;

		// Rects are given in a 320x480 reference layout and converted by UiFix. They use a
		// top-left origin, matching the flipped y in CheckRectangle.
		_buyRect   = UiFix.getNRect320x480( 83,  390, 159, 58);
		_closeRect = UiFix.getNRect320x480(256,    6,  65, 72);
	}

	/// <summary>
	/// Updates this instance.
	/// </summary>
	public void Update()
	{
		if (_home.state == HomeState.Sale) CheckTouchInput();
	}

	/// <summary>
	/// Starts the open animation.
	/// </summary>
	public void Show()
	{
		if (_isOpen) return;
		
		_isOpen = true;
		// Switching state stops the environment from reading taps and routes input here.
		_home.state = HomeState.Sale;
		_background.alpha = 0;
		_background.alphaTo(0.8f, 1f, Easing.Quartic.easeOut);
		_background.hidden = false;
		_home.ui.HideSettingsButton();
		// Freezing stops the padlock motion while the window is open. Unfreeze restarts it.
		_home.environment.Freeze();
		GAUtil.TrackPage("game/buy");
	}

	/// <summary>
	/// Starts the close animation.
	/// </summary>
	public void Hide()
	{
		// The first argument is the duration: a 0.3 s fade to 0, after which HideElements restores
		// the scene.
		UIAnimation a = _background.alphaTo(0.3f, 0, Easing.Quartic.easeOut);
		a.onComplete = HideElements;
	}

	/// <summary>
	/// Updates hide actions before or after the animation.
	/// </summary>
	private void HideElements()
	{
		_isOpen = false;
		_home.state = HomeState.Season;
		_background.hidden = true;
		_home.ui.ShowSettingsButton();
		_home.environment.Unfreeze();
	}
	
	private void CheckMouseInput()
	{
		if (Input.GetMouseButtonUp(0)) CheckRectangle();
	}
	
	private void CheckTouchInput()
	{
		foreach (Touch touch in TouchAmazonSafe.touches) {
			if (touch.phase == TouchPhase.Ended) CheckRectangle();
		}
	}

	private void CheckRectangle()
	{
		// Taps are ignored until the fade-in has fully reached alpha 1, and again during the
		// fade-out.
		if (_background.alpha != 1) return;

		_inputPosition = Input.mousePosition;
		// Input.mousePosition has a bottom-left origin. Flipping y matches the top-left rects.
		_inputPosition.y = Screen.height - _inputPosition.y;

		if (_closeRect.Contains(_inputPosition)){
			AudioManager.instance.Make("MenuClick_" + (int)(Random.value * 2)).Play();
			Hide();
		} else if (_buyRect.Contains(_inputPosition)){
			Debug.Log("BUY");
			AudioManager.instance.Make("MenuClick_" + (int)(Random.value * 2)).Play();
			// The window closes right after the purchase request, whatever the store reports.
			StoreManager.Instance.Buy();
			Hide();
		}
	}
	
	#endregion
}
