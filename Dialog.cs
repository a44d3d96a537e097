using UnityEngine;

/// <summary>
/// Base of the game scene's dialogs: a panel with a title, a text and one row of buttons, drawn in
/// OnGUI with UiFix.drawTextBox. Rects are given for a 640 x 960 screen (GUI coordinates, origin
/// at the top left) and stretched to the real screen by UiFix.getNRect. The buttons sit in the
/// band y 700 to 780, below the cube and above the parts tray; with one button its centre is
/// (320, 740), with three the centres are (140, 740), (320, 740) and (500, 740).
/// </summary>
public class Dialog : MonoBehaviour
{
	public const float		DESIGN_WIDTH		= 640;
	public const float		DESIGN_HEIGHT		= 960;
	
	public const float		BUTTON_WIDTH		= 160;
	public const float		BUTTON_HEIGHT		= 80;
	public const float		BUTTON_GAP			= 20;
	public const float		BUTTON_Y			= 700;
	
	public static readonly Rect	RECT_PANEL		= new Rect(40, 160, 560, 640);
	public static readonly Rect	RECT_TITLE		= new Rect(60, 190, 520, 80);
	public static readonly Rect	RECT_READ		= new Rect(80, 290, 480, 260);
	
	/// <summary>
	/// Draws the panel, xTitle and xRead.
	/// </summary>
	protected void Draw(string xTitle, string xRead)
	{
		GUI.Box(Scaled(RECT_PANEL), string.Empty);
		UiFix.drawTextBox(Scaled(RECT_TITLE), UiFix.fontStyle.title, xTitle, Color.white);
		UiFix.drawTextBox(Scaled(RECT_READ), UiFix.fontStyle.read, xRead, Color.white);
	}
	
	/// <summary>
	/// Button xIndex of a row of xCount centred on the screen; true in the frame it is pressed.
	/// </summary>
	protected bool Button(int xIndex, int xCount, string xLabel)
	{
		// Example: three buttons span 3 * 160 + 2 * 20 = 520 pixels, so the row starts at x 60.
		float x = (DESIGN_WIDTH - (xCount * BUTTON_WIDTH + (xCount - 1) * BUTTON_GAP)) / 2 + xIndex * (BUTTON_WIDTH + BUTTON_GAP);
		Rect oRect = Scaled(new Rect(x, BUTTON_Y, BUTTON_WIDTH, BUTTON_HEIGHT));
		
		bool pressed = GUI.Button(oRect, string.Empty);
		UiFix.drawTextBox(oRect, UiFix.fontStyle.button, xLabel, Color.white);
		
		return pressed;
	}
	
	/// <summary>
	/// Destroys the dialog's GameObject (at the end of the frame) and clears DialogManager.isOpen.
	/// </summary>
	protected void Close()
	{
		DialogManager.isOpen = false;
		Destroy(gameObject);
	}
	
	protected static Rect Scaled(Rect oRect)
	{
		return UiFix.getNRect(oRect.x, oRect.y, oRect.width, oRect.height, DESIGN_WIDTH, DESIGN_HEIGHT);
	}
}
