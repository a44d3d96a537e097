using UnityEngine;

/// <summary>
/// Fonts are read by reflection from the first UiFix to start, so one must be in the scene before
/// drawTextBox runs.
/// </summary>
public class UiFix : MonoBehaviour {
	public Font fontHeadline320;
	public Font fontHeadline480;
	public Font fontHeadline600;
	public Font fontButton320;
	public Font fontButton480;
	public Font fontButton600;
	public Font fontRead320;
	public Font fontRead480;
	public Font fontRead600;
	
	public Texture2D texBlackDebug;
	
	private static UiFix instance;
	/// <summary>
	/// Keep ascending; getScreenWidthId compares against entries 1 and 2, and its result is the
	/// suffix of the font field names, so changing a value means renaming those fields.
	/// </summary>
	private static int[] sizeWidthThresholds = new int[] {320, 480, 600}; //also accessed by getScreenWidthId
	
	void Start () {
		// The first instance wins, and later ones are ignored.
		if (instance == null) {instance = this;}
	}

	//designed for 320x480
	public static void setBoxCenterPosition(UISprite spr, Rect area)
	{
		setBoxCenterPosition(spr, area, 320, 480);	
	}

	//use design width and height to calculate UIBox's center position
	public static void setBoxCenterPosition(UISprite spr, Rect area, float designWidth, float designHeight)
	{
		//actually better method would be to fix UIBox to grid, in this way we dont have the posiblility to draw things pixel-level accurate
		float x = (area.x + area.width/2)/designWidth*Screen.width;
		// Example: area (0,0,320,480) with design 320x480 on a 640x960 screen gives centre
		// (320,-480).
		float y = (area.y + area.height/2)/designHeight*-Screen.height; // should invert as 2d flipped verticaly
		// Moves from centre to the corner: left by half the width, up by half the height, since y
		// runs negative downward.
		spr.position = new Vector3(x - spr.width/2, y + spr.height/2);
	}

	//default design640x960, stretch so it fit whole screen
	public static void scaleBackToNewScreen(Sprite sprCustom)
	{
		scaleBackToNewScreen(sprCustom, 640, 960, false);	
	}
	
	//method for only scaling Texture2D as the UiBox's, force scale x and y to be the same size (use average of both sides)
	public static void scaleBackToNewScreen(Sprite sprCustom, bool forceEvenRatio)
	{
		scaleBackToNewScreen(sprCustom, 640, 960, forceEvenRatio);	
	}
	
	//method for only scaling Texture2D as the UiBox's
	public static void scaleBackToNewScreen(Sprite sprCustom, float designWidth, float designHeight, bool forceEvenRatio)
	{
		Vector2 scale = getObjectScale(sprCustom.width, sprCustom.height, designWidth, designHeight);
		if (forceEvenRatio)
		{
			// Midpoint of the two scales: 1.0 and 2.0 give 1.5 on both axes.
			scale.x = scale.y = Mathf.Min(scale.x, scale.y) + (Mathf.Max(scale.x, scale.y) - Mathf.Min(scale.x, scale.y))/2.0f;
		}
		sprCustom.scale = scale;
	}

	//static because try to caught time maintain non-monobehavior object 
	//default design640x960, stretch so it fit whole screen
	public static void scaleBackToNewScreen(UISprite btn)
	{
		scaleBackToNewScreen(btn, 640, 960, false);	
	}
	
	//method for only scaling Texture2D as the UiBox's, force scale x and y to be the same size (use average of both sides)
	public static void scaleBackToNewScreen(UISprite btn, bool forceEvenRatio)
	{
		scaleBackToNewScreen(btn, 640, 960, forceEvenRatio);	
	}
	
