using System;
using System.Collections;
using UnityEngine;
using System.Xml;

/// <summary>
/// MoreGames
/// </summary>
public class SoapMoreGames : MonoBehaviour
{
	//##################
	//
	// User's CHANGE!!!
	//
	//##################
	
	// The urls of the more games data
	public string urlGoogle		= string.Empty;
	public string urlApple		= string.Empty;
	public string urlAmazon		= string.Empty;
	public string urlSamsung	= string.Empty;
	
	private static string gameObjectName	= "Soap More Games";
	private static string _urlTex			= string.Empty;
	
	// Singleton
	public static	SoapMoreGames instance;
	private static	WWW 			_www; 				// www of type data for request and download
	private static	XmlDocument     _xml;				// xml from the www
	private static  GUIStyle		_guiStyle;			// is required for GUI rendering
	private static	Rect 			_screenSafeArea;	// area where the features can be rendered, which doesn't overlap with the share-bar
	private static	Rect 			_screenOrginalArea;	// original size of the loaded Texture
	private static 	Action 			_onCloseFunctionCall;
	
	// User GameObjects
	public Texture2D texBackground;		// the background
	public Texture2D texCloseButton;	// Button at the bottom, where the user has to close the area
	public Texture2D texLoadingSpinner;	// Texture which spins, until the texture, where the more games is written on, is there

	// User's support-GameObject
	// is used for the gui Rendering
	public static Rect rectTexture;
	public Vector2 posCloseButton = new Vector2();
	private float widthCloseButton = 0.2f; 						
	
	// private local varirables
	private static bool 		_renderResult;				// the initial rendering isn't activated
	public static Texture2D 	texture;					// the loaded more games Texture
	public static Rect[]  		rectangles; 				// if the textures is clicked, the position is safed in this
	public static string[] 		clickUrls;					// rectangles are mapped with these strings, the link for the sequence
	private static float 		fadeAlpha;					// steering the fadeAlpha
	private float 				timeFadeInOut = 0.3f;		// user variable to steer the settings
	
	
	/// <summary>
	/// Sets up the singleton
	/// </summary>
	void Start() 
	{
		if (instance == null)
		{
			this.gameObject.name = gameObjectName;
			instance = this;
		}
	}
	
	/// <summary>
	/// Close of More Games
	/// </summary>
	public static void Close()
	{
		_renderResult = false;
	}
	
	/// <summary>
	/// Load with an area specified, where the more games should be rendered ( to not conflict with the share-bar )
	/// </summary>
	public static void Load(Rect screenArea)
	{
		_screenSafeArea = screenArea; 
		_onCloseFunctionCall = null;
		_renderResult = true;
		_Load ();
	}
	
	/// <summary>
	/// Load more games with for the world area specified
	/// </summary>
	public static void Load(Rect screenArea, Action onCloseFunctionCall)
	{
		_screenSafeArea = screenArea; 
		_onCloseFunctionCall = onCloseFunctionCall;
		_renderResult = true;
		_Load ();
	}
	
	/// <summary>
	/// Load more games with for the world area specified
	/// </summary>
	public static void Load()
	{
		_screenSafeArea = new Rect(0,0,Screen.width, Screen.height);
		_onCloseFunctionCall = null;
		_renderResult = true;
		_Load ();
	}
	
	/// <summary>
	/// The url to load the more games data from
	/// </summary>
	public string url
	{
		get
			{ 
				// The getter always returns the Amazon url, whatever the build platform; the other
				// three url fields are not read here.
				return urlAmazon;
			}
	}
	
	/// <summary>
	/// Loads a specific URL, and fades it in.
	/// </summary>
	private static void _Load()
	{
		Debug.Log ("LOAD MORE GAMES TEXTURE");
		
		fadeAlpha = 0;
		
		// singleton
		if( instance == null) 
		{
			GameObject go = new GameObject( gameObjectName );
			instance = go.AddComponent<SoapMoreGames>();
		} 
				
		// if the xml didn't get load, because it failed before or it's the first time, start to load
		if( texture == null )
		{
			// The XML and texture are only fetched while texture is null, so a later Load reuses
			// the first download and its layout.
			instance.StartCoroutine( instance.eStartLoading() );	
		} else
			_renderResult = true;
		
		// Every Load starts a fresh fade from 0; a fade still running from an earlier call keeps
		// writing fadeAlpha at the same time.
		instance.StartCoroutine( instance.eFadeIn() );
	}
	
	/// <summary>
	/// Loads the entire thing as xml and passes it over to a xml parser. 
	/// </summary>
	IEnumerator eStartLoading()
	{		
		_guiStyle = new GUIStyle();
		
		_www = new WWW( url );
		// Yielding the WWW suspends the coroutine until the request finishes or fails.
		yield return _www;
		
		if( _www.error == null )
		{
			// Succeded loading data
			Debug.Log("Loaded following XML "+_www.data.ToString() );
			// convert into xml
			_xml = new XmlDocument ();
			// Only the first child of the document is parsed, so the img and map elements must sit
			// directly under the first node.
			_xml.LoadXml( _www.data );
			
			// call parsing method
			ParseXML( _xml.FirstChild );
			
		}
		else
		{
			Debug.Log("ERROR: "+_www.error);	
		}
	}
	
