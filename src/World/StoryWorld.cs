/*
 * Runs one story level. The constructor builds the grid, player, path drawer, HUD, pause window, a
 * story window and an optional tutorial image, and OnEnter adds them and fills the grid from the
 * level data. Update routes input according to which window is open; once no EndCoinEntity
 * remains, it locks input, plays a finish sound chosen by the star rating and runs endAlarm.
 * LevelComplete advances and unlocks story progress, then moves to the level-complete scene and
 * saves.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Audio;

using DimensionC.Support;
using DimensionC.Entity;
using DimensionC.Entity.UI;
using DimensionC.Entity.UI.Window;
using DimensionC.AssetGetter;
using DimensionC.Entity.GameObject;

namespace DimensionC.World
{

	public class StoryWorld : BaseGameWorld
	{
		
		private GridEntity gameGrid;//Grid that controlls object positions
		
		//entities (children)
		private PlayerEntity player;
		private HUDEntity hudEntity;

		//Pause window entity
		private LevelData levelData;
		private FixedPauseWindowEntity pauseWindow;
		
		//story Window Entity
		private FixedStoryWindowEntity storyWindow;
		
		//Tutorial Image Entity
		private TutorialImage tutorialImage;
		
		//Path Line Drawer Entity
		private PathDrawerEntity pathEntity;
		
		private SoundPlayer finishSound;
		
		private SoundPlayer pauseSound;
		
		public StoryWorld(string levelName, LevelData data) : base(true)
		{
			//reading data for level (more like, saving it).
			levelData=data;
			finishSound=null;
			
			
			gameGrid=new GridEntity(data.LevelSize.Y,data.LevelSize.X); //Creates the tile map
			
			pathEntity = new PathDrawerEntity(gameGrid);
			
			player=new PlayerEntity(data.PlayerPosition.X,data.PlayerPosition.Y, gameGrid, pathEntity);
			
			hudEntity=new HUDEntity(levelName,player,PauseGame); //player entity with information about movements

			pauseWindow = new FixedPauseWindowEntity(
			                                   "LEVEL PAUSED",                       //Title
			                                   new List<string>{"MAIN MENU","LEVELS","RESTART LEVEL"},        //contentNames
			                                   new List<string>{"uiHome.png","uiLevels.png","uiReset.png"},  //contentIcons
			                                    "(X) to Choose"                       //hint telling you to use the X button as confirm
			                                   );
			// Appended in the order of the entries above: MAIN MENU, LEVELS, RESTART LEVEL.
			pauseWindow.Functions.Add(MainMenu);
			pauseWindow.Functions.Add(LevelSelector);
			pauseWindow.Functions.Add(ResetLevel);
			
			string storyText=DataGetter.GetStory(Global.CurrentStoryLevel);
			
			// With story text, the window opens at once, and the player and HUD stay locked until
			// Cross closes it.
			if(storyText!=null)
			{
				storyWindow=new FixedStoryWindowEntity(                                       
				                                        "Story",                                  //Title
				                                        storyText                                 //Text
				                                        );
				storyWindow.Position=storyWindow.Position.Add(new Vector2(0f,10f));
				
				storyWindow.ShowWindow();
				
				player.DisableControls=true;
				hudEntity.DisableButtons();
			}else{
				// An empty window is still created, so OnEnter and Update can use storyWindow
				// without null checks.
				storyWindow=new FixedStoryWindowEntity(                                       
				                                        "",                                  //Title
				                                        ""                                 //Text
				                                        );
			}
			
			
			TutorialData tutorialData = DataGetter.GetLevelTutorial(Global.CurrentStoryLevel);
			
			tutorialImage=null;
			if(tutorialData!=null)
			{
				tutorialImage=new TutorialImage(tutorialData,gameGrid);
			}
			
			pauseSound=Global.menuConfirmSound;
		}
		
		public override void OnExit ()
		{
			base.OnExit ();
			// finishSound stays null unless the finish branch of Update has run.
			if(finishSound!=null)
			{
				finishSound.Dispose();
			}
		}
		
		private void ResetLevel()
		{
			// Undoes every move, then shows the story again if the level has one, locking input as
			// the constructor does.
			player.UnDoAll();
			pauseWindow.CloseWindow();
			
			string storyText=DataGetter.GetStory(Global.CurrentStoryLevel);
			
			if(storyText!=null)
			{
				storyWindow.ShowWindow();
				
				player.DisableControls=true;
				hudEntity.DisableButtons();
			}
		}
		
		private void LevelSelector()
		{
			Director.Instance.ReplaceScene(new LevelSelectorWorld(false));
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
			AddGameEntity(pathEntity);
			AddGameEntity(pauseWindow);
			AddGameEntity(hudEntity);
			AddGameEntity(storyWindow);
			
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
			
			if(tutorialImage!=null)
			{
				AddGameEntity(tutorialImage);
			}
		}
		//function overriden from BaseGameWorld
		protected override void LevelComplete ()
		{
			base.LevelComplete ();
			// Advanced first, so the checks below work with the index of the next level.
			Global.CurrentStoryLevel++;
			
			//to not unlock level on RandomLevel
			if(Global.CurrentStoryLevel<(LevelGetter.GetLevelsNumber()-1))
			{
				// Unlocks only when the finished level was the furthest one unlocked. For example,
				// with 10 levels and UnlockedStoryLevel 3, finishing index 2 gives 3 == 3 and
				// raises the unlock to 4, while replaying index 0 leaves it at 3.
				if(Global.CurrentStoryLevel==Global.UnlockedStoryLevel)
				{
					Global.UnlockedStoryLevel++;
				}
			}
			
			Director.Instance.ReplaceScene(new LevelCompleteWorld(player.NumberOfMoves));
			Global.SaveGame();
		}
		
		private void PauseGame()
		{
			pauseSound.Play();
			hudEntity.DisableButtons();
			player.DisableControls=true;
			pauseWindow.ShowWindow();
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			
			// While the end alarm runs, input handling and the coin check are skipped, so the
			// finish sound starts only once.
			if(endAlarm.IsRunning)
			{
				return;
			}
			
			// Controls are re-enabled on every frame with no window open; this is how closing
			// either window hands control back.
			if(!pauseWindow.IsVisible && !storyWindow.IsVisible)
			{
				player.DisableControls=false;
				hudEntity.EnableButtons();
				if(Input2.GamePad0.Start.Press)
				{
					PauseGame();
				}
			}else if(storyWindow.IsVisible){
				if(Input2.GamePad0.Cross.Press)
				{
					storyWindow.CloseWindow();
				}
			}else{
				if(Input2.GamePad0.Start.Press || Input2.GamePad0.Triangle.Press)
				{
					pauseWindow.CloseWindow();
				}
			}
			
			if(ClassCount(typeof(EndCoinEntity))==0)
			{
				player.DisableControls=true;
				hudEntity.DisableButtons();
				string soundName="game/End2.wav";
				// Stars are rated before LevelComplete increments CurrentStoryLevel. Three stars
				// picks End3, and any other count keeps End2.
				if(Global.GetStars(Global.CurrentStoryLevel,player.NumberOfMoves)==3)
				{
					soundName="game/End3.wav";
				}
				finishSound=SoundGetter.GetSoundPlayer(soundName);
				finishSound.Volume=0.35f;
				finishSound.Play();
				RunAction(endAlarm);
			}
		}
	}
}