	//method for only scaling Texture2D as the UiBox's
	public static void scaleBackToNewScreen(UISprite btn, float designWidth, float designHeight, bool forceEvenRatio)
	{
		Vector2 scale = getObjectScale(btn.width, btn.height, designWidth, designHeight);
		if (forceEvenRatio)
		{
			scale.x = scale.y = Mathf.Min(scale.x, scale.y) + (Mathf.Max(scale.x, scale.y) - Mathf.Min(scale.x, scale.y))/2.0f;
		}
		btn.localScale = new Vector3(scale.x, scale.y, 1);	
	}
	
	private static Vector2 getObjectScale(float iW, float iH, float designW, float designH)
	{
		// iW and iH cancel, leaving screen/design per axis; 1536 wide with design 640 gives 2.4. A
		// zero width or height gives NaN.
		return new Vector2(iW/designW*Screen.width/iW, iH/designH*Screen.height/iH);
	}
	
	//default design320x480 to scale
	public static Rect getNRect320x480(float x, float y, float width, float height)
	{
		// Example: (160,240,32,48) on a 640x960 screen becomes (320,480,64,96).
		return new Rect(x/320.0f*Screen.width, y/480.0f*Screen.height, width/320.0f*Screen.width, height/480.0f*Screen.height);
	}
	
	//input actual size as Rectangle, output stretched Rectangle
	public static Rect getNRect(float x, float y, float width, float height, float designWidth, float designHeight)
	{
		return new Rect(x/designWidth*Screen.width, y/designHeight*Screen.height, width/designWidth*Screen.width, height/designHeight*Screen.height);
	}
	
	//design320x480 - text size will soon be deprecate and just draw according to Screen size
	
	/*
	 * GUI.Box draws a box visually, draws it also as clickable area, with fitting GUIStyle can look much like text(object might be invisible, stretched so fit area by default)
	 * 		Although it's not really a box and only with style it need to be think of this way, down the road will be good to think of it as what need to draw rather than 
	 * 		hierachy level that started being apparent.
	 * 			like I should be packaging low level drawer so they don't need to be naked to the env
	 * GUI.Label can only place what originally designed for label, mainly text typo. But original aligment is top-left or missing when out of drawable area
	 */	
	public static void drawTextBox(Rect box, fontStyle fStyle, string text, Color textColor)
	{
		GUIStyle style = new GUIStyle();
		
		//need to pick font respective of screen size, it's implemented kinda stupidly like this, think better solutions
		if (fStyle == UiFix.fontStyle.title)
		{
			// The field name is built at runtime, so a renamed font field compiles but GetField
			// returns null and GetValue throws.
			style.font = (Font)(instance.GetType().GetField("fontHeadline" + getScreenWidthId()).GetValue(instance));
		}
		else if (fStyle == UiFix.fontStyle.button)
		{
			style.font = (Font)instance.GetType().GetField("fontButton" + getScreenWidthId()).GetValue(instance);
		}
		else if (fStyle == UiFix.fontStyle.read)
		{
			style.font = (Font)instance.GetType().GetField("fontRead" + getScreenWidthId()).GetValue(instance);
		}
		
		style.normal.textColor = textColor;
		//setting alignment for title&button, clickable Box need to be aligned center to get a better click function
		//don't know aligment property broken or what, especially horizental can't be set
		if (fStyle == UiFix.fontStyle.title || fStyle == UiFix.fontStyle.button)
		{
			style.alignment = TextAnchor.MiddleCenter;
		}
		else
		{
			style.alignment = TextAnchor.UpperLeft;
			style.wordWrap = true;
		}
		// GUI calls are only valid from OnGUI, so this must be called there.
		GUI.Box(box, text, style);
	}
	
	/// <summary>
	/// Width 479 gives "320", 480 to 599 gives "480", 600 and above gives "600".
	/// </summary>
	public static string getScreenWidthId()
	{
		if (Screen.width < (sizeWidthThresholds[1]))
		{
			return sizeWidthThresholds[0] + "";
		}
		else if (Screen.width < (sizeWidthThresholds[2]))
		{
			return sizeWidthThresholds[1] + "";
		}
		return sizeWidthThresholds[2] + "";
	}
	
	public enum fontStyle {read, button, title};
}