	/// <summary>
	/// Parses the loaded xml and sets some regions which are clikcable.
	/// </summary>
	private static void ParseXML(XmlNode xmlNode)
	{
		int tmpWidth = 0;
		
		// loop the xml
		foreach(XmlNode node in xmlNode.ChildNodes)
		{
			// get "img" from the xml
			if(node.Name == "img")
			{
				// Convert.ToInt16 throws when the width is above 32767 or not a number, and then
				// the whole parse stops.
				int newWidth = Convert.ToInt16(node.Attributes.GetNamedItem("width").Value);
				
				// set the highest texture, if total 2 textures are in there
				if((xmlNode.ChildNodes.Count) > 2)
				{
					// calculate the difference between the screen width and the texture width, the smaller the better fits
					float diffCurrent = Math.Abs(tmpWidth - _screenSafeArea.width);
					// With more than two children, each img replaces the one kept so far when it is
					// closer to the safe-area width; one further away is skipped, and the nodes after
					// it, such as the map, are still read.
					float diffNew		= Math.Abs (newWidth - _screenSafeArea.width);
					
					// if the "old" screen fits, nothing needs to change
					if(diffNew > diffCurrent)
					{
						Debug.Log ("Stay with the former Size, good enough");
						continue;					
					} else
						tmpWidth = newWidth;		
				}
				
				// for the first texture set the original size and the optimal position and size in the given screen area
				_screenOrginalArea = new Rect(0,0,Convert.ToInt16(node.Attributes.GetNamedItem("width").Value), Convert.ToInt16(node.Attributes.GetNamedItem("height").Value));
				
				// calculate the relative position
				float newTexWidth = _screenSafeArea.width;
				// Width is fitted first; for example a 640x960 image in a 320x480 area gives
				// 320x480, and in a 320x400 area the height is too big.
				float newTexHeight = newTexWidth / _screenOrginalArea.width * _screenOrginalArea.height;
				
				// check if the height fits
				if( newTexHeight > _screenSafeArea.height)
				{
					newTexHeight 	= Mathf.Min(_screenSafeArea.height , newTexHeight);
					// That case becomes 400 high and 400/960*640 = 266.7 wide, so the aspect ratio
					// is kept.
					newTexWidth 	= newTexHeight / _screenOrginalArea.height * _screenOrginalArea.width;	
				}
				
				rectTexture.width = newTexWidth;
				rectTexture.height = newTexHeight;
				
				// Centres the image in the safe area, offset by the area's own origin.
				rectTexture.x = _screenSafeArea.x + _screenSafeArea.width / 2 - newTexWidth / 2; 
				rectTexture.y = _screenSafeArea.y + _screenSafeArea.height / 2 - newTexHeight / 2;

				// form the URL together
				_urlTex = instance.url.Substring(0, instance.url.LastIndexOf("/")) + "/" + node.Attributes.GetNamedItem("src").Value;
							
			} else if(node.Name == "map")
			{
				// loop within the image map tag
				rectangles = new Rect[(node.ChildNodes.Count)];					// only the areas are stored, which are checked and say something about a link
				// clickUrls is index-aligned with rectangles; OnGUI opens clickUrls[i] for a press
				// on rectangles[i].
				clickUrls  = new string[(node.ChildNodes.Count)];				// the link of the area is saved in here
				int tmpCounter = 0;
				
				// the hit map area mapping content, stores only the href links and the rectangle which allows a click on the texture
				foreach(XmlNode xmlMapNode in node.ChildNodes)
				{
					string xmlTitle = xmlMapNode.Attributes.GetNamedItem("href").Value;
					string xmlCoordinates = xmlMapNode.Attributes.GetNamedItem("coords").Value;
					
					// parse the coordinates
					string[] coordinate = xmlCoordinates.Split(new Char[]{','});
					
					// get the region to click including position and width, height
					Rect tmpRect = new Rect(Convert.ToInt16(coordinate[0]), Convert.ToInt16(coordinate[1]), (Convert.ToInt16(coordinate[2]) - Convert.ToUInt16(coordinate[0])), (Convert.ToInt16(coordinate[3]) - Convert.ToUInt16(coordinate[1])));
					// Retargeting uses rectTexture and _screenOrginalArea, so the map must come
					// after the img in the XML or the division uses zero sizes.
					tmpRect = getRetargeted(tmpRect);
					
					// store the regions and titles
					rectangles[tmpCounter] = tmpRect;
					clickUrls[tmpCounter] = xmlTitle;
					tmpCounter++;
				}
			}
		}
	
		// after finishing dowloading and parsing start to download the more games texture
		instance.StartCoroutine(instance.eLoadTexture(_urlTex));
	}
	
	/// <summary>
	/// Loads the one texture which was declared before
	/// </summary>
	private IEnumerator eLoadTexture(string url)
	{
		Debug.Log ("LOAD TEXTURE: "+url);
		
		WWW www = new WWW( url );
		yield return www;
		
		// A failed download leaves texture null, so the next Load fetches it again.
		if( www.error == null )
		{
			texture = www.texture;
			
			Debug.Log ("TEXTURE READY");
		}
	}
	
