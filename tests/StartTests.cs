/*
 * Checks start-up and the shipped level data. The Boot fixture's captured output must list the
 * loading and splash scenes before the main menu, and the data getters must return shipped
 * content. One test starts a separate process with an extra level file and counts the entries in
 * the save it writes. Another deserializes each level file with XmlSerializer and requires
 * GetErrors to return an empty string.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DimensionC.AssetGetter;
using DimensionC.Support;
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class StartTests
	{
		private Boot boot;

		public StartTests(Boot boot)
		{
			this.boot = boot;
		}

		[Fact]
		public void StartLoadsEverythingAndReachesTheMainMenu()
		{
			// Only the first four scene lines are compared, so scenes entered after the menu do
			// not matter.
			Assert.Equal(new[] { "LoadingWorld", "FenlaraSplashWorld", "TellerexSplashWorld", "MainMenuWorld" }, Game.Scenes(boot.Output).Take(4));
			Assert.Contains("music: music.mp3", boot.Output);
			Assert.Contains("label \"START GAME\" at (382,256) color (1,0.9,0.5,1)", boot.Output);
			Assert.Contains("label \"CREDITS\"", boot.Output);
			Assert.Contains("label \"ERASE SAVE\"", boot.Output);
			Assert.Equal(5, LevelGetter.GetLevelsNumber());
			Assert.NotEmpty(DataGetter.GetCredits().Coloumns);
			Assert.NotNull(DataGetter.GetStory(0));
			Assert.True(DataGetter.NumberOfMoves(4, 3) > 0);
			Assert.NotNull(DataGetter.GetLevelTutorial(0));
		}

		[Fact]
		public void LevelFilesPastAMultipleOfFiveAreLoadedToo()
		{
			// Level1 is copied as a sixth file; the finally deletes it even if the run fails, so
			// other tests still see five levels.
			string extra = "/Application/assets/levels/Level6.xml";
			File.Copy("/Application/assets/levels/Level1.xml", extra);
			try
			{
				Game.NewGame();
				// A separate process, started after the copy, loads the folder from start-up; the
				// script waits through the splashes, then finishes level 1 so a save is written.
				Game.NewStart("wait 450\nCross\nCross\nCross\nRight\nRight\nRight\nRight\nwait 90\n");
			}
			finally
			{
				File.Delete(extra);
			}
			// Split returns one more piece than there are separators: "a<int>b<int>c" gives 3, so
			// 7 pieces mean six int entries, one per level file.
			Assert.Equal(6, File.ReadAllText(Game.SAVE).Split("<int>").Length - 1);
		}

		[Fact]
		public void EveryShippedLevelPassesTheGamesOwnChecks()
		{
			foreach (string file in Directory.GetFiles("/Application/assets/levels"))
			{
				using (FileStream s = File.OpenRead(file))
				{
					LevelData level = (LevelData)new XmlSerializer(typeof(LevelData)).Deserialize(s);
					Assert.True(level.GetErrors() == "", file + ": " + level.GetErrors());
				}
			}
		}
	}
}
