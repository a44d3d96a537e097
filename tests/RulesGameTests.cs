using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>Rules the game scene rests on: the level catalog, face selection and the triggers.</summary>
public class RulesGameTests
{
	/// <summary>
	/// One way to win each level, in level order: k: arrow keys (Up, Down, Left, Right),
	/// drag:slot:x:y a tray part onto a screen point, lift:x:y a placed part held and dropped on the tray.
	/// </summary>
	static readonly string[] SOLUTIONS = new string[] {
		"k:RRRR",
		"drag:0:320:480",
		"k:R drag:0:408.2:480",
		"k:D drag:0:320:391.8 drag:0:320:568.2",
		"drag:0:320:480 drag:0:320:480",
		"k:R drag:0:231.8:480",
		"k:R drag:0:408.2:480",
		"k:LL drag:0:320:480 drag:0:320:480",
		"k:RD drag:0:293.5:461.3",
		"k:U drag:0:320:568.2 drag:0:320:568.2",
		"k:RRR drag:0:231.8:480 drag:0:408.2:480",
		"drag:0:320:480 drag:0:320:480 k:RRD drag:0:320:391.8",
		"drag:0:320:480 lift:320:480",
		"k:R drag:0:231.8:480 drag:0:231.8:480",
		"k:D drag:0:320:391.8 k:UUUU drag:0:320:568.2",
		"k:R drag:0:231.8:480 drag:0:408.2:480",
		"k:L drag:0:408.2:480 drag:0:231.8:480",
		"drag:0:320:480 drag:0:320:480 drag:0:320:480",
		"k:RU drag:0:293.5:498.7",
		"k:R drag:0:231.8:480 k:LLLL drag:0:408.2:480",
		"k:D drag:0:320:568.2 k:UU drag:0:320:391.8",
		"k:DDD drag:0:320:391.8 drag:0:320:391.8",
		"k:RD drag:0:231.8:417.6 drag:0:408.2:417.6 drag:0:320:568.2",
		"k:R drag:0:231.8:480 drag:0:231.8:480 drag:0:408.2:480",
		"k:RD drag:0:293.5:461.3 drag:0:408.2:417.6",
		"k:D drag:0:320:568.2 k:UL drag:0:231.8:480",
		"k:R drag:0:231.8:480 drag:0:231.8:480 drag:0:408.2:480",
		"drag:0:320:480 drag:0:320:480",
		"k:D drag:0:320:391.8 drag:0:320:391.8 drag:0:320:568.2",
		"k:LLL drag:0:408.2:480 drag:1:231.8:480 k:RRRR drag:0:408.2:480",
		"drag:1:320:480 k:LLU drag:0:320:568.2",
		"k:LD drag:0:346.5:461.3 k:DR drag:0:338.7:453.5",
		"k:RRR drag:0:231.8:480 k:LLLL drag:0:408.2:480 drag:0:408.2:480",
		"drag:0:320:480 drag:0:320:480",
		"k:D drag:0:320:391.8 drag:0:320:391.8 drag:0:320:568.2 k:DD drag:0:320:568.2",
		"k:R drag:0:231.8:480 drag:0:408.2:480 drag:0:231.8:480",
		"drag:0:320:480 k:RRR drag:0:231.8:480",
		"k:RU drag:0:293.5:498.7 k:UL drag:0:301.3:506.5 drag:0:408.2:480",
		"k:LLD drag:0:320:391.8 drag:0:320:568.2",
		"drag:0:320:480 drag:0:320:480",
		"k:U drag:0:320:568.2 drag:1:320:391.8 k:DRRR drag:0:231.8:480 drag:0:231.8:480",
		"k:RD drag:0:293.5:461.3 k:DL drag:0:301.3:453.5 k:ULU drag:0:346.5:498.7",
		"k:R drag:0:231.8:480 k:LLLL drag:0:408.2:480 k:D drag:0:320:568.2",
		"k:R drag:2:231.8:480 k:LD drag:0:320:568.2 k:UU drag:0:320:391.8",
		"k:LLL drag:0:408.2:480 drag:0:408.2:480 drag:0:231.8:480 k:RR drag:0:408.2:480",
		"k:RU drag:0:293.5:498.7 drag:0:231.8:542.4",
		"k:D drag:0:320:391.8 drag:1:320:391.8 k:URRU drag:0:320:568.2 drag:0:320:568.2",
		"k:RD drag:0:293.5:461.3 drag:1:231.8:417.6 k:UUUU drag:0:346.5:461.3 drag:0:408.2:417.6",
	};

	[Fact]
	public void Catalog_EveryLevelCanBeWonWithThePartsInItsTray()
	{
		Assert.Equal(48, SOLUTIONS.Length);
		for (int level = 0; level < SOLUTIONS.Length; level++)
		{
			Play.Level(level);
			Assert.Equal(48, LevelManager.CATALOG.Count);
			if (Player.level.message.Length > 0) Play.Run("wait 1", "tap 320 220", "wait 1");
			foreach (string move in SOLUTIONS[level].Split(' '))
			{
				string[] w = move.Split(':');
				if (w[0] == "k")
				{
					foreach (char key in w[1]) Play.Run("key " + (key == 'U' ? "UpArrow" : key == 'D' ? "DownArrow" : key == 'L' ? "LeftArrow" : "RightArrow"), "wait 0.5");
				}
				else if (w[0] == "drag") Play.Drag(Play.Part(int.Parse(w[1])), new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture)));
				else Play.Run("down " + w[1] + " " + w[2], "wait 0.8", "down " + w[1] + " 60", "up", "wait 0.5");
			}
			Assert.True(Player.Progress_GetFromIndex(level).wins == 1, "level " + level);
		}
	}
}
