using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class Player
{
	public enum PaintMode : byte { Add, Subtract }
	
	public static string KEY_GAME_COMPLETE = "QinkGameComplete"; // This is the persistent key we use to store whether the player has completed the game (stored as boolean)
	
	public static bool active = false;
	public static bool painting = false;
	public static PaintMode paintMode = PaintMode.Add;
	
	public static int levelIndex = 2;
	public static List<PlayerProgress> progress = new List<PlayerProgress>();
	public static float	time = 0.0f;

	public static Level level { get { return LevelManager.CATALOG[levelIndex]; } }

	private const char DELIMITER_PROGRESS = ':';

	public static void Init()
	{ Load(); active = true; }

	public static void Update()
	{	if(active) time += Time.deltaTime;	}

	public static void Load()
	{
		// The list is replaced, not added to, so anything held in memory is dropped even when
		// nothing has been saved yet.
		progress = new List<PlayerProgress>();					// Initialize list of progress

		PlayerProgress thisProgress;							// Interim variable to use while setting progress
		string thisChunk;										// Interim variable to use while setting progress
		string [] progressChunks;
		string savedData = PlayerPrefs.GetString( Game.PLAYERPREFS_NAME, string.Empty );
		
		// An empty save gives one empty chunk, which Data_FromText turns down, so the list stays
		// empty.
		progressChunks = savedData.Split( DELIMITER_PROGRESS );	// Break the text into chunks that each have progress data
		
		for(int i = 0; i < progressChunks.Length; i++)			// For each chunk
		{
			thisChunk = progressChunks[i];						// Store it in interim variable
			thisProgress = PlayerProgress.Data_FromText( thisChunk );	// Create a PlayerProgress model object out of it
			// Bad chunks are skipped quietly, but one that splits into four parts and then fails
			// to parse will throw out of Load.
			if(thisProgress != null) progress.Add( thisProgress );		// If all went well, add the object to the player's progress list
		}
	}
	
	public static void Save()
	{
		int i;															// Loop counter
		string outputChunk;												// Temporary container for string of progress data
		string [] progressChunks = new string[ progress.Count ];

		for(i = 0; i < progress.Count; i++)								// For ALL PlayerProgress objects
		{ progressChunks[i] = progress[i].Data_ToString(); }				// Get a string chunk for each one
		
		// Each chunk holds only '|' and number text, so ':' can safely separate chunks, e.g.
		// "0|3|1|12.5:1|1|0|-1".
		outputChunk = string.Join( DELIMITER_PROGRESS.ToString(), progressChunks );		// Join all the string chunks using the DELIMITER

		PlayerPrefs.SetString( Game.PLAYERPREFS_NAME, outputChunk );	// Set the Platform Player Prefs value to hold this generated save string
	}

	public static void Load_File()
	{
		int i;															// Loop counter
		StreamReader iStream;											// The objects we'll use to write/read a file
		string readText;												// Whole file contents, read in one go
		PlayerProgress progressTemp;									// Interim variable to use while setting progress
		string progressTempChunk;										// Interim variable to use while setting progress
		string [] progressChunks;
		
		progress = new List<PlayerProgress>();							// Initialize list of progress
		

		// If the file can't be opened, an empty file is made so that a first run loads an empty
		// list.
		try{	iStream = new StreamReader( Game.PATH_SAVEGAME ); }		// Set save stream to saved file
		catch(System.Exception)
		{
			StreamWriter sWriter = new StreamWriter( Game.PATH_SAVEGAME, false );	// Create a file that doesn't currently exist
			// The writer has to be closed before the same path is opened again for reading.
			sWriter.Close();											// Close it for nextexecution!
			iStream = new StreamReader( Game.PATH_SAVEGAME );			// Set save stream to the created file (WILL BE EMPTY)
		}

		readText = iStream.ReadToEnd();									// Read entire contents of file into a string
		iStream.Close();												// Close the save file
		progressChunks = readText.Split( DELIMITER_PROGRESS );			// Break the text into chunks that each have progress data

		for( i = 0; i < progressChunks.Length; i++ )					// For each chunk
		{
			progressTempChunk = progressChunks[i];						// Store it in interim variable
			progressTemp = PlayerProgress.Data_FromText( progressTempChunk );	// Create a PlayerProgress model object out of it
			if(progressTemp != null) progress.Add( progressTemp );		// If all went well, add the object to the player's progress list
		}
	}

	public static void Save_File()
	{
		string outputChunk;											// Temporary container for string of progress data
		string [] progressChunks = new string[ progress.Count ];

		for(int i = 0; i < progress.Count; i++)						// For ALL PlayerProgress objects
		{ progressChunks[i] = progress[i].Data_ToString(); }				// Get a string chunk for each one

		outputChunk = string.Join( DELIMITER_PROGRESS.ToString(), progressChunks );		// Join all the string chunks using the DELIMITER

		// Passing false overwrites the file, so it always holds just the current progress.
		StreamWriter oStream = new StreamWriter( Game.PATH_SAVEGAME, false );		// Set up a stream to write to the platform save file
		oStream.Write( outputChunk );								// Write the built up string of progress data
		oStream.Close();												// Close the save file data
	}

	public static void Levels_Start( int xLevel )
	{
		levelIndex = xLevel;
		time = 0f;

		PlayerProgress thisProgress = Progress_GetFromIndex( levelIndex );
		// The first start of a level creates its record, so each level index appears in the list
		// at most once.
		if(thisProgress == null) { thisProgress = new PlayerProgress( levelIndex ); progress.Add( thisProgress ); }
		thisProgress.starts++;
	}

	public static int	Levels_Win()
	{
		// This expects Levels_Start to have run for the current level first; otherwise the record
		// is null and this line throws.
		PlayerProgress thisProgress = Progress_GetFromIndex( levelIndex );
		thisProgress.wins++;
		// A best time of -1 means no win yet, so the first win always sets it. After that only a
		// faster time replaces it, e.g. best 30.2 and time 25.7 gives 25.7.
		thisProgress.bestTime = (thisProgress.bestTime < 0f || time < thisProgress.bestTime) ? time : thisProgress.bestTime;

		Save();

		// Seconds are cut to a whole number, e.g. 25.7 returns 25.
		return (int)time;
	}

	public static void	Levels_Next()
	{ levelIndex++; levelIndex = Mathf.Min( levelIndex, LevelManager.CATALOG.Count - 1 ); }

	public static PlayerProgress Progress_GetFromIndex( int pIndex )
	{
		PlayerProgress outputProgress = null;													// Create container for output
		
		for(int i=0; i<progress.Count; i++)										// For each PlayerProgress object we've got
			{ if(progress[i].levelIndex == pIndex) { outputProgress = progress[i]; break; }	}	// That matches parameter as a key, return it!
		
		return outputProgress;
	}

	/// <summary>
	/// Returns the highest catalog index that has at least one win, or -1 if no level has been won.
	/// </summary>
	public static int Progress_CompletedIndex()
	{
		int outputIndex = -1;
		
		for(int i = 0; i < LevelManager.CATALOG.Count; i++)
		{
			PlayerProgress thisProgress = Progress_GetFromIndex( i );
			if(thisProgress != null && thisProgress.wins > 0 && thisProgress.levelIndex > outputIndex) outputIndex = thisProgress.levelIndex;
		}

		return outputIndex;
	}

	private static void SimulateGameComplete()
	{ for(int i = 0; i < 48; i++) { Levels_Start( i ); Levels_Win();Levels_Next(); } }
}
