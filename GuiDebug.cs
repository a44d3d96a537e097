/*
 * Collects log messages into one static, newline-joined string and draws it as a gray label in the
 * top-left corner while the instance exists and its own enabled flag is set.
 */
using UnityEngine;

/// <summary>
/// GUI debug.
/// </summary>
public class GuiDebug : MonoBehaviour 
{
	public static GuiDebug instance;	
	
	private static int _maxLines 	= 8;
	private static string _buffer 	= string.Empty;
	private static int _bufferLength;
	
	public Texture2D texBkg;
	
	private GUIStyle style = new GUIStyle();
	
	public bool enabled = true;
	
	void Awake()
	{
		instance = this;
		style.normal.textColor = Color.gray;
		style.normal.background = texBkg;
	}
	
	void OnGUI()
	{
		if(instance != null && enabled)
		{
			string[] lines = _buffer.Split('\n');
			// The label grows 15 pixels per line, so 4 lines give a height of 60.
			int height = lines.Length * 15;
			GUI.Label(new Rect(0, 0, 256, height), _buffer, style);	
		}
	}
	
	/// <summary>
	/// Log the specified message.
	/// </summary>
	public static void Log(string msg)
	{
		if(instance != null && instance.enabled)
		{
			// After 71 messages have piled up, the next call empties the buffer before appending.
			if(_bufferLength > 70) 
			{
				clear();
			}
			if(_buffer.Length == 0) 
			{
				_bufferLength = 0;
			}
			else 
			{
				_buffer += "\n";
			}
			_buffer += msg;
			_bufferLength++;
		}
	}
	
	public static void clear()
	{
		_buffer = string.Empty;
		_bufferLength = 0;
	}
}