	/// <summary>
	/// Calculates the click area to the new postion and relative new width and height. So there is no need for updating the situation, when the orientation changes.
	/// </summary>
	/// <returns>
	/// The rectangle, where you relatively have to click on now on screen.
	/// </returns>
	/// <param name='inpRect'>
	/// The rectangle, which gets re-targeted
	/// </param>
	static Rect getRetargeted(Rect inpRect)
	{
		// Scales from source pixels into screen space; a 100-pixel x on a 640-wide image drawn 320
		// wide at x 10 becomes 60.
		return new Rect()
				{	x = inpRect.x / (_screenOrginalArea).width * rectTexture.width + rectTexture.x,
					y = inpRect.y / (_screenOrginalArea).height * rectTexture.height + rectTexture.y,
					width = inpRect.width / (_screenOrginalArea).width * rectTexture.width,
					height = inpRect.height / (_screenOrginalArea).height * rectTexture.height
				};		
	}
	
	/// <summary>
	/// A Coroutine to fade in
	/// </summary>
	IEnumerator eFadeIn()
	{
		Debug.Log ("FADE IN");
		
		_renderResult = true;
		fadeAlpha = 0;
		
		float iterations 	= 30;
		float timeStep 		= timeFadeInOut / iterations;
				
		for(int counter=0; counter < iterations; counter++)
		{
			// Runs from 1/30 up to 1.
			fadeAlpha = (counter + 1) / iterations;
			yield return new WaitForSeconds(timeStep);
		}
	}
	
	/// <summary>
	/// A Coroutine to fade out
	/// </summary>
	IEnumerator eFadeOut()
	{
		Debug.Log("FADE OUT");
		
		float iterations 	= 30;
		float timeStep 		= timeFadeInOut / iterations;
				
		for(int counter=0; counter < iterations; counter++)
		{
			// Runs from 1 down to 1/30, then rendering is switched off.
			fadeAlpha = 1-counter / iterations;
			yield return new WaitForSeconds(timeStep);
		}
		_renderResult = false;
	}
	
	/// <summary>
	/// Renders the GUI
	/// </summary>
	void OnGUI()
	{
		if( _renderResult )
		{
			Color oldColor = GUI.color;
			oldColor.a = fadeAlpha;
			GUI.color = oldColor;
			
			// display background
			if ( instance.texBackground != null)
			{
				GUI.DrawTexture( new Rect(0,0, Screen.width, Screen.height),
					instance.texBackground );
			}
			
			// display the more games texture, when it's fully Loaded
			if ( texture != null )
			{
				GUI.DrawTexture( rectTexture, texture );
			} else if( texLoadingSpinner != null)		// while waiting, show a loading icon
			{
				// rotate around the center and display the loading icon
				Matrix4x4 prevMat = GUI.matrix;
				
				// rotation
				Vector2 spinnerCenter = new Vector2( Screen.width / 2f ,Screen.height / 2f) ;
				float secondsPerTurn = 0.4f;
				// The modulo makes one full turn every 0.4 seconds.
				float angle = Time.time % secondsPerTurn / secondsPerTurn * 360;
				
				GUIUtility.RotateAroundPivot(angle, spinnerCenter );
				
				GUI.DrawTexture(
                new Rect(
                    spinnerCenter.x - texLoadingSpinner.width/2f,
                    spinnerCenter.y - texLoadingSpinner.height/2f,
                    texLoadingSpinner.width,
                    texLoadingSpinner.height),
                texLoadingSpinner);
				
				// Restores the matrix so the rotation does not affect the buttons drawn after it.
				GUI.matrix = prevMat;
			}
			
			if(rectangles != null)
			{
				// check if the user clicked within the region - he has to click within -> no transparency
				for(int counter=0; counter < rectangles.Length; counter++)
				{
					// The empty GUIStyle draws nothing, so each region is an invisible hit area
					// over the image.
					if (GUI.Button (rectangles[counter], string.Empty, _guiStyle))
					{
						Application.OpenURL (clickUrls[counter]);
					}	
				}
			}
			
			// display a close button, to close the more games view
			if( instance.texCloseButton != null)
			{
				float width = widthCloseButton * Screen.width; 
				// Height is width times the texture's height/width ratio, so the image keeps its
				// aspect.
				float height = width * (texCloseButton.height) / (texCloseButton.width); 
				
				// calculate where the button will placed, posCloseButton stores relative values of (0-1)
				Rect posCloseRect = new Rect(instance.posCloseButton.x * Screen.width - width / 2, 
												instance.posCloseButton.y * Screen.height - height / 2, 
												width, 
												height);
				
				if (GUI.Button(posCloseRect ,instance.texCloseButton, _guiStyle ))
				{
					// Rendering stays on so the fade-out remains visible; eFadeOut switches it off
					// at the end.
					_renderResult = true;
					instance.StartCoroutine( instance.eFadeOut() );
					
					if(_onCloseFunctionCall != null)
					{
						_onCloseFunctionCall();
					}
				}
			}
		}
	}
}
