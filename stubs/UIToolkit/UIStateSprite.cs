// Stand-in for the 2D UI library UIToolkit's state sprite, written from this project's callers,
// which use it as a plain sprite.
public class UIStateSprite : UISprite
{
	UIStateSprite(UIToolkit manager, int xPos, int yPos) : base(manager, xPos, yPos)
	{
	}

	/// <summary>A sprite of the image at xPos, yPos pixels from the top left of the screen.</summary>
	public static UIStateSprite create(UIToolkit manager, string filename, int xPos, int yPos)
	{
		return new UIStateSprite(manager, xPos, yPos);
	}
}
