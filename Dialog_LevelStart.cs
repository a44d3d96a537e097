using UnityEngine;

/// <summary>
/// Shown before a level that has a message; SceneGame.OpenLevelStart sets the fields right after
/// Make. "Play" starts play, which nothing else does for such a level.
/// </summary>
public class Dialog_LevelStart : Dialog
{
	public static readonly Rect	RECT_IMAGE	= new Rect(240, 560, 160, 120);
	
	public string		title;
	public string		message;
	public string		image;
	
	private Texture2D	imageTexture;
	
	/// <summary>
	/// Start runs after the fields are set, so the image is looked up by name among the textures of
	/// the scene's SpriteManager; a name it does not hold draws no image.
	/// </summary>
	void Start()
	{
		imageTexture = SceneGame.instance.spriteManager.Textures_GetByName(image);
	}
	
	void OnGUI()
	{
		Draw(title, message);
		
		if(imageTexture != null)
			GUI.DrawTexture(Scaled(RECT_IMAGE), imageTexture);
		
		if(Button(0, 1, "Play"))
		{
			Close();
			SceneGame.instance.Level_Start_Play();
		}
	}
}
