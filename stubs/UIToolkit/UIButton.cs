// Stand-in for the 2D UI library UIToolkit's buttons, written from this project's callers. A
// button that is not hidden fires onTouchUpInside when a finger goes down and comes up inside it
// (its toolkit checks the touches).
using System;

public class UIButton : UISprite
{
	public event Action<UIButton> onTouchUpInside;

	protected UIButton(UIToolkit manager, int xPos, int yPos) : base(manager, xPos, yPos)
	{
	}

	/// <summary>A button of the image at xPos, yPos pixels from the top left of the screen.</summary>
	public static UIButton create(UIToolkit manager, string filename, string highlightedFilename, int xPos, int yPos)
	{
		return new UIButton(manager, xPos, yPos);
	}

	internal void TouchUpInside()
	{
		if (onTouchUpInside != null) onTouchUpInside(this);
	}
}

public class UIStateButton : UIButton
{
	UIStateButton(UIToolkit manager, int xPos, int yPos) : base(manager, xPos, yPos)
	{
	}

	public static new UIStateButton create(UIToolkit manager, string filename, string highlightedFilename, int xPos, int yPos)
	{
		return new UIStateButton(manager, xPos, yPos);
	}
}
