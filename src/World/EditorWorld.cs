/*
 * Level editor scene: it owns a GridEntity that an EditorEntity edits, and offers main-menu, test,
 * save and reset actions through both a pause window and four HUD buttons. Test and save each
 * build LevelData from the editor and check it with GetErrors. An empty error string lets the
 * level move to a testing scene or be saved under the next free user-level path; otherwise the
 * errors appear in a separate window. Update enables editing and the buttons only while neither
 * window is visible, and sends Start, Triangle and Cross to whichever window is open.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using DimensionC.Entity;
using DimensionC.Entity.GameTile;
using DimensionC.Entity.UI;
using DimensionC.Support;
using Sce.PlayStation.Core;
using DimensionC.AssetGetter;
using Sce.PlayStation.Core.Input;
using DimensionC.Entity.UI.Window;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using System.Collections.Generic;
using System.IO;


namespace DimensionC.World
{
	public class EditorWorld : BaseMenuWorld
	{
		GridEntity gameGrid;
		EditorEntity editor;
		FixedPauseWindowEntity pauseWindow;
		FixedStoryWindowEntity errorWindow;
		ButtonEntity homeEntity, resetEntity, saveEntity, playEntity;
		public EditorWorld(int rows, int coloumns) : base("LevelEditorBackground.png")
		{
			gameGrid = new GridEntity(rows, coloumns);
			editor = new EditorEntity(gameGrid);

			// Labels, icons and the Functions added below are matched by index, so all three lists
			// must stay in the same order.
			pauseWindow = new FixedPauseWindowEntity("EDITOR PAUSED", new List<string> { "MAIN MENU", "TEST LEVEL", "SAVE LEVEL", "RESET LEVEL" } , 
								new List<string>{"uiHome.png", "uiPlay.png", "uiSave.png", "uiReset.png"}, "(X) to Choose");
			pauseWindow.Functions.Add(MainMenu);
			pauseWindow.Functions.Add(TestLevel);
			pauseWindow.Functions.Add(SaveLevel);
			pauseWindow.Functions.Add(ResetLevel);
			// Both windows are shifted 25 units along y from their default position.
			pauseWindow.Position = pauseWindow.Position.Add(new Vector2(0, 25));
	
			homeEntity = new ButtonEntity(new Vector2(40, Global.ScreenSize.Y - 40), TextureGetter.GetTexture("uiTileObjects/uiHome.png"), MainMenu, false);
			homeEntity.layer = LayerConstant.HUD_LAYER;
		
			resetEntity = new ButtonEntity(new Vector2(Global.ScreenSize.X - 40, Global.ScreenSize.Y - 40), 
			                                    TextureGetter.GetTexture("uiTileObjects/uiReset.png"), ResetLevel, false);
			resetEntity.layer = LayerConstant.HUD_LAYER;
			
			saveEntity = new ButtonEntity(new Vector2(110, Global.ScreenSize.Y - 40), 
				                                    TextureGetter.GetTexture("uiTileObjects/uiSave.png"), SaveLevel, false);
			saveEntity.layer = LayerConstant.HUD_LAYER;
			
			playEntity = new ButtonEntity(new Vector2(Global.ScreenSize.X - 110, Global.ScreenSize.Y - 40), 
               						     	TextureGetter.GetTexture("uiTileObjects/uiPlay.png"), TestLevel, false);
			playEntity.layer = LayerConstant.HUD_LAYER;

			errorWindow = new FixedStoryWindowEntity("Errors", "None");
			errorWindow.Position = errorWindow.Position.Add(new Vector2(0, 25));
		
			// Advances the user level index until GetUserLevelPath names a file that does not yet
			// exist, and SaveLevel later writes to that path.
			while(File.Exists(LevelGetter.GetUserLevelPath()))
			{
				LevelGetter.UserLevelIndexNumber++;
			}
		
		}

		public override void OnEnter()
		{
			base.OnEnter();
			// The grid is not added here; its tiles reach the scene through ReplaceEntities or
			// AddTile.
			AddGameEntity(editor);
			AddGameEntity(pauseWindow);
			AddGameEntity(errorWindow);
			AddGameEntity(homeEntity);
			AddGameEntity(resetEntity);
			AddGameEntity(playEntity);
			AddGameEntity(saveEntity);
		}

		/// <summary>
		/// Re-adds the editor's player and every non-empty grid tile, with its objects, to this
		/// world.
		/// </summary>
		public void ReplaceEntities(GameColor color)
		{
			editor.ReplacePlayer(this);
			gameGrid.ReplaceEntities(this);
		}

		bool LevelIsOk(LevelData data)
		{
			string error = data.GetErrors();

			// A level is valid exactly when GetErrors returns an empty string.
			return error.Length == 0;

		}

		void TestLevel()
		{
			LevelData data = editor.GetLevelData();
			if (LevelIsOk(data))
			{
				// The testing scene is given this editor world along with the level data.
				Director.Instance.ReplaceScene(new EditorTestingWorld(data, this));
			}
			else
			{
				var errors = data.GetErrors();
				// The errors string is non-empty here, so indexing its last character is valid.
				// One trailing newline is dropped before display.
				if (errors [errors.Length - 1] == '\n') 
					errors = errors.Remove(errors.Length - 1);
				// The pause window is closed first because Update checks it before the error
				// window, so Cross can only dismiss the errors once pause is hidden.
				pauseWindow.CloseWindow ();
				errorWindow.ChangeText(errors);
				errorWindow.ShowWindow();
			}
		}

		void SaveLevel()
		{
			LevelData data = editor.GetLevelData();
			if (LevelIsOk(data))
			{
				// Writes to the path found in the constructor, then saves the game and flashes the
				// screen as confirmation.
				LevelGetter.AddUserLevel(LevelGetter.GetUserLevelPath(), data);
				Global.SaveGame();
				WhiteLayer.Flash();
			}
			else
			{
				var errors = data.GetErrors();
				if (errors [errors.Length - 1] == '\n') 
					errors = errors.Remove(errors.Length - 1);
				pauseWindow.CloseWindow ();
				errorWindow.ChangeText(errors);
				errorWindow.ShowWindow();
			}
		}

		void ResetLevel()
		{
			// Dimension.Y is rows and X is columns, which matches the constructor's (rows,
			// coloumns) order, so the fresh editor has the same size.
			Director.Instance.ReplaceScene(new EditorWorld(gameGrid.Dimension.Y, gameGrid.Dimension.X));
		}

		void MainMenu()
		{
			Director.Instance.ReplaceScene(new MainMenuWorld());
		}

		void PauseGame()
		{
			homeEntity.Active = false;
			playEntity.Active = false;
			saveEntity.Active = false;
			resetEntity.Active = false;
			// Editing and the buttons stay off while the pause window is up; Update turns them
			// back on once both windows are closed.
			editor.DisableControls = true;
			pauseWindow.ShowWindow();
		}

		public override void Update(float dt)
		{
			base.Update(dt);
			// Controls and buttons are re-enabled on every frame in which no window is visible.
			if (!pauseWindow.IsVisible && !errorWindow.IsVisible)
			{
				editor.DisableControls = false;
				homeEntity.Active = true;
				playEntity.Active = true;
				saveEntity.Active = true;
				resetEntity.Active = true;
				if (Input2.GamePad0.Start.Press)
				{
					PauseGame();
				}
			}
			else if(pauseWindow.IsVisible)
			{
				// Start toggles the pause window, and Triangle also closes it.
				if(Input2.GamePad0.Start.Press || Input2.GamePad0.Triangle.Press)
				{
					pauseWindow.CloseWindow ();
				}
			}
			else if (errorWindow.IsVisible)
			{
				// The error window closes only on Cross.
				if(Input2.GamePad0.Cross.Press)
				{
					errorWindow.CloseWindow ();
				}
			}

		}
	}
}
