/*
 * Runs the in-game level editor. It shows a HUD palette of every tile type, every object type and
 * one player entry, a background block for each grid cell, and a selector over the cell being
 * edited. Each Update calls CheckControls, which reads touch and gamepad input. That input moves
 * the cell cursor or the palette index, and places or removes content on the GridEntity. Update
 * then moves the two highlight sprites. Tiles, objects and the player share one index range, so
 * the palette index alone decides what CrossPressed places. GetLevelData turns the grid and the
 * single editor player into a LevelData.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using DimensionC.AssetGetter;
using DimensionC.Entity.GameObject;
using DimensionC.Support;
using DimensionC.Entity.GameTile;
using DimensionC.World;

namespace DimensionC.Entity.UI
{
	public class EditorEntity : BaseEntity
	{
		// can be calculated but i'm lazy to do so
		const int SEPARATION_DISTANCE = 60;

		/// <summary>
		/// Palette indices 0 to T-1 map to the tile types, in enum order.
		/// </summary>
		Dictionary<int, TileType> tileDic;
		/// <summary>
		/// The same counter continues here, so object types take indices T to T+O-1 and index T+O
		/// is the player entry.
		/// </summary>
		Dictionary<int, ObjectType> objectDic;
		PlayerEntity playerEntity;
		/// <summary>
		/// Index into differentSprites, from 0 up to tileDic.Count + objectDic.Count inclusive.
		/// </summary>
		int currentIndex;
		SpriteTile selectorSprite;
		SpriteTile currentSelectionSprite;
		List<SpriteTile> gridSprites;
		SpriteTile hudBackgroundSprite;
		public bool DisableControls { get; set; }
		List<SpriteBase> differentSprites;
		Text levelEditorText;
		Text startText;
		Text crossText;
		Text rText;
		Text lText;
		Text circleText;
		Text squareText;
		Vector2i position;
		GridEntity levelGrid;

		public EditorEntity (GridEntity grid)
		{
			DisableControls = false;
			tilePlaced = false;
			circlePressed = false;
			crossPressed = false;
			touchPressed = false;
			levelGrid = grid;
			// The cursor starts in column 0 of the top row; on a 10×8 grid that is cell (0, 7).
			position = new Vector2i(0,grid.Dimension.Y-1);

			// create level editor
			gridSprites = new List<SpriteTile>();
			for (int i = 0; i < levelGrid.Dimension.X; i++)
			{
				for (int j = 0; j < levelGrid.Dimension.Y; j++)
				{
					SpriteTile b = new SpriteTile(TextureGetter.GetTexture(@"ui/editorBackBlock.png"));
					b.Scale = b.TextureInfo.TextureSizef;
					// One block per cell, stepped TILE_SIZE apart from the grid's ZeroShift; the
					// blocks become children only in OnEnter.
					b.Position = (levelGrid.ZeroShift + new Vector2(i*Global.TILE_SIZE,j*Global.TILE_SIZE));
					gridSprites.Add(b);
				}
			}

			selectorSprite = new SpriteTile(TextureGetter.GetTexture(@"ui/editorselector.png"));
			selectorSprite.Scale = selectorSprite.TextureInfo.TextureSizef;
			selectorSprite.Position = new Vector2(position.X * Global.TILE_SIZE + levelGrid.ZeroShift.X,
			                                      position.Y * Global.TILE_SIZE + levelGrid.ZeroShift.Y);
			selectorSprite.CenterSprite();

			currentSelectionSprite = new SpriteTile(TextureGetter.GetTexture(@"ui/currentSelection.png"));
			currentSelectionSprite.Scale = currentSelectionSprite.TextureInfo.TextureSizef;
			currentSelectionSprite.CenterSprite();

			hudBackgroundSprite = new SpriteTile(TextureGetter.GetTexture("ui/levelEditorHUD.png"));
			hudBackgroundSprite.Scale = hudBackgroundSprite.TextureInfo.TextureSizef;

			levelEditorText = new Text("Level Editor",FontGetter.GetFont(FontSize.Small));
			levelEditorText.CenterOO();
			levelEditorText.Position = new Vector2(Global.ScreenSize.X/2, hudBackgroundSprite.Scale.Y
			                                       -levelEditorText.Height/2-5);

			startText = new Text("(Start) for Menu",FontGetter.GetFont(FontSize.VerySmall));
			startText.CenterOO();
			startText.Position = new Vector2(Global.ScreenSize.X/2, Global.ScreenSize.Y
			                                 -startText.Height);

			crossText = new Text("(X) to place object",FontGetter.GetFont(FontSize.VerySmall));
			crossText.CenterOO();
			crossText.Position = new Vector2(Global.ScreenSize.X/2, crossText.Height);

			rText = new Text("(R) to scroll right",FontGetter.GetFont(FontSize.VerySmall));
			rText.Origin = new Vector2(rText.Width, rText.Height);
			rText.Position = new Vector2(Global.ScreenSize.X-5, hudBackgroundSprite.Scale.Y - 10);

			lText = new Text("(L) to scroll left",FontGetter.GetFont(FontSize.VerySmall));
			lText.Origin = new Vector2(0, lText.Height);
			lText.Position = new Vector2(5, hudBackgroundSprite.Scale.Y - 10);

			circleText = new Text("(()) to delete",FontGetter.GetFont(FontSize.VerySmall));
			circleText.Origin = new Vector2(circleText.Width, 0);
			circleText.Position = new Vector2(Global.ScreenSize.X-5, 2);

			squareText = new Text("(O) to toggle BG",FontGetter.GetFont(FontSize.VerySmall));
			squareText.Origin = new Vector2(0, 0);
			squareText.Position = new Vector2(5, 2);
			// fill the dictionary
			int counter = 0;

			tileDic = new Dictionary<int, TileType>();
			// counter is not reset between the two loops, which keeps tile and object indices from
			// overlapping.
			foreach (TileType t in Enum.GetValues(typeof(TileType)))
			{
				tileDic.Add(counter, t);
				counter++;
			}
			objectDic = new Dictionary<int, ObjectType>();
			foreach (ObjectType t in Enum.GetValues(typeof(ObjectType)))
			{
				objectDic.Add(counter, t);
				counter++;
			}

			// get current data to present as list
			playerEntity = new PlayerEntity(0,0,levelGrid,null);
			playerEntity.DisableControls = true;

			differentSprites = new List<SpriteBase>();
			foreach (TileType t in tileDic.Values)
			{
				// Each palette entry is the graphics of a throwaway entity built at (0,0), so it
				// matches what will be placed.
				differentSprites.Add(TileEntity.GetTile(0,0,levelGrid,t).graphics);
			}
			foreach (ObjectType objectType in objectDic.Values)
			{
				differentSprites.Add(ObjectEntity.GetObject(0,0,levelGrid,objectType).graphics);
				differentSprites[differentSprites.Count-1].CenterSprite(new Vector2(0,0));
			}
			differentSprites.Add(new PlayerEntity(0,0,levelGrid,null).graphics);
			// A pivot at (1,1) plus a half turn leaves the player sprite covering Position to
			// Position + Scale, the same box that the touch test in CheckControls checks for every
			// entry.
			differentSprites[differentSprites.Count-1].CenterSprite(new Vector2(1,1));
			differentSprites[differentSprites.Count-1].Angle = FMath.PI;

			// Centres the palette row; e.g. a 960-pixel screen with 10 entries starts at x = (960
			// - 600) / 2 = 180, y = 10.
			Vector2 zeroShift = new Vector2((Global.ScreenSize.X-SEPARATION_DISTANCE*differentSprites.Count)/2f, 10);
			for (int i = 0; i < differentSprites.Count; i++)
			{
				differentSprites[i].Position = zeroShift + new Vector2(i*SEPARATION_DISTANCE, 0);
			}

			// pick tile
			currentIndex = 0;
			layer = LayerConstant.EDITOR_LAYER;
		}

		public override void OnEnter()
		{
			base.OnEnter();
			AddChild(hudBackgroundSprite);
			AddChild(currentSelectionSprite);
			// add all sprites in right order
			for (int i = 0; i < differentSprites.Count;i++)
			{
				// Palette sprites may still belong to their throwaway entity or to an earlier
				// entry of this editor, so they are detached without cleanup before being added
				// here.
				if (differentSprites[i].Parent != null)
					differentSprites[i].Parent.RemoveChild(differentSprites[i], false);
				AddChild(differentSprites[i]);
			}
			for (int i = 0; i < gridSprites.Count;i++)
			{
				if (gridSprites[i].Parent != null)
					gridSprites[i].Parent.RemoveChild(gridSprites[i], false);
				AddChild(gridSprites[i]);
			}
			AddChild(selectorSprite);
		}
		public void ReplacePlayer(BaseWorld world)
		{
			// Puts the editor's player into the given world.
			world.AddGameEntity(playerEntity);
		}
		
		#region Checking Controls
		/// <summary>
		/// Latch that stops a held Cross or touch from placing again on every frame; moving the
		/// cursor or the palette index clears it.
		/// </summary>
		bool tilePlaced = false;
		/// <summary>
		/// Held states: each turns true on Press and stays true until Release.
		/// </summary>
		bool touchPressed;
		bool crossPressed;
		bool circlePressed;
		
		void CrossPressed()
		{
			if (tilePlaced)
				return;
			// The index range decides the branch: tile, then object, else the player entry.
			if (tileDic.ContainsKey(currentIndex))
			{
				// tile
				levelGrid.AddTile(position.X,position.Y,tileDic[currentIndex]);
			}
			else if (objectDic.ContainsKey(currentIndex))
			{
				// object
				if (playerEntity.IsRunning && playerEntity.XTile == position.X && playerEntity.YTile == position.Y)
				{
					Director.Instance.CurrentScene.RemoveChild(playerEntity, true);
				}
				levelGrid.ClearTile(position.X,position.Y);
				levelGrid.AddObject(position.X,position.Y,objectDic[currentIndex]);
			}
			else
			{
				// player
				if (levelGrid.TileExist(position.X, position.Y))
				{
					levelGrid.ClearTile(position.X,position.Y);
					if (!playerEntity.IsRunning)
						(Director.Instance.CurrentScene as BaseWorld).AddGameEntity(playerEntity);
					playerEntity.XTile = position.X;
					playerEntity.YTile = position.Y;
				}
			}
			tilePlaced = true;
		}
		
		void CheckControls()
		{
			if (DisableControls)
			{
				return;
			}
			// touch
			if (touchPressed)
			{
				touchPressed = !Input2.Touch00.Release;
			}
			else
			{
				touchPressed = Input2.Touch00.Press;
			}
			// cross
			if (crossPressed)
			{
				crossPressed = !Input2.GamePad0.Cross.Release;
			}
			else
			{
				crossPressed = Input2.GamePad0.Cross.Press;
			}
			if (circlePressed)
			{
				circlePressed = !Input2.GamePad0.Circle.Release;
			}
			else
			{
				circlePressed = Input2.GamePad0.Circle.Press;
			}
			// touch
			if (touchPressed)
			{
				// Touch Pos runs from -1 to 1 on each axis. Adding 1 and scaling by half the
				// screen gives pixels, e.g. x = 0 on a 960-wide screen becomes 480. Subtracting
				// ZeroShift makes the value relative to the grid.
				Vector2 t = ((Input2.Touch00.Pos + new Vector2(1,1)) * new Vector2(Global.ScreenSize.X/2f, Global.ScreenSize.Y/2f)) - levelGrid.ZeroShift;
				Vector2i touchPos = new Vector2i((int)(t.X/Global.TILE_SIZE),(int)(t.Y/Global.TILE_SIZE));
				// The lower bounds are tested on the float, because (int) truncates toward zero
				// and -0.5 tile would otherwise map to cell 0.
				if (t.X >=0 && touchPos.X < levelGrid.Dimension.X &&
				    t.Y >= 0 && touchPos.Y < levelGrid.Dimension.Y)
				{
					if (position.X != touchPos.X || position.Y != touchPos.Y)
						tilePlaced = false;
					position.X = touchPos.X;
					position.Y = touchPos.Y;
					// Touching a cell places the current selection unless Circle is held.
					if (!circlePressed)
						CrossPressed();
				}
				else
				{
					// Back to screen pixels, to hit-test the palette boxes.
					t = t + levelGrid.ZeroShift;
					for (int i = 0; i < differentSprites.Count; i++)
					{
						Bounds2 a = new Bounds2(differentSprites[i].Position, 
						                       differentSprites[i].Scale + differentSprites[i].Position);
						if (a.IsInside(t))
						{
							if (currentIndex != i)
								tilePlaced = false;
							currentIndex = i;
							break;
						}
					}
				}
			}
			if (GameInput.Left() == GameInputButtonState.Pressed)
			{
				tilePlaced = false;
				// Left wraps from column 0 to Dimension.X - 1; Right wraps the other way by
				// modulo.
				position.X--;
				if (position.X < 0)
					position.X += levelGrid.Dimension.X;
			}
			else if (GameInput.Right() == GameInputButtonState.Pressed)
			{
				tilePlaced = false;
				position.X = (position.X+1)%levelGrid.Dimension.X;
			}
			if (GameInput.Up() == GameInputButtonState.Pressed)
			{
				tilePlaced = false;
				// Up raises Y and wraps from the top row to row 0.
				position.Y = (position.Y+1)%levelGrid.Dimension.Y;
			}
			else if (GameInput.Down() == GameInputButtonState.Pressed)
			{
				tilePlaced = false;
				position.Y--;
				if (position.Y < 0)
					position.Y += levelGrid.Dimension.Y;
			}
			// Circle wins over Cross; deleting clears the latch, so the cell can be filled again
			// at once.
			if (crossPressed && !circlePressed)
			{
				CrossPressed();
			}
			else if (circlePressed)
			{
				tilePlaced = false;
				levelGrid.RemoveTile(position.X,position.Y);
				// Removing a tile also takes off a player standing on that cell.
				if (playerEntity.IsRunning && playerEntity.XTile == position.X && playerEntity.YTile == position.Y)
				{
					Director.Instance.CurrentScene.RemoveChild(playerEntity, true);
				}
			}
			// selector move
			if (Input2.GamePad0.L.Press)
			{
				tilePlaced = false;
				currentIndex--;
				// The counts plus one give the index count, since the player entry is last. With 5
				// tiles and 4 objects the indices run 0 to 9: L goes from 0 to 9 and R goes from 9
				// to 0.
				if (currentIndex < 0)
					currentIndex = tileDic.Count+objectDic.Count;
			}
			else if (Input2.GamePad0.R.Press)
			{
				tilePlaced = false;
				currentIndex = (currentIndex+1)%(tileDic.Count+objectDic.Count+1);
			}
		}
		#endregion
		
		public LevelData GetLevelData()
		{
			// The player's tile, the grid size and the player's colour seed the data before the
			// grid adds its tiles and objects.
			LevelData data = new LevelData(new Vector2i(playerEntity.XTile,playerEntity.YTile),
			                              new Vector2i(levelGrid.Dimension.X,levelGrid.Dimension.Y),
			                              playerEntity.CurrentColor);
			if (!playerEntity.IsRunning)
			{
				// (-1, -1) marks that no player is placed.
				data.PlayerPosition = new Vector2i(-1,-1);
			}
			levelGrid.UpdateLevelData(data);
			return data;
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			// do all the checking
			CheckControls();
			// change cell position
			currentSelectionSprite.Position = differentSprites[currentIndex].Position + new Vector2(25,30);
			selectorSprite.Position = new Vector2(position.X * Global.TILE_SIZE + levelGrid.ZeroShift.X + 25,
			                                      position.Y * Global.TILE_SIZE + levelGrid.ZeroShift.Y + 25 - 2);
		}
	}
}
