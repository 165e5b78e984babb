/*
 * Shows a level selection menu with two side-by-side selector panels, one for story levels and one
 * for user levels; one panel sits on screen and the other is one screen width off to the side. The
 * constructor builds both panels, the switch and home buttons, the name texts and the delete
 * confirmation window, and OnEnter adds them to the scene. Each frame, Update refreshes the level
 * name, locks both panels while a slide runs, and otherwise reads each panel's X position to
 * decide which panel takes input and which switch button shows. Choosing a level stores the
 * selection in Global before the scene is replaced.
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
using DimensionC.Entity.UI.Window;
using DimensionC.Entity.UI;
using DimensionC.AssetGetter;

namespace DimensionC.World
{
	public class LevelSelectorWorld:BaseMenuWorld
	{
		private Vector4 UNSOLVED_COLOR = new Vector4(0.4f,0.4f,0.4f,1.0f);
		private Vector4 SOLVED_COLOR = new Vector4(1f,1f,1f,1.0f);
		
		private LevelSelectorEntity mainLevels;
		private LevelSelectorEntity userLevels;
		
		private FixedPauseWindowEntity deleteWindow;
		
		private Text levelNameTitleText;
		private Text levelNameText;
		
		private Text rText;
		private Text lText;
		private Text hintText;

		/// <summary>
		/// Index into updatingFunctions: 0 refreshes the name from the story panel and 1 from the
		/// user panel. The constructor and the two slide methods keep it in step with whichever
		/// panel is in front.
		/// </summary>
		private int updatingIndex;
		private List<Action> updatingFunctions;
		
		private MoveTo gettingOutTween;
		private MoveTo gettingInTween;
		
		private ButtonEntity userLevelsButton;
		private ButtonEntity storyLevelsButton;
		private ButtonEntity homeButton;
		
		private SoundPlayer backSound;
		
		public LevelSelectorWorld(bool isUserLevel=false) : base("LevelsBackground.png")
		{
			List<int> storyLockedStars = new List<int>();
			// One star count per unlocked story level. For example, UnlockedStoryLevel 3 gives
			// entries for indices 0, 1 and 2, so Global.StoryMoves must hold at least that many
			// entries.
			for(int i=0;i<Global.UnlockedStoryLevel;i++)
			{
				int stars=Global.GetStars(i,Global.StoryMoves[i]);
				// A stored move count of zero or less counts as not played and shows no stars,
				// whatever GetStars returns.
				if(Global.StoryMoves[i]<=0)
				{
					stars=0;
				}
				storyLockedStars.Add(stars);
			}
			// Zero stars for every user level: user levels get no star display.
			List<int> userLockedStars = new List<int>(new int[LevelGetter.GetUserLevelsNumber()]);
			
			mainLevels=new LevelSelectorEntity(
			                                  "",//Title
			                                  Global.CurrentStoryLevel,         //CurrentSelection
											  Global.UnlockedStoryLevel,        //MaxAllowedLevels
											  "?",                              //lockText
											  storyLockedStars,                 //LockedStars
											  ""                                //HintTextLabel
			                                  );
			mainLevels.CrossFunction=StartStoryLevel;
			
			userLevels=new LevelSelectorEntity(
			                                  "User Levels",//Title
			                                  Global.CurrentUserLevel,             //CurrentSelection
											  LevelGetter.GetUserLevelsNumber(),   //MaxAllowedLevels
											  "",                                  //lockText
											  userLockedStars,                     //LockedStars
											  "Total Levels: "+LevelGetter.GetUserLevelsNumber()//HintTextLabel
			                                  );
			userLevels.CrossFunction=StartUserLevel;
			userLevels.CircleFunction=ShowDeleteUserLevel;
			
			// The order of this list matters: it must match the 0 and 1 values written to
			// updatingIndex.
			updatingFunctions=new List<Action>();
			updatingFunctions.Add(UpdateStoryLevel);
			updatingFunctions.Add(UpdateUserLevel);
			
			//setting who is in front
			if(!isUserLevel)
			{
				// The panel not in front is pushed one screen width away: the user panel to the
				// right when story levels come first, the story panel to the left otherwise.
				// Update later reads these offsets to pick the active panel.
				userLevels.Position=userLevels.Position.Add(new Vector2(Global.ScreenSize.X,0f));
				updatingIndex=0;
			}else{
				mainLevels.Position=mainLevels.Position.Add(new Vector2(-Global.ScreenSize.X,0f));
				updatingIndex=1;
			}
			
			rText = new Text(
			                 "(R) User Levels",
			                  FontGetter.GetFont(FontSize.VerySmall)
			                  );
			rText.Origin=new Vector2(rText.Width,0f);
			rText.Position=new Vector2(Global.ScreenSize.X-5f,45f);
			
			lText = new Text(
			                 "(L) Story Levels",
			                  FontGetter.GetFont(FontSize.VerySmall)
			                  );
			lText.Origin=new Vector2(0f,0f);
			lText.Position=new Vector2(5f,45f);
			
			userLevelsButton=new ButtonEntity(
			                      new Vector2(Global.ScreenSize.X-40f,Global.ScreenSize.Y/2f),
			                      TextureGetter.GetTexture("uiTileObjects/uiRight.png"),
			                      EnableUserLevels
			                      ,false);
			userLevelsButton.Visible=false;
			userLevelsButton.layer=LayerConstant.HUD_LAYER;
			
			storyLevelsButton=new ButtonEntity(
			                      new Vector2(40f,Global.ScreenSize.Y/2f),
			                      TextureGetter.GetTexture("uiTileObjects/uiLeft.png"),
			                      EnableStoryLevels
			                      ,false);
			storyLevelsButton.Visible=false;
			storyLevelsButton.layer=LayerConstant.HUD_LAYER;
			
			homeButton=new ButtonEntity(
			                           new Vector2(40f,Global.ScreenSize.Y-40f),
			                           TextureGetter.GetTexture("uiTileObjects/uiHome.png"),
			                           BackMainMenu,
			                           false
			                           );
			homeButton.layer=LayerConstant.HUD_LAYER;
			
			hintText = new Text(
			                 "(X) to Choose | (()) to Delete User Level",
			                  FontGetter.GetFont(FontSize.VerySmall)
			                  );
			hintText.Origin=new Vector2(hintText.Width/2f,0f);
			hintText.Position=new Vector2(Global.ScreenSize.X/2f,45f);
			
			levelNameTitleText = new Text(
			                              "Level Name",
			                               FontGetter.GetFont(FontSize.VerySmall)
			                              );
			levelNameTitleText.CenterOO();
			// Placed 35 units below the story panel's Y, and the name text goes another 20 lower.
			// Panels only ever move along X, so this height fits both of them.
			levelNameTitleText.Position=new Vector2(Global.ScreenSize.X/2f,mainLevels.Position.Y-35f);
			levelNameTitleText.Visible=false;
			            
			levelNameText = new Text(
			                         "Test Level",
			                         FontGetter.GetFont(FontSize.Small)
			                         );
			levelNameText.CenterOO();
			levelNameText.Position=levelNameTitleText.Position.Add(new Vector2(0f,-20f));
			levelNameText.Visible=false;
			
			deleteWindow=new FixedPauseWindowEntity(                                       
			                                        "DELETE LEVEL?",                       
			                                        new List<string>(){"YES","NO"},        
			                                        new List<string>(){"uiSave.png","uiClose.png"},
			                                        "(X) To Choose"                       
			                                        );
			// Callbacks are appended in the same order as the YES and NO entries, so index 0
			// deletes and index 1 only closes the window.
			deleteWindow.Functions.Add(DeleteLevel);
			deleteWindow.Functions.Add(NoDeleteLevel);
			
			// These placeholders have a zero target and are never run. They exist so that Update
			// can test IsRunning before any slide has started.
			gettingInTween=new MoveTo(new Vector2(),2f);
			gettingOutTween=new MoveTo(new Vector2(),2f);
			
			backSound=Global.menuBackSound;
		}
		
		
		public override void OnEnter ()
		{
			base.OnEnter ();
			
			AddGameEntity(mainLevels);
			AddGameEntity(userLevels);
			AddGameEntity(deleteWindow);
			AddGameEntity(userLevelsButton);
			AddGameEntity(storyLevelsButton);
			AddGameEntity(homeButton);
			
			AddChild(levelNameTitleText);
			AddChild(levelNameText);
		}
		
		private void StartStoryLevel()
		{
			// The selection is saved first because StoryWorld reads Global.CurrentStoryLevel for
			// its story text, tutorial and progress. The title is one-based, so selection 0 gives
			// "LEVEL 1".
			Global.CurrentStoryLevel=mainLevels.CurrentSelection;
			Director.Instance.ReplaceScene(new StoryWorld("LEVEL "+(Global.CurrentStoryLevel+1),LevelGetter.GetLevel(Global.CurrentStoryLevel)));
		}
		
		private void StartUserLevel()
		{
			// UserWorld.LevelComplete marks and advances Global.CurrentUserLevel, so it must be
			// set before the scene changes.
			Global.CurrentUserLevel=userLevels.CurrentSelection;
			Director.Instance.ReplaceScene(new UserWorld(LevelGetter.GetUserLevelName(Global.CurrentUserLevel),LevelGetter.GetUserLevel(Global.CurrentUserLevel)));
		}
		
		private void ShowDeleteUserLevel()
		{
			//to not delete the randomized level
			if(userLevels.CurrentSelection<userLevels.MaxAllowedLevels)
			{
				userLevels.EnableControls=false;
				deleteWindow.ShowWindow();
			}
		}
		
		private void DeleteLevel()
		{
			WhiteLayer.Flash();
			// Deletes the selected level, shrinks the panel's count and has it re-check its
			// selection against that count. For example, with 5 levels the hint becomes "Total
			// Levels: 4".
			LevelGetter.DeleteUserLevel(userLevels.CurrentSelection);
			userLevels.MaxAllowedLevels-=1;
			userLevels.CorrectSelector();
			userLevels.HintTextLabel="Total Levels: "+userLevels.MaxAllowedLevels;
			NoDeleteLevel();
		}
		
		private void NoDeleteLevel()
		{
			deleteWindow.CloseWindow();
		}
		
		
		private void UpdateStoryLevel()
		{
			levelNameText.LabelText = "Level "+(mainLevels.CurrentSelection+1);
			levelNameText.CenterOO();
		}
		
		private void UpdateUserLevel()
		{
			levelNameText.LabelText = LevelGetter.GetUserLevelName(userLevels.CurrentSelection);
			levelNameText.CenterOO();
		}
		
		
		private void EnableUserLevels()
		{
			userLevelsButton.Visible=false;
			storyLevelsButton.Visible=false;
			
			// Both panels move one screen width left over 0.5 s with linear easing: the user panel
			// slides in from the right and the story panel slides off to the left. The new tweens
			// replace the fields, so Update's IsRunning check watches this slide.
			gettingInTween=new MoveTo(userLevels.Position.Add(new Vector2(-Global.ScreenSize.X,0f)),0.5f);
			gettingOutTween=new MoveTo(mainLevels.Position.Add(new Vector2(-Global.ScreenSize.X,0f)),0.5f);
			
			gettingInTween.Tween = new DTween(Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear);
			gettingOutTween.Tween = new DTween(Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear);
			
			userLevels.RunAction(gettingInTween);
			mainLevels.RunAction(gettingOutTween);
			
			// Set at the start of the slide, so the name text already follows the user panel while
			// it is still moving in.
			updatingIndex=1;
		}
		
		
		private void EnableStoryLevels()
		{
			userLevelsButton.Visible=false;
			storyLevelsButton.Visible=false;
			
			// Mirror of EnableUserLevels: both panels move one screen width right, bringing the
			// story panel back from the left.
			gettingOutTween=new MoveTo(userLevels.Position.Add(new Vector2(Global.ScreenSize.X,0f)),0.5f);
			gettingInTween=new MoveTo(mainLevels.Position.Add(new Vector2(Global.ScreenSize.X,0f)),0.5f);
			
			gettingInTween.Tween = new DTween(Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear);
			gettingOutTween.Tween = new DTween(Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear);
			
			userLevels.RunAction(gettingOutTween);
			mainLevels.RunAction(gettingInTween);
			
			updatingIndex=0;
		}
		
		private void BackMainMenu()
		{
			backSound.Play();
			Director.Instance.ReplaceScene(new MainMenuWorld());
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			
			// Runs in every state, including during slides and while the delete window is open.
			updatingFunctions[updatingIndex].Invoke();
			
			// While a slide runs, neither panel takes input. The position checks below re-enable
			// the right one once both tweens have stopped.
			if(gettingOutTween.IsRunning || gettingInTween.IsRunning)
			{
				mainLevels.EnableControls=false;
				userLevels.EnableControls=false;
			}else if(deleteWindow.IsVisible)
			{
				//nothing, just updating the selector deactivation
				if(Input2.GamePad0.Triangle.Press)
				{
					// Triangle acts as NO here. The panel's controls come back through the
					// position checks once the window is hidden.
					NoDeleteLevel();
				}
			}
			else{
				
				// Story panel in front, with the user panel past the right edge. The R switch and
				// its button are offered only when at least one user level exists.
				if(userLevels.Position.X>Global.ScreenSize.X)
				{
					mainLevels.EnableControls=true;
					userLevels.EnableControls=false;
					userLevelsButton.Visible=LevelGetter.GetUserLevelsNumber()>0;
					storyLevelsButton.Visible=false;
					if(Input2.GamePad0.R.Press && userLevelsButton.Visible)
					{
						EnableUserLevels();
					}
				}
				// User panel in front, with the story panel pushed left of zero. L and the left
				// button bring the story panel back.
				if(mainLevels.Position.X<0f)
				{
					mainLevels.EnableControls=false;
					userLevels.EnableControls=true;
					userLevelsButton.Visible=false;
					storyLevelsButton.Visible=true;
					if(Input2.GamePad0.L.Press)
					{
						EnableStoryLevels();
					}
				}
				
				// Returns to the main menu from either panel, but not while the delete window is
				// open, where Triangle only closes the window.
				if(Input2.GamePad0.Triangle.Press)
				{
					BackMainMenu();
				}
				
			}
			
		}
	
	}
}
