/*
 * Exercises the level editor and the user levels end to end. Each test passes step lines, of the
 * kind the stub Director reads, to Game.Play. It then checks the labels and sprites shown, the
 * order of the scenes printed, the LevelData the editor built and the files written under
 * /Documents. The constructor runs before every test and empties the user levels, the documents
 * and the user-level counter, so file numbering starts again at UserLevel 0. A button line
 * presses, holds and releases in three frames and then idles 30; a touch gives screen pixels with
 * y counted up from the bottom.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DimensionC;
using DimensionC.AssetGetter;
using DimensionC.Entity;
using DimensionC.Entity.UI;
using DimensionC.Support;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The "game" collection keeps xUnit from running these tests alongside the other tests of that
	/// collection, because the scenes, input, actions, scheduler and documents folder are static
	/// state that every test shares.
	/// </summary>
	[Collection("game")]
	public class EditorTests
	{
		// Main menu LEVEL EDITOR, then a grid of 1 row and 3 columns, then START EDITOR.
		private static readonly string[] GRID_3X1 = { "Down", "Cross", "Down", "Right", "Right", "Up", "Left", "Down", "Down", "Cross" };
		// White tiles on (0,0) (1,0) (2,0), the seed on (2,0) and the player on (0,0).
		private static readonly string[] LEVEL = { "Cross", "Right", "Cross", "Right", "Cross", "L", "L", "Cross", "R", "Right", "Cross" };
		/// <summary>
		/// Path of the first user level saved after the constructor resets the counter; tests check
		/// that the file exists and that the save file names it.
		/// </summary>
		private const string FIRST = "/Documents/UserLevels/UserLevel 0.xml";

		public EditorTests(Boot boot)
		{
			// Deleting index 0 until the count reaches zero removes every user level, whatever its
			// number.
			while (LevelGetter.GetUserLevelsNumber() > 0)
				LevelGetter.DeleteUserLevel(0);
			Game.ClearDocuments();
			// With the counter back at 0, the next saves write UserLevel 0.xml, then 1 and 2, as
			// SavingWritesTheNextUserLevelFileAndSavesTheGame expects.
			LevelGetter.UserLevelIndexNumber = 0;
			Game.NewGame();
		}

		private static string Editor(params string[] lines)
		{
			// Every call rebuilds the same 1 × 3 level before running its own steps, so each phase
			// of a test starts from the layout described above rather than from the edits of the
			// previous call.
			return Game.Play(GRID_3X1.Concat(LEVEL).Concat(lines).ToArray());
		}

		private static LevelData Built()
		{
			// Reads the layout back from the EditorEntity that Game.Find returns once the steps
			// have run.
			return Game.Find<EditorEntity>().GetLevelData();
		}

		private static void SaveOneLevel()
		{
			// Start, Down, Down, Cross picks the third pause entry, which writes the first user
			// level file; Start, Down, Cross would start a test play instead.
			Editor("Start", "Down", "Down", "Cross");
			Assert.True(File.Exists(FIRST));
		}

		[Fact]
		public void GridSizeWrapsAndStartsTheEditor()
		{
			// The asserted labels trace the wrapping. From the default 2 rows and 1 column, Left
			// would give 1 × 1, so rows wrap to 7. Right from 7 would give 1 × 1 again and lands
			// on 2. Left on the columns wraps 1 to 15.
			Game.Play("Down", "Cross", "Left");
			Assert.Contains("NUMBER OF ROWS: 7", Game.Labels());
			Game.Play("Down", "Cross", "Left", "Right", "Down", "Left");
			Assert.Contains("NUMBER OF ROWS: 2", Game.Labels());
			Assert.Contains("NUMBER OF COLOUMNS: 15", Game.Labels());
			string output = Game.Play("Down", "Cross", "Down", "Left", "Down", "Cross");
			Assert.Equal("EditorWorld", Game.Scenes(output).Last());
			// 2 rows × 15 columns gives the 30 back blocks counted. TextureInfo is compared by
			// reference, since the class defines no equality.
			Assert.Equal(30, Game.Nodes().OfType<SpriteTile>().Count(s => s.TextureInfo == TextureGetter.GetTexture("ui/editorBackBlock.png")));
			Assert.Equal("MainMenuWorld", Game.Scenes(Game.Play("Down", "Cross", "Triangle")).Last());
			// Touch 40,504 hits the home icon that show prints at (40,504). Touch pixels and shown
			// positions share y-up screen coordinates: 504 maps to 504 / 544 × 2 − 1 ≈ 0.85.
			Assert.Equal("MainMenuWorld", Game.Scenes(Game.Play("Down", "Cross", "touch 40,504")).Last());
		}

		[Fact]
		public void GridSizeNeverGivesOneByOne()
		{
			// Six Rights from 2 rows run through 3 to 7, then skip 1, because 1 × 1 is refused
			// with one column, and land on 2.
			Game.Play("Down", "Cross", "Right", "Right", "Right", "Right", "Right", "Right");
			Assert.Contains("NUMBER OF ROWS: 2", Game.Labels());
			Game.Play("Down", "Cross", "Down", "Right", "Up", "Left", "Left");
			Assert.Contains("NUMBER OF ROWS: 7", Game.Labels());
			Game.Play("Down", "Cross", "Down", "Right", "Up", "Left", "Down", "Left");
			Assert.Contains("NUMBER OF COLOUMNS: 15", Game.Labels());
			// With rows at 1, Right on 15 columns wraps past 1 to 2 for the same reason.
			Game.Play("Down", "Cross", "Down", "Right", "Up", "Left", "Down", "Left", "Right");
			Assert.Contains("NUMBER OF ROWS: 1", Game.Labels());
			Assert.Contains("NUMBER OF COLOUMNS: 2", Game.Labels());
		}

		[Fact]
		public void BuildingPlacesDeletesAndPicksByTouch()
		{
			Editor();
			LevelData data = Built();
			// Tiles are compared as sorted "x,y,type" strings, so the check does not depend on the
			// order in which LevelData keeps them.
			Assert.Equal(new[] { "0,0,WhiteTile", "1,0,WhiteTile", "2,0,WhiteTile" }, data.Tiles.Select(t => t.Position.X + "," + t.Position.Y + "," + t.Type).OrderBy(t => t));
			Assert.Equal(2, data.Objects.Single().Position.X);
			Assert.Equal(0, data.PlayerPosition.X);

			// Circle on cursor (0,0) removes the player and its tile. Touch 620,30 chooses the
			// fixed red tile, and touch 480,282 places it on column 1. Cells are shown at x = 430
			// + 50 × column on row y 282, as the player at (430,282) and the seed at (530,282)
			// show.
			Editor("Circle", "touch 620,30", "touch 480,282");
			data = Built();
			// -1 is how the data marks a level without a player.
			Assert.Equal(-1, data.PlayerPosition.X);
			Assert.Equal(new[] { "1,0,FixedRedTile", "2,0,WhiteTile" }, data.Tiles.Select(t => t.Position.X + "," + t.Position.Y + "," + t.Type).OrderBy(t => t));

			Editor("Start");
			Assert.Contains("RESET LEVEL", Game.Labels());
			// Touching the reset icon at 920,504 empties the grid.
			Editor("Start", "Start", "touch 920,504");
			Assert.Empty(Built().Tiles);
			Assert.Equal("MainMenuWorld", Game.Scenes(Editor("touch 40,504")).Last());
			// 850,504 is the play icon, which opens a test play.
			Assert.Equal("EditorTestingWorld", Game.Scenes(Editor("touch 850,504")).Last());
		}

		[Fact]
		public void LevelsTheGameRejectsOpenTheErrorsWindow()
		{
			// Without a player, test play is refused: the scene stays EditorWorld and the errors
			// window lists the rule.
			string output = Editor("Circle", "Start", "Down", "Cross");
			Assert.Equal("EditorWorld", Game.Scenes(output).Last());
			Assert.Contains(" Player must exisit in the level", Game.Labels());
			// The extra Cross closes the errors window.
			Editor("Circle", "Start", "Down", "Cross", "Cross");
			Assert.DoesNotContain(" Player must exisit in the level", Game.Labels());

			Editor("Left", "L", "Circle", "Start", "Down", "Down", "Cross");
			Assert.Contains(" There must be one seed", Game.Labels());
			// A rejected save writes no file, so the UserLevels folder is either absent or empty.
			Assert.False(Directory.Exists("/Documents/UserLevels") && Directory.GetFiles("/Documents/UserLevels").Length > 0);

			Editor("L", "L", "L", "L", "L", "L", "L", "L", "L", "Cross", "R", "R", "R", "R", "R", "R", "R", "R", "R", "Cross", "Start", "Down", "Cross");
			Assert.Contains(" Player can't be on tile with different color", Game.Labels());
		}

		[Fact]
		public void TestPlayPlaysTheLevelAndReturnsToTheEditorAsBuilt()
		{
			// Start, Down, Cross starts a test play, and Start inside it opens a pause offering
			// EDITOR and SAVE LEVEL.
			string output = Editor("Start", "Down", "Cross", "Start");
			Assert.Equal("EditorTestingWorld", Game.Scenes(output).Last());
			Assert.Contains("EDITOR", Game.Labels());
			Assert.Contains("SAVE LEVEL", Game.Labels());

			// Two Rights move the player from column 0 to the seed on column 2. After 30 idle
			// frames the game is back in EditorWorld, with the player drawn at its start cell
			// (430,282) and the data unchanged.
			output = Editor("Start", "Down", "Cross", "Right", "Right", "wait 30", "show");
			Assert.Equal("EditorWorld", Game.Scenes(output).Last());
			// Only the show after the last editor entry is searched, so sprites printed for
			// earlier scenes cannot satisfy the asserts.
			string shown = output.Substring(output.LastIndexOf("scene: EditorWorld"));
			foreach (string drawn in new[] { "uiBackgrounds/960/LevelEditorBackground.png tile 0 at (0,0)", "uiTileObjects/uiHome.png tile 0 at (40,504)", "uiTileObjects/uiSave.png tile 0 at (110,504)",
				"uiTileObjects/uiPlay.png tile 0 at (850,504)", "uiTileObjects/uiReset.png tile 0 at (920,504)", "gameObjects/endCoin.png tile 0 at (530,282)" })
				Assert.Contains("sprite " + drawn, shown);
			// The player sheet's tile index varies with its animation frame, hence the pattern.
			Assert.Matches(@"sprite tileObjects/playerSheet.png tile \d+ at \(430,282\)", shown);
			LevelData data = Built();
			Assert.Equal(3, data.Tiles.Count);
			Assert.Equal(2, data.Objects.Single().Position.X);
			Assert.Equal(0, data.PlayerPosition.X);

			output = Editor("Start", "Down", "Cross", "Right", "Start", "Down", "Down", "Down", "Cross", "Start", "Down", "Down", "Cross", "show", "Up", "Cross");
			// Skip(2) drops the scenes entered on the way to the first editor. The rest trace
			// editor, test play, editor again, then the main menu.
			Assert.Equal(new[] { "EditorWorld", "EditorTestingWorld", "EditorWorld", "MainMenuWorld" }, Game.Scenes(output).Skip(2));
			shown = output.Substring(output.LastIndexOf("scene: EditorWorld"));
			foreach (string drawn in new[] { "ui/pauseUI.png tile 0 at (480,297)", "uiTileObjects/uiClose.png tile 0 at (660,437)", "uiTileObjects/uiPlay.png tile 1 at (405,291)", "ui/WhiteLayer.png tile 0 at (0,0)" })
				Assert.Contains("sprite " + drawn, shown);
		}

		[Fact]
		public void SavingWritesTheNextUserLevelFileAndSavesTheGame()
		{
			SaveOneLevel();
			Assert.Equal(1, LevelGetter.GetUserLevelsNumber());
			// The save file names the new level by its full path.
			Assert.Contains("<LevelName>" + FIRST + "</LevelName>", File.ReadAllText(Game.SAVE));

			Editor("Start", "Down", "Cross", "Start", "Down", "Cross");
			Assert.True(File.Exists("/Documents/UserLevels/UserLevel 1.xml"));
			// Touching the save icon at 110,504 also saves, taking the next number.
			Editor("touch 110,504");
			Assert.True(File.Exists("/Documents/UserLevels/UserLevel 2.xml"));
			Assert.Equal(3, LevelGetter.GetUserLevelsNumber());
		}

		[Fact]
		public void UserLevelsArePlayedMarkedPassedAndDeleted()
		{
			Game.Play("Cross", "R", "wait 30");
			Assert.Equal(130f, Game.Nodes().OfType<LevelSelectorEntity>().First().Position.X);
			SaveOneLevel();
			Game.Play("Cross", "R", "wait 30");
			Assert.Equal(130f, Game.Nodes().OfType<LevelSelectorEntity>().Last().Position.X);
			Game.Play("Cross", "touch 920,272", "wait 30", "L", "wait 30");
			Assert.Equal(130f, Game.Nodes().OfType<LevelSelectorEntity>().First().Position.X);

			// A touch with two points holds from the first point to the second before releasing.
			string output = Game.Play("Cross", "R", "wait 30", "Cross", "Right", "L", "touch 430,282 480,282", "wait 30", "Start", "Down", "Down", "Cross");
			Assert.Equal("UserWorld", Game.Scenes(output).Last());
			Assert.Contains("UserLevel 0", Game.Labels());
			Assert.Equal("MOVES 0", Game.Labels().First(l => l.StartsWith("MOVES")));
			Assert.Equal(0, Game.Find<PlayerEntity>().XTile);

			// Two Rights take the player to the seed. 90 idle frames let the level end and return
			// to the selector, which marks the level passed both in Global and in the save file.
			output = Game.Play("Cross", "R", "wait 30", "Cross", "Right", "Right", "wait 90");
			Assert.Equal("LevelSelectorWorld", Game.Scenes(output).Last());
			Assert.True(Global.UserPassedLevel[FIRST]);
			Assert.Contains("<LevelPassed>true</LevelPassed>", File.ReadAllText(Game.SAVE));

			// Circle, Down, Cross, Circle, Triangle backs out and keeps the file, while Circle,
			// Cross deletes both the file and the count.
			Game.Play("Cross", "R", "wait 30", "Circle", "Down", "Cross", "Circle", "Triangle");
			Assert.True(File.Exists(FIRST));
			Game.Play("Cross", "R", "wait 30", "Circle", "Cross");
			Assert.False(File.Exists(FIRST));
			Assert.Equal(0, LevelGetter.GetUserLevelsNumber());
		}

		[Fact]
		public void SavedUserLevelsLoadAgainWithTheirPassedMark()
		{
			SaveOneLevel();
			Game.Play("Cross", "R", "wait 30", "Cross", "Right", "Right", "wait 90");
			// NewStart restarts the game with a newline-separated script, one step per line, to
			// check that the level and its passed mark come back from disk.
			string output = Game.NewStart("wait 450\nCross\nR\nwait 30\nshow\nTriangle\nCross\nCross\nCross\nRight\nRight\nRight\nRight\nwait 90\n");
			Assert.Contains("label \"Total Levels: 1\"", output);
			// Carriage returns are stripped so the two-line match holds whatever line ending the
			// save file uses.
			Assert.Contains("<LevelName>" + FIRST + "</LevelName>\n      <LevelPassed>true</LevelPassed>", File.ReadAllText(Game.SAVE).Replace("\r", ""));
		}
	}
}
