/*
 * Plays the story levels through the booted program and checks how the board, the player and the
 * menus around a level respond. Level raises the unlock if needed, sets the current level and
 * prefixes the presses that start it from the main menu, so a test writes only its moves. Player,
 * Tile and Type then read the scene the script leaves behind. Type reads a tile's kind by having
 * the tile write itself into a fresh LevelData. The constructor resets to a new game, so each test
 * begins without a save unless it sets Global fields itself.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DimensionC;
using DimensionC.Entity;
using DimensionC.Entity.GameObject;
using DimensionC.Entity.GameTile;
using DimensionC.Entity.UI;
using DimensionC.Support;
using DimensionC.World;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class StoryTests
	{
		// Tile centres of the one-row levels (5 columns): x = 380 + 50 * column, y = 282.
		private const string LEVEL1_PATH = "touch 380,282 430,282 480,282 530,282";

		public StoryTests(Boot boot)
		{
			Game.NewGame();
		}

		/// <summary>From the main menu: START GAME, then Cross on the selected level (closing its story when it has one).</summary>
		private static string Level(int index, params string[] lines)
		{
			// Max keeps a higher unlock from earlier in the test: Level(3) raises 2 to 4 but
			// leaves 5 alone. The current level makes the selector open on this level.
			Global.UnlockedStoryLevel = System.Math.Max(Global.UnlockedStoryLevel, index + 1);
			Global.CurrentStoryLevel = index;
			// The first Cross chooses START GAME, the second starts the selected level.
			List<string> script = new List<string> { "Cross", "Cross" };
			// Levels 0 and 2 open with a story that one more Cross closes; the others start at
			// once.
			if (index == 0 || index == 2)
				script.Add("Cross");
			script.AddRange(lines);
			return Game.Play(script.ToArray());
		}

		private static PlayerEntity Player
		{
			get { return Game.Find<PlayerEntity>(); }
		}

		private static TileEntity Tile(int x, int y)
		{
			// First throws when no tile has that position, which fails the test.
			return Game.Nodes().OfType<TileEntity>().First(t => t.XTile == x && t.YTile == y);
		}

		private static TileType Type(int x, int y)
		{
			LevelData data = new LevelData();
			Tile(x, y).UpdateLevelData(data);
			// The new LevelData holds only what this tile wrote, so entry 0 is this tile's type.
			return data.Tiles[0].Type;
		}

		private static string Moves()
		{
			// The level's counter label, for example "MOVES 3"; First throws if no such label
			// shows.
			return Game.Labels().First(l => l.StartsWith("MOVES "));
		}

		[Fact]
		public void SelectorShowsUnlockedLevelsMovesWithinRowsAndStarts()
		{
			// Three levels unlocked and only level 1 scored, with 4 moves.
			Global.UnlockedStoryLevel = 3;
			Global.StoryMoves[0] = 4;
			Game.Play("Cross");
			LevelSelectorEntity story = Game.Nodes().OfType<LevelSelectorEntity>().First();
			// There is one font per unlocked level: 3.
			Assert.Equal(3, Game.Nodes(story).OfType<TextureFont>().Count());
			// Exactly one visible three-tile-wide sprite shows, at tile index 2, since only one
			// level has a score.
			Assert.Equal(new[] { 2 }, Game.Nodes(story).OfType<TextureFont>().SelectMany(f => f.Children.OfType<SpriteTile>().Where(s => s.Visible && s.TextureInfo.NumTiles.X == 3)).Select(s => s.TileIndex1D));

			// Right steps along the unlocked levels and wraps: from 0, two Rights reach 2 and a
			// third returns to 0.
			Game.Play("Cross", "Right", "Right");
			Assert.Equal(2, Game.Find<LevelSelectorEntity>().CurrentSelection);
			Game.Play("Cross", "Right", "Right", "Right");
			Assert.Equal(0, Game.Find<LevelSelectorEntity>().CurrentSelection);
			// Left from 0 wraps to 2, and the touch at (515,408) that follows leaves the selector
			// and selection unchanged.
			string output = Game.Play("Cross", "Left", "touch 515,408");
			Assert.Equal("LevelSelectorWorld", Game.Scenes(output).Last());
			Assert.Equal(2, Game.Find<LevelSelectorEntity>().CurrentSelection);

			// Down keeps level 0 selected, and Cross starts it.
			output = Game.Play("Cross", "Down", "Cross");
			Assert.Equal("StoryWorld", Game.Scenes(output).Last());
			Assert.Equal(0, Global.CurrentStoryLevel);
			// A touch at (235,408) chooses level 2 instead, and its title shows.
			output = Game.Play("Cross", "touch 235,408");
			Assert.Equal("StoryWorld", Game.Scenes(output).Last());
			Assert.Equal(1, Global.CurrentStoryLevel);
			Assert.Contains("LEVEL 2", Game.Labels());
			Assert.Equal("MainMenuWorld", Game.Scenes(Game.Play("Cross", "Triangle")).Last());
			Assert.Equal("MainMenuWorld", Game.Scenes(Game.Play("Cross", "touch 40,504")).Last());
		}
		[Fact]
		public void PlayingALevelMovesOnePressAtATimeAndEndsAtTheSeed()
		{
			// With the story of level 1 still open, Right moves nothing: the counter stays at 0
			// and the story text and tutorial image show.
			Global.CurrentStoryLevel = 0;
			Game.Play("Cross", "Cross", "Right");
			Assert.Contains(" A seed has fallen far from its tree.", Game.Labels());
			Assert.Contains("(X) to Close", Game.Labels());
			Assert.Equal("MOVES 0", Moves());
			Assert.Single(Game.Nodes().OfType<TutorialImage>());
			Assert.Contains("LEVEL 1", Game.Labels());

			// The Left at column 0 plays the frustration sound and is not counted; Right, the
			// pushed stick and two more Rights make 4 moves, and End3 plays before the completion
			// scene.
			string output = Level(0, "Left", "Right", "stick 1,0", "Right", "Right", "wait 60");
			Assert.Contains("sound: game/frustration", output);
			Assert.True(output.IndexOf("sound: game/End3.wav") < output.IndexOf("scene: LevelCompleteWorld"));
			Assert.Contains("sound: game/seed.wav", output);
			Assert.Contains("MOVES 4", Game.Labels());

			// Two Right-Left pairs plus four Rights make 8 moves, and End2 plays instead.
			output = Level(0, "Right", "Left", "Right", "Left", "Right", "Right", "Right", "Right", "wait 90");
			Assert.Contains("sound: game/End2.wav", output);
			Assert.Equal("LevelCompleteWorld", Game.Scenes(output).Last());
		}

		[Fact]
		public void TheStickReleasesOnlyTheDirectionItWasPushedIn()
		{
			// AnalogLeft is set on the pad through reflection; each GameInput.Update reads it, and
			// pushing up is (0,-1).
			PropertyInfo stick = typeof(GamePadData).GetProperty("AnalogLeft");
			stick.SetValue(Input2.GamePad0, new Vector2(0f, -1f));
			GameInput.Update(0f);
			Assert.Equal(GameInputButtonState.Pressed, GameInput.Up());
			stick.SetValue(Input2.GamePad0, new Vector2(0f, 0f));
			GameInput.Update(0f);
			// Releasing to centre must report Released for Up only, while the other three
			// directions stay Up.
			Assert.Equal(GameInputButtonState.Released, GameInput.Up());
			Assert.Equal(new[] { GameInputButtonState.Up, GameInputButtonState.Up, GameInputButtonState.Up }, new[] { GameInput.Left(), GameInput.Right(), GameInput.Down() });
			// One more update runs so Up leaves the Released state before another test reads
			// input.
			GameInput.Update(0f);
		}

		[Fact]
		public void DrawnTouchPathIsWalkedTileByTileAndFades()
		{
			// The touch path runs through columns 0 to 3, so three steps are walked; the path
			// sprite still shows at the last tile, and after 60 frames every path sprite has faded
			// to alpha 0.
			string output = Level(0, LEVEL1_PATH, "show", "wait 60");
			Assert.Contains("sprite uiTileObjects/uiPath.png tile 0 at (530,282) alpha 1", output);
			Assert.Equal(3, Player.XTile);
			Assert.Equal("MOVES 3", Moves());
			Assert.All(Game.Nodes(Game.Find<PathDrawerEntity>()).OfType<SpriteTile>(), s => Assert.Equal(0f, s.Color.A));
		}

		[Fact]
		public void UndoTakesBackMovesAndRestartTakesBackEverything()
		{
			// On level index 3, two Rights make tiles 0 and 1 vanish; L takes back one move, so
			// the player is at 1 and tile 1 returns.
			Level(3, "Right", "Right", "L");
			Assert.Equal(1, Player.XTile);
			Assert.True(Tile(1, 0).IsMovable(Player));
			// Two touches at (63,34) take back both moves, restoring both tiles.
			Level(3, "Right", "Right", "touch 63,34", "touch 63,34");
			Assert.Equal(0, Player.XTile);
			Assert.True(Tile(1, 0).IsMovable(Player) && Tile(0, 0).IsMovable(Player));

			// After a Cross, Start opens the pause, and two Downs with Cross restart the level:
			// the counter, player position, the tile at (3,0) and both vanished tiles are all
			// reset.
			Level(3, "Right", "Right", "Cross", "Start", "Down", "Down", "Cross");
			Assert.Equal("MOVES 0", Moves());
			Assert.Equal(0, Player.XTile);
			Assert.Equal(TileType.DestRedTile, Type(3, 0));
			Assert.True(Tile(0, 0).IsMovable(Player) && Tile(1, 0).IsMovable(Player));
		}

		[Fact]
		public void PauseStopsThePlayerAndItsChoicesWork()
		{
			// While paused, Right is not counted.
			Level(1, "Start", "Right");
			Assert.Contains("RESTART LEVEL", Game.Labels());
			Assert.Contains("(X) to Choose", Game.Labels());
			Assert.Equal("MOVES 0", Moves());
			// After these pause presses the pause is closed, so the final Right counts as one
			// move.
			Level(1, "Start", "Start", "touch 897,28", "Triangle", "Cross", "Right");
			Assert.DoesNotContain("RESTART LEVEL", Game.Labels());
			Assert.Equal("MOVES 1", Moves());
			// One Down and Cross in the pause lead to the level selector; the touch at (420,350)
			// leads to the main menu.
			Assert.Equal("LevelSelectorWorld", Game.Scenes(Level(1, "Start", "Down", "Cross")).Last());
			// The foot of the LEVELS text, which is drawn from (405,228.67).
			Assert.Equal("LevelSelectorWorld", Game.Scenes(Level(1, "Start", "touch 420,235")).Last());
			Assert.Equal("MainMenuWorld", Game.Scenes(Level(1, "Start", "touch 420,350")).Last());
		}

		[Fact]
		public void CompletingALevelScoresUnlocksSavesAndLeadsOnToTheEnding()
		{
			// Four moves is level 1's first score, so the new-score sprite shows, the third star's
			// spritemap sits at tile 0, level 2 unlocks and the save holds 4.
			Level(0, "Right", "Right", "Right", "Right", "wait 90");
			Assert.Contains("LEVEL 1", Game.Labels());
			Assert.Contains("MOVES 4", Game.Labels());
			Assert.Contains(Game.Nodes().OfType<SpriteTile>(), s => s.TextureInfo == DimensionC.AssetGetter.TextureGetter.GetTexture("ui/newScore.png"));
			Spritemap third = Game.Nodes().OfType<Spritemap>().First(s => s.TextureInfo == DimensionC.AssetGetter.TextureGetter.GetTexture("uiTileObjects/uiStarThree.png"));
			Assert.Equal(0, third.TileIndex1D);
			Assert.Equal(2, Global.UnlockedStoryLevel);
			Assert.Contains("<int>4</int>", File.ReadAllText(Game.SAVE));

			// A worse run with six moves shows no new-score sprite and keeps the stored 4; Down
			// and Cross on the completion screen replay the same level.
			string output = Level(0, "Right", "Left", "Right", "Right", "Right", "Right", "wait 90", "Down", "Cross");
			Assert.DoesNotContain(Game.Nodes().OfType<SpriteTile>(), s => s.TextureInfo == DimensionC.AssetGetter.TextureGetter.GetTexture("ui/newScore.png"));
			Assert.Equal(4, Global.StoryMoves[0]);
			Assert.Equal(new[] { "LevelSelectorWorld", "StoryWorld", "LevelCompleteWorld", "StoryWorld" }, Game.Scenes(output).Skip(1));
			Assert.Equal(0, Global.CurrentStoryLevel);
			// Cross on the completion screen goes on to the next level, and a touch at (635,163)
			// goes to the selector.
			Assert.Equal("StoryWorld", Game.Scenes(Level(0, "Right", "Right", "Right", "Right", "wait 90", "Cross")).Last());
			Assert.Equal(1, Global.CurrentStoryLevel);
			Assert.Equal("LevelSelectorWorld", Game.Scenes(Level(0, "Right", "Right", "Right", "Right", "wait 90", "touch 635,163")).Last());

			Global.UnlockedStoryLevel = 4;
			// Level index 3 is finished, Cross goes on to level index 4, which is finished in four
			// moves, and the last Cross opens the ending.
			output = Level(3, "Right", "Right", "Cross", "Right", "Right", "wait 90", "Cross", "Right", "Right", "Up", "Up", "wait 90", "Cross");
			Assert.Equal(new[] { "StoryWorld", "LevelCompleteWorld", "StoryWorld", "LevelCompleteWorld", "EndingWorld" }, Game.Scenes(output).Skip(2));
			Assert.Equal(4, Global.StoryMoves[4]);
			// From the ending, both Cross and Triangle lead to the level selector.
			Assert.Equal("LevelSelectorWorld", Game.Scenes(Game.Run("Cross\n", () => Director.Instance.RunWithScene(new EndingWorld()))).Last());
			Assert.Equal("LevelSelectorWorld", Game.Scenes(Game.Run("Triangle\n", () => Director.Instance.RunWithScene(new EndingWorld()))).Last());
		}

		[Fact]
		public void ProgressIsThereOnTheNextStart()
		{
			Level(0, "Right", "Right", "Right", "Right", "wait 90");
			// A new process reads the save, and its selector shows two level numbers (levels 1 and
			// 2 unlocked) and one star sprite at tile 2.
			string output = Game.NewStart("wait 450\nCross\nshow\n");
			Assert.Equal(2, output.Split('\n').Count(l => l.StartsWith("sprite uiTileObjects/levelsNumber.png")));
			Assert.Single(output.Split('\n'), l => l.StartsWith("sprite uiTileObjects/levelsStars.png tile 2 "));
		}

		[Fact]
		public void FixedTilesBlockTheirOwnColourAndWhiteTilesFlipIt()
		{
			// At the start, Right onto the red fixed tile at (1,0) is refused.
			Level(1, "Right");
			Assert.Equal("MOVES 0", Moves());
			// After Cross the player is blue and can pass the red tile; only two of the three
			// Rights count.
			Level(1, "Cross", "Right", "Right", "Right");
			Assert.Equal(GameColor.Blue, Player.CurrentColor);
			Assert.Equal("MOVES 2", Moves());
			Assert.Equal(TileType.FixedRedTile, Type(1, 0));
			// With a second Cross between the Rights, three moves count.
			Level(1, "Cross", "Right", "Right", "Cross", "Right");
			Assert.Equal("MOVES 3", Moves());
		}

		[Fact]
		public void ColouredTilesTurnWhenLeftAndGreenTilesSwitchThemAll()
		{
			// Only two of the four presses count, the player ends in column 0, and the tile at
			// (1,0) has turned red.
			Level(2, "Right", "Right", "Left", "Right");
			Assert.Equal(TileType.RedTile, Type(1, 0));
			Assert.Equal(0, Player.XTile);
			Assert.Equal("MOVES 2", Moves());
			// Cross after stepping back turns both (1,0) and (2,0) blue.
			Level(2, "Right", "Left", "Cross");
			Assert.Equal(TileType.BlueTile, Type(1, 0));
			Assert.Equal(TileType.BlueTile, Type(2, 0));
			Level(2, "Right", "Cross");
			Assert.Equal(TileType.RedTile, Type(2, 0));
		}

		[Fact]
		public void VanishingTilesGoWhenLeftAndColouredOnesSwitchWhileThere()
		{
			// Three Rights leave tiles 0 and 1 gone behind the player, which stops at column 2.
			Level(3, "Right", "Right", "Right");
			Assert.False(Tile(0, 0).IsMovable(Player));
			Assert.False(Tile(1, 0).IsMovable(Player));
			Assert.Equal(2, Player.XTile);
			// A Cross mid-level turns the vanishing tiles blue, and (2,0) vanishes once left, with
			// the player at 3.
			Level(3, "Right", "Right", "Cross", "Right");
			Assert.Equal(TileType.DestBlueTile, Type(3, 0));
			Assert.Equal(TileType.DestBlueTile, Type(1, 0));
			Assert.False(Tile(2, 0).IsMovable(Player));
			Assert.Equal(3, Player.XTile);
		}

		[Fact]
		public void UndoRestoresEachKindOfChange()
		{
			// Two undos bring back the red kind at (3,0), the vanished tile at (2,0) and the
			// player's column 2.
			Level(3, "Right", "Right", "Cross", "Right", "L", "L");
			Assert.Equal(TileType.DestRedTile, Type(3, 0));
			Assert.True(Tile(2, 0).IsMovable(Player));
			Assert.Equal(2, Player.XTile);
			// Undo turns the player back to red after Cross, and restores (1,0) to blue on level
			// index 2.
			Level(1, "Cross", "L");
			Assert.Equal(GameColor.Red, Player.CurrentColor);
			Level(2, "Right", "Left", "L");
			Assert.Equal(TileType.BlueTile, Type(1, 0));

			Global.UnlockedStoryLevel = 4;
			// After finishing level index 3 and moving once on the next level, an undo puts the
			// player back at 0 with two end coins present.
			Level(3, "Right", "Right", "Cross", "Right", "Right", "wait 90", "Cross", "Right", "L");
			Assert.Equal(2, Game.Nodes().OfType<EndCoinEntity>().Count());
			Assert.Equal(0, Player.XTile);
		}

		[Fact]
		public void StarsFollowTheMoveLimits()
		{
			// GetStars(level, moves): on level 0, 4 moves give 3 stars, 5 or 6 give 2, and 7 or -1
			// give 1; on level 2, 5 gives 3, 7 gives 2 and 8 gives 1.
			Assert.Equal(new[] { 3, 2, 2, 1, 1 }, new[] { 4, 5, 6, 7, -1 }.Select(m => Global.GetStars(0, m)));
			Assert.Equal(new[] { 3, 2, 1 }, new[] { 5, 7, 8 }.Select(m => Global.GetStars(2, m)));
		}

		[Fact]
		public void TheLastLevelIsNeverUnlockedInTheSelector()
		{
			// Finishing level index 2 unlocks 4; finishing index 3 leaves it at 4, and the
			// selector then shows four level fonts, not five.
			Level(2, "Right", "Left", "Cross", "Right", "Right", "Right", "wait 90");
			Assert.Equal(4, Global.UnlockedStoryLevel);
			Level(3, "Right", "Right", "Cross", "Right", "Right", "wait 90");
			Assert.Equal(4, Global.UnlockedStoryLevel);
			Game.Play("Cross");
			Assert.Equal(4, Game.Nodes(Game.Nodes().OfType<LevelSelectorEntity>().First()).OfType<TextureFont>().Count());
		}
	}
}
