/*
 * Runs one user-made level with the same grid, player, HUD and pause window setup as the story
 * scene, but with no path drawer, story window, tutorial or finish sound. Update pauses and
 * resumes on Start and Triangle, and it runs endAlarm once every EndCoinEntity is gone.
 * LevelComplete records the level as passed, moves the current user level on, saves, and returns
 * to the level selector with the user panel in front.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using DimensionC.Support;
using DimensionC.Entity;
using DimensionC.Entity.UI;
using DimensionC.Entity.UI.Window;
using DimensionC.AssetGetter;
using DimensionC.Entity.GameObject;

namespace DimensionC.World
{

	public class UserWorld : BaseGameWorld
	{
		
		private GridEntity gameGrid;//Grid that controlls object positions
		
		//entities (children)
		private PlayerEntity player;
		private HUDEntity hudEntity;
		
		//Pause window entity
		private LevelData levelData;
		private FixedPauseWindowEntity pauseWindow;
		private string currentLevelName;
		
		public UserWorld(string levelName, LevelData data) : base(true)
		{
			//reading data for level (more like, saving it).
			levelData=data;
			currentLevelName=levelName;
			
			gameGrid=new GridEntity(data.LevelSize.Y,data.LevelSize.X); //Creates the tile map
			// The player is given no path drawer here.
			player=new PlayerEntity(data.PlayerPosition.X,data.PlayerPosition.Y
			                                   , gameGrid
			                                   ,null);
			hudEntity=new HUDEntity(levelName,player,PauseGame); //player entity with information about movements

			pauseWindow = new FixedPauseWindowEntity(
			                                   "LEVEL PAUSED",                       //Title
			                                   new List<string>{"MAIN MENU","LEVELS","RESTART LEVEL"},        //contentNames
			                                   new List<string>{"uiHome.png","uiLevels.png","uiReset.png"},  //contentIcons
			                                    "(X) to Choose"                       //hint telling you to use the X button as confirm
			                                   );
			// Callbacks follow the order of the entries: MAIN MENU, LEVELS, RESTART LEVEL.
			pauseWindow.Functions.Add(MainMenu);
			pauseWindow.Functions.Add(LevelSelector);
			pauseWindow.Functions.Add(ResetLevel);
		}
		
		private void ResetLevel()
		{
			player.UnDoAll();
			pauseWindow.CloseWindow();
		}
		
		private void LevelSelector()
		{
			// Passing true makes the selector open with the user panel in front.
			Director.Instance.ReplaceScene(new LevelSelectorWorld(true));
		}
		
		private void MainMenu()
		{
			Director.Instance.ReplaceScene(new MainMenuWorld());
		}
		
		public override void OnEnter ()
		{
			base.OnEnter ();
			//add game entitites
			AddGameEntity(player);
			AddGameEntity(pauseWindow);
			AddGameEntity(hudEntity);
			
			//placing tile data
			foreach(TileData t in levelData.Tiles)
			{
				gameGrid.AddTile(t.Position.X,t.Position.Y,t.Type);
			}

			//placing objects data
			foreach(ObjectData o in levelData.Objects)
			{
				gameGrid.AddObject(o.Position.X,o.Position.Y,o.Type);
			}
			
		}
		//function overriden from BaseGameWorld
		protected override void LevelComplete ()
		{
			base.LevelComplete ();

			// Progress is keyed by the level's path, as LevelGetter and the save file key it.
			Global.UserPassedLevel[LevelGetter.UserLevelNames[Global.CurrentUserLevel]]=true;
			
			// Stops at the last user level instead of stepping past it. For example, with 4
			// levels, index 3 stays 3 while index 1 becomes 2.
			if(Global.CurrentUserLevel<(LevelGetter.GetUserLevelsNumber()-1))
			{
				Global.CurrentUserLevel++;
			}
			
			Global.SaveGame();
			
			Director.Instance.ReplaceScene(new LevelSelectorWorld(true));
		}
		
		private void PauseGame()
		{
			hudEntity.DisableButtons();
			player.DisableControls=true;
			pauseWindow.ShowWindow();
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			
			// While the end alarm runs, input and the coin check are skipped, so endAlarm is
			// started only once.
			if(endAlarm.IsRunning)
			{
				return;
			}
			
			// Controls return on every frame the pause window is hidden, so closing it resumes
			// play.
			if(!pauseWindow.IsVisible)
			{
				hudEntity.EnableButtons();
				player.DisableControls=false;
				if(Input2.GamePad0.Start.Press)
				{
					PauseGame();
				}
			}else{
				if(Input2.GamePad0.Start.Press || Input2.GamePad0.Triangle.Press)
				{
					pauseWindow.CloseWindow();
				}
			}
			
			// All end coins are gone, so input is locked before the end alarm starts.
			if(ClassCount(typeof(EndCoinEntity))==0)
			{
				player.DisableControls=true;
				hudEntity.DisableButtons();
				RunAction(endAlarm);
			}
		}
	}
}
