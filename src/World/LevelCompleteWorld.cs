/*
 * Scene shown after a story level is cleared. It opens a three-button window that moves to the
 * next level, restarts, or goes to the level selector, and it plays a win track chosen by star
 * rating. Triangle also jumps to the selector. The code reads Global.CurrentStoryLevel as the
 * zero-based index of the level after the one just finished.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using DimensionC.Support;
using DimensionC.AssetGetter;
using DimensionC.Entity.UI;
using DimensionC.Entity.UI.Window;

namespace DimensionC.World
{
	public class LevelCompleteWorld : BaseGameWorld
	{
		private FixedCompleteWindowEntity selectorEntity;
		private int moves;
		
		public LevelCompleteWorld (int numberOfMoves) : base(false)
		{
			moves = numberOfMoves;
			
			selectorEntity = new FixedCompleteWindowEntity(new List<string>{"uiRight.png", "uiReset.png", "uiHome.png"}, numberOfMoves);
			// Actions match the icon list by position: right, reset, home.
			selectorEntity.Functions = new List<Action>{GoToNextLevel, RestartLevel, GoToLevelSelector};
		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			AddGameEntity(selectorEntity);
			
			selectorEntity.ShowWindow();
			
			// CurrentStoryLevel already points one past the finished level, hence the -1 when
			// scoring stars.
			AssetGetter.MusicPlayer.PlayWinTrack(Global.GetStars(Global.CurrentStoryLevel-1, moves));
		}
		
		public override void OnExit()
		{
			base.OnExit();
		}
		
		private void GoToNextLevel()
		{
			//if there is a next level
			if(Global.CurrentStoryLevel < LevelGetter.GetLevelsNumber())
			{
				Director.Instance.ReplaceScene(new StoryWorld("Level " + (Global.CurrentStoryLevel + 1), 
					LevelGetter.GetLevel(Global.CurrentStoryLevel)));
			}
			else
			{
				// With no level left, the index is set to the last level before the ending scene
				// plays.
				Global.CurrentStoryLevel = LevelGetter.GetLevelsNumber() - 1;
				Director.Instance.ReplaceScene(new EndingWorld());
			}
		}
		
		private void RestartLevel()
		{
			// Steps back to the finished level. For example, 3 becomes 2 and reloads index 2 as
			// "Level 3".
			Global.CurrentStoryLevel--;
				
			Director.Instance.ReplaceScene(new StoryWorld("Level " + (Global.CurrentStoryLevel + 1), 
					LevelGetter.GetLevel(Global.CurrentStoryLevel)));
		}
		
		private void GoToLevelSelector()
		{
			Director.Instance.ReplaceScene(new LevelSelectorWorld(false));
		}
		
		private void GoToMainMenu()
		{
			Director.Instance.ReplaceScene(new MainMenuWorld());
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			
			if(Input2.GamePad0.Triangle.Press)
			{
				GoToLevelSelector();
			}
		}
	}
}
