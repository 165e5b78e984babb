/*
 * Checks three main-menu entries, credits, erase save and level editor, by playing input scripts
 * into the shared booted program and then reading the scene names it prints, the labels still
 * showing, and Global state. Each Game.Play call starts again from a fresh MainMenuWorld, so an
 * entry is reached by counting Down presses from the top. The constructor resets to a new game
 * before every test, so progress written by other tests in the collection does not carry over.
 */
using System.IO;
using System.Linq;
using DimensionC;
using DimensionC.AssetGetter;
using DimensionC.Entity.UI;
using DimensionC.Entity.UI.Window;
using DimensionC.Support;
using Sce.PlayStation.Core;
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class MenuTests
	{
		public MenuTests(Boot boot)
		{
			Game.NewGame();
		}

		[Fact]
		public void CreditsShowEveryTitleAndNameAndGoBack()
		{
			Game.Play();
			// Index 2 is the entry that two Down presses reach; its origin must be its centre
			// before the touch below aims at the left end of its text.
			Text credits = Game.Find<FixedSelectionEntity>().TextChoices[2];
			Assert.Equal(new Vector2(credits.Width / 2, credits.Height / 2), credits.Origin);
			// The left end of the CREDITS text, which is drawn from (414.4,164).
			Assert.Equal("CreditsWorld", Game.Scenes(Game.Play("touch 420,180")).Last());
			// Two Downs and Cross select the third entry; the credits scene must then show its
			// heading.
			string output = Game.Play("Down", "Down", "Cross");
			Assert.Equal("CreditsWorld", Game.Scenes(output).Last());
			Assert.Contains("CREDITS", Game.Labels());
			// Coloumns is a list of columns, each holding a Coloumn list of jobs; SelectMany
			// flattens them so every title and every author name is checked as a showing label.
			foreach (JobCredits job in DataGetter.GetCredits().Coloumns.SelectMany(c => c.Coloumn))
			{
				Assert.Contains(job.JobTitle, Game.Labels());
				Assert.All(job.JobAuthors, name => Assert.Contains(name, Game.Labels()));
			}
			// Each way back (Triangle, Cross, or a touch at (40,504)) is played from a fresh menu
			// and must return to the main menu with the back sound.
			foreach (string back in new[] { "Triangle", "Cross", "touch 40,504" })
			{
				output = Game.Play("Down", "Down", "Cross", back);
				Assert.Equal("MainMenuWorld", Game.Scenes(output).Last());
				Assert.Contains("sound: ui/back.wav", output);
			}
		}

		[Fact]
		public void EraseSaveDeletesTheSaveAndResetsProgress()
		{
			// Level index 0 has a story, so three Crosses start it and close the story; four
			// Rights finish it, and the wait lets the completion screen unlock level 2 and write
			// the save.
			Global.CurrentStoryLevel = 0;
			Game.Play("Cross", "Cross", "Cross", "Right", "Right", "Right", "Right", "wait 90");
			Assert.True(File.Exists(Game.SAVE));
			Assert.Equal(2, Global.UnlockedStoryLevel);

			// Three Downs reach the fourth entry; erasing must delete the file, show a mostly
			// opaque white layer, relock to level 1 and set every stored move count to -1.
			Game.Play("Down", "Down", "Down", "Cross");
			Assert.False(File.Exists(Game.SAVE));
			Assert.True(Game.Find<WhiteLayerEntity>().graphics.Color.A > 0.5f);
			Assert.Equal(1, Global.UnlockedStoryLevel);
			Assert.All(Global.StoryMoves, m => Assert.Equal(-1, m));
			// The selector then holds one level font, and none of its children is a visible sprite
			// from a three-tile-wide texture.
			Game.Play("Cross");
			LevelSelectorEntity story = Game.Nodes().OfType<LevelSelectorEntity>().First();
			Assert.Single(Game.Nodes(story).OfType<TextureFont>());
			Assert.DoesNotContain(Game.Nodes(story).OfType<TextureFont>().SelectMany(f => f.Children), s => s.Visible && ((Sce.PlayStation.HighLevel.GameEngine2D.SpriteTile)s).TextureInfo.NumTiles.X == 3);
		}

		[Fact]
		public void LevelEditorEntryOpensTheEditor()
		{
			Game.Play();
			Assert.Contains("LEVEL EDITOR", Game.Labels());
			Assert.Equal("EditorDimensionWorld", Game.Scenes(Game.Play("Down", "Cross")).Last());
		}
	}
}
