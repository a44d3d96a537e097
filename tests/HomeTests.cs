/*
 * Plays the home scene from the start of the game through Play.Start and scripted taps and waits,
 * checking SceneHome.instance's state, tagged scene objects, AudioListener volume and the lines in
 * Play.Log. Several tests first press play through PlayPressed, which leaves the scene in Season,
 * before tapping into level select, settings or sales.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jobs of the home scene, started as the example starts it.</summary>
public class HomeTests
{
	/// <summary>
	/// Four seconds let the intro finish before the tap at 320 64; Play_ZoomsOut shows that tap
	/// ends in Season three seconds later.
	/// </summary>
	static void PlayPressed()
	{
		Play.Run("wait 4", "tap 320 64", "wait 3");
	}

	[Fact]
	public void Intro_DoorsCloseAndOpen_LightComesUp_PlayButtonSlidesIn()
	{
		Play.Start();
		GameObject light = GameObject.FindGameObjectWithTag("Light");
		Play.Run("wait 4");
		string log = Play.Log;
		// The IndexOf positions show DoorsClose played before DoorsOpen.
		Assert.True(log.IndexOf("sound: DoorsClose_0") < log.IndexOf("sound: DoorsOpen_0"));
		Assert.Contains("sound: MenuMusic_0", log);
		Assert.Null(GameObject.FindGameObjectWithTag("Splash"));
		Assert.True(light.light.intensity > 0);
		Assert.Equal(HomeState.Intro, SceneHome.instance.state);
		Play.Run("tap 320 64", "wait 3");
		Assert.Contains("sound: PlayClick_0", Play.Log);
	}

	[Fact]
	public void Play_ZoomsOut_ThenSparklesGrowAndLocksBob()
	{
		Play.Start();
		GameObject rock = GameObject.FindGameObjectWithTag("RockSpring");
		GameObject lockSummer = GameObject.FindGameObjectWithTag("LockSummer");
		Play.Run("wait 4");
		// The rock is read after the intro, so its change is the zoom out alone; two reads of the
		// summer lock half a second apart catch the bob.
		Vector3 before = rock.transform.position;
		Assert.Null(GameObject.FindGameObjectWithTag("SpringSparkles"));
		Play.Run("tap 320 64", "wait 3");
		Assert.NotEqual(before, rock.transform.position);
		Assert.Equal(HomeState.Season, SceneHome.instance.state);
		Assert.NotNull(GameObject.FindGameObjectWithTag("SpringSparkles"));
		Assert.Null(GameObject.FindGameObjectWithTag("SummerSparkles"));
		Vector3 bob = lockSummer.transform.position;
		Play.Run("wait 0.5");
		Assert.NotEqual(bob, lockSummer.transform.position);
	}

	[Fact]
	public void Seasons_AnUnlockedRockOpensLevelSelect_ALockedOneShowsItsNotice()
	{
		Play.Start();
		GameObject notice = GameObject.FindGameObjectWithTag("LockMessageSummer");
		PlayPressed();
		// The tap at 468 313 shows the summer notice but keeps the Season state, and the notice
		// hides within three seconds; the tap at 165 308 opens level select.
		Play.Run("tap 468 313", "wait 0.5");
		Assert.True(notice.active);
		Assert.Equal(HomeState.Season, SceneHome.instance.state);
		Play.Run("wait 3");
		Assert.False(notice.active);
		Play.Run("tap 165 308", "wait 1");
		Assert.Equal(HomeState.Level, SceneHome.instance.state);
	}

	[Fact]
	public void LevelSelect_TheCurrentBoxLoadsItsLevel_GreyBoxesDoNothing_HomeGoesBack()
	{
		Play.Start();
		PlayPressed();
		// The box at 474 685 leaves the scene at home; the box at 172 685 fades the volume below 1
		// and then loads level index 0.
		Play.Run("tap 165 308", "wait 3", "tap 474 685", "wait 3");
		Assert.Equal(SceneHome.NAME, Application.loadedLevelName);
		Play.Run("tap 576 896", "wait 2");
		Assert.Equal(HomeState.Season, SceneHome.instance.state);
		Play.Run("tap 165 308", "wait 3", "tap 172 685", "wait 1");
		Assert.True(AudioListener.volume < 1);
		Play.Run("wait 3");
		Assert.Equal(SceneGame.NAME, Application.loadedLevelName);
		Assert.Equal(0, Player.levelIndex);
	}

	[Fact]
	public void Settings_SoundMoreGamesSocialAndClose()
	{
		Play.Start();
		PlayPressed();
		Play.Run("tap 576 896", "wait 1");
		Assert.Equal(HomeState.Settings, SceneHome.instance.state);
		Play.Run("tap 433 591", "wait 0.5");
		Assert.Equal(0, AudioListener.volume);
		Play.Run("tap 433 591", "wait 0.5");
		Assert.Equal(1, AudioListener.volume);
		Play.Run("tap 440 430", "wait 0.5");
		Assert.Contains("open url: ", Play.Log);
		Play.Run("tap 208 430", "wait 2", "tap 320 690", "wait 0.5");
		Assert.Contains("open url: https://example.com/game1", Play.Log);
		Play.Run("tap 320 60", "wait 2", "tap 320 690", "wait 0.5");
		// Two pieces mean the game1 link opened once, so after the tap at 320 60 the tap at 320
		// 690 opens nothing.
		Assert.Equal(2, Play.Log.Split("open url: https://example.com/game1").Length);
		Play.Run("tap 323 287", "wait 1");
		Assert.Equal(HomeState.Season, SceneHome.instance.state);

		// A second image that fits worse still leaves the map's links; an image that failed to
		// load is fetched again at the next opening.
		string folder = Path.Combine(Path.GetTempPath(), "moregames-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "page.xml"), "<page><img src=\"more.png\" width=\"472\" height=\"708\"/>"
			+ "<img src=\"more.png\" width=\"320\" height=\"480\"/><map><area coords=\"0,0,472,708\" href=\"https://example.com/all\"/></map></page>");
		// Points the more games page at the file in this folder, and clearing texture makes the
		// next opening fetch it.
		SoapMoreGames.instance.urlAmazon = "file://" + Path.Combine(folder, "page.xml");
		SoapMoreGames.texture = null;
		// more.png is not there yet, so no image loads, but the map's link still opens.
		Play.Run("tap 576 896", "wait 1", "tap 208 430", "wait 2", "tap 320 480", "wait 0.5");
		Assert.Contains("open url: https://example.com/all", Play.Log);
		Assert.Null(SoapMoreGames.texture);
		File.Copy(Path.Combine(AppContext.BaseDirectory, "moregames", "blank.png"), Path.Combine(folder, "more.png"));
		Play.Run("tap 320 60", "wait 2", "tap 576 896", "wait 1", "tap 208 430", "wait 2");
		Assert.NotNull(SoapMoreGames.texture);
	}

	[Fact]
	public void Sales_BuyIsRefusedAsUnpaid_AndCanBeAskedAgain()
	{
		Play.Start();
		PlayPressed();
		SceneHome.instance.ui.ShowSales();
		Play.Run("wait 1.5", "tap 325 122", "wait 1.5");
		Assert.Contains("Purchase Failed! unpaid", Play.Log);
		// Counting the pieces around 'Purchase Failed!' before and after the second try shows a
		// second refusal was logged.
		int refusals = Play.Log.Split("Purchase Failed!").Length;
		SceneHome.instance.ui.ShowSales();
		Play.Run("wait 1.5", "tap 325 122", "wait 1.5");
		Assert.True(Play.Log.Split("Purchase Failed!").Length > refusals);
		Assert.DoesNotContain("UNLOCK CONTENT", Play.Log);
	}

	[Fact]
	public void BackFromAGame_AfterLevels_OpensTheLevelSelectOfTheLevelsSeason()
	{
		Play.Level(13);
		SceneGame.instance.Game_LevelSelect();
		// One wait loads home and the next reaches the Level state, with the level's season
		// Summer.
		Play.Run("wait 4");
		Assert.Equal(SceneHome.NAME, Application.loadedLevelName);
		Play.Run("wait 4");
		Assert.Equal(HomeState.Level, SceneHome.instance.state);
		Assert.Equal(Level.Season.Summer, Player.level.season);
	}

	[Fact]
	public void SeasonUnlocked_AfterTheLastSpringLevel_PromptAchievementThenTheRockUnlocks()
	{
		Play.Start();
		// Builds eleven records for level indexes 0 to 10, each the index then 1, 1 and 9 split by
		// bars, the records joined by colons; index 3 gives 3|1|1|9.
		string[] spring = new string[11];
		for (int i = 0; i < 11; i++) spring[i] = i + "|1|1|9";
		PlayerPrefs.SetString(Game.PLAYERPREFS_NAME, string.Join(":", spring));
		Player.levelIndex = 11;
		Application.LoadLevel(SceneGame.NAME);
		Play.Run("wait 2");
		Play.Drag(Play.Part(0), Play.Face(0));
		Play.Drag(Play.Part(0), Play.Face(0));
		Play.Run("key RightArrow", "wait 0.5", "key RightArrow", "wait 0.5", "key DownArrow", "wait 0.5");
		Play.Drag(Play.Part(0), new Vector2(320, 392));
		Play.Run("wait 2", "tap 320 220", "wait 3");
		Assert.Equal(SceneHome.NAME, Application.loadedLevelName);
		// Looked up right after home loads, since a tag lookup finds only active objects and this
		// lock is deactivated after the unlock.
		GameObject lockSummer = GameObject.FindGameObjectWithTag("LockSummer");
		Play.Run("wait 2");
		Assert.Contains("sound: Unlock_0", Play.Log);
		Assert.Contains("Achievement Saved", Play.Log);
		Assert.True(lockSummer.active);
		Play.Run("wait 8");
		Assert.False(lockSummer.active);
		Assert.Equal(Color.white, GameObject.FindGameObjectWithTag("RockSummer").renderer.material.color);
		Assert.NotNull(GameObject.FindGameObjectWithTag("SummerSparkles"));
	}

	[Fact]
	public void Achievements_TheTrophyButtonShowsTheRecordedOnes()
	{
		Play.Level(1);
		Play.Drag(Play.Part(0), Play.Face(0));
		SceneGame.instance.Game_MainMenu();
		Play.Run("wait 4");
		PlayPressed();
		Play.Run("tap 64 896", "wait 0.5");
		Assert.Contains("achievements: ", Play.Log);
		// Only the text after 'achievements: ' is searched, so the fastLevel id must be in that
		// list.
		Assert.Contains("com.velrotia.qink.fastLevel", Play.Log.Substring(Play.Log.IndexOf("achievements: ")));
	}
}
