using UnityEngine;

public class PlayerProgress
{
	private const char DELIMITER_PARTS = '|';
	private const int DATA_PARAMETER_COUNT = 4;

	public int levelIndex;				// The order of this level in the catalog list
	/// <summary>
	/// A level with a record always has at least one start when the record came from Levels_Start.
	/// </summary>
	public int starts;					// Number of times the level has been attempted (will be 0 or more)
	public int wins;					// Number of times the level has been won (will be 0 or more)
	public float bestTime = -1f;		// The lowest time (in seconds) that the level has been won in

	// Constructor with only level index
	public PlayerProgress( int pLevelIndex )
	{ levelIndex = pLevelIndex; }
	
	// Constructor with all values specified
	public PlayerProgress( int pLevelIndex, int pStarts, int pWins, float pBestTime )
	{ levelIndex = pLevelIndex; starts = pStarts; wins = pWins; bestTime = pBestTime; }

	// STATIC! Returns a new instance of this class built from one chunk of saved text, or null if the chunk doesn't hold valid data
	public static PlayerProgress Data_FromText( string xString )
	{
		PlayerProgress outputProgress = null;						// Return object for progress about the current saved level
		string [] progressData;										// Interim container for separate text/values that make up one progress
		
		progressData = xString.Split( DELIMITER_PARTS );			// Break the input chunk into a set of strings, each a piece of progress
		// Only a chunk with exactly four '|' parts is parsed; any other count gives null. Parse
		// errors are not caught here.
		if(progressData.Length == DATA_PARAMETER_COUNT) outputProgress = new PlayerProgress(	int.Parse( progressData[0] ), int.Parse( progressData[1] ), int.Parse( progressData[2] ), float.Parse( progressData[3] ) );
		
		return outputProgress;		// By this point, progress is either null (if data wasn't right) or holds a real, typed, one-level progress save file
	}
	
	// Returns a string that holds all the values in the properties of this object, separated by the parts delimiter character
	public string Data_ToString()
	{
		string outputString = levelIndex.ToString();
		outputString += DELIMITER_PARTS;
		outputString += starts.ToString();
		outputString += DELIMITER_PARTS;
		outputString += wins.ToString();
		outputString += DELIMITER_PARTS;
		// Float text follows the current culture, so a comma decimal separator will break
		// float.Parse on a machine set up differently.
		outputString += bestTime.ToString();

		return outputString;
	} 
}
