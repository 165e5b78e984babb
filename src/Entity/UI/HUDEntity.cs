/*
 * Builds the in-game HUD: a full-screen overlay, the level name, a moves counter, and undo and
 * pause buttons. Fonts and button offsets are chosen by screen width. Undo calls the player's UnDo
 * and pause calls the supplied action. Each Update syncs the undo button's visibility and
 * activeness with the player and pause state, then rewrites the moves text.
 */
using System;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;
using DimensionC.AssetGetter;
using DimensionC.Support;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace DimensionC.Entity.UI
{
	public class HUDEntity : BaseEntity
	{
		private SpriteTile hudSprite;
		private Text levelNameText;
		private Text numberOfMovesText;
		
		private UndoButtonEntity undoButton;
		private ButtonEntity pauseButton;
		
		private PlayerEntity playerEntity;
		
		public HUDEntity(string levelName, PlayerEntity player, Action PauseGame)
		{
			playerEntity = player;
			
			//the hud background
			hudSprite = new SpriteTile(TextureGetter.GetTexture("ui/gameHUD_" + TextureGetter.ResolutionName + ".png"));
			hudSprite.Scale = Global.ScreenSize;
			AddChild(hudSprite);
			
			//LEVEL NAME
			FontSize fontSize = FontSize.Medium;
				
			// Screens narrower than 900 units step the font down one size.
			if(Global.ScreenSize.X < 900f)
			{
				fontSize = FontSize.Small;
			}
			levelNameText = new Text(levelName, FontGetter.GetFont(fontSize));
			// hudSprite.Scale.Y equals the screen height. With the origin at the text's
			// top-centre, the name's top edge sits 7 scaled units below the screen top.
			levelNameText.Position = new Vector2(Global.ScreenSize.X / 2f, hudSprite.Scale.Y - 7f * Global.ConversionRate.Y);
			levelNameText.Origin = new Vector2(levelNameText.Width / 2f, levelNameText.Height);
			levelNameText.Color = new Vector4(1f, 0.57f, 0.05f, 1f);
			
			//number of moves display
			fontSize = FontSize.Large;
			
			if(Global.ScreenSize.X < 900f)
			{
				fontSize = FontSize.Medium;
			}
			numberOfMovesText = new Text("MOVES " + playerEntity.NumberOfMoves, FontGetter.GetFont(fontSize));
			// The origin is at bottom-centre, so the counter rests 4 scaled units above the screen
			// bottom.
			numberOfMovesText.Position = new Vector2(Global.ScreenSize.X / 2f, 4f * Global.ConversionRate.Y);
			numberOfMovesText.Origin = new Vector2(numberOfMovesText.Width / 2f, 0f);
			numberOfMovesText.Color = new Vector4(1f, 0.57f, 0.05f, 1f);
				
			//UI offsets			
			Vector2 uiOffsets = new Vector2(-7f, 0f);
				
			//1368x1024
			if(Global.ScreenSize.X > 1000f)
			{
				// The x offset is added to 70 before scaling, and the y offset is added unscaled
				// to 34 for undo and 28 for pause. For example, the default -7 puts undo 63 scaled
				// units from the left and pause the same distance from the right.
				uiOffsets = new Vector2(0f, 0f);
			}
			//960x640
			else if(Global.ScreenSize.X < 900f)
			{
				uiOffsets = new Vector2(-1, -8f);
			}
				
			//undo button
			undoButton = new UndoButtonEntity(new Vector2((70f + uiOffsets.X) * Global.ConversionRate.X, 34f + uiOffsets.Y), TextureGetter.GetTexture("uiTileObjects/uiUndo.png"), player.UnDo);
			
			//the pause button
			pauseButton = new ButtonEntity(new Vector2(Global.ScreenSize.X - (70f + uiOffsets.X) * Global.ConversionRate.X, 28f + uiOffsets.Y), TextureGetter.GetTexture("uiTileObjects/uiPause.png"), PauseGame, true);
			
			//add to the screen
			AddChild(levelNameText);
			AddChild(numberOfMovesText);
			AddChild(undoButton);
			AddChild(pauseButton);
			
			layer = LayerConstant.HUD_LAYER;
		}
		
		public override void OnExit()
		{
			base.OnExit();
			hudSprite.TextureInfo = null;
		}
		
		public void DisableButtons()
		{
			pauseButton.Active = false;
		}
		
		public void EnableButtons()
		{
			pauseButton.Active = true;
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			
			// Undo is shown and then hidden again in the same frame when no undo is left, so its
			// visibility follows NoMoreUndo on every Update.
			undoButton.ShowUndo();
			
			if (playerEntity.NoMoreUndo)
			{
				undoButton.HideUndo();
			}
			
			//check to see if the pause button is active then need to deactivate others
			if(pauseButton.Active)
			{
				// Undo works only while pause is active and the player is not dragging.
				// DisableButtons therefore also disables undo from the next Update.
				undoButton.Active = true;
				
				if(playerEntity.TouchMoving)
				{
					//make sure not undoing when trying to move the player or else it will conflict
					undoButton.Active = false;
				}
			}
			else
			{
				undoButton.Active = false;
			}
			
			//update number of moves display
			numberOfMovesText.LabelText = "MOVES " + playerEntity.NumberOfMoves;
			// The origin is recomputed because the width changes with the digit count. This keeps
			// the label centred.
			numberOfMovesText.Origin = new Vector2(numberOfMovesText.Width / 2f, 0f);
		}
	}
}
