/*
 * Controls the player piece. While it stands, each frame reads gamepad or touch input, asks the
 * grid whether the target tile can be entered, tweens the sprite there and records the step.
 * Moves, colour flips and tile changes go into lastAction, and currentAction is the index of the
 * newest entry. A new action drops any entries after that index, and UnDo steps back and removes
 * the last entry. A touch drag builds a path of neighbouring tiles, which is walked one step per
 * standing frame after release. OnExit disposes the sounds and drops the texture, and OnEnter
 * reloads the texture.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.AssetGetter;
using DimensionC.Support;
using DimensionC.World;
using DimensionC.Entity.GameObject;
using Math = Sce.PlayStation.HighLevel.GameEngine2D.Base.Math;
using Audio = Sce.PlayStation.Core.Audio;

namespace DimensionC.Entity
{
	public class PlayerEntity : BaseEntity
	{
		public const string STANDING = "standing";
		public const string MOVING = "moving";
		/// <summary>
		/// True when the index is -1, meaning no recorded action is left to undo.
		/// </summary>
		public bool NoMoreUndo { get { return currentAction == -1; } }
		public bool TouchMoving { get { return releasedMotion; } }
		public bool DisableControls { get; set; }
		public bool DisableCPower { get; set; }
		public GameColor CurrentColor { get; set; }
		public Dictionary<LockColor, int> Keys { get; set; }
		public int NumberOfMoves { get { return numberOfMoves; } }
		
		public int XTile { 
			// Keeps Y and recentres X on the given tile, using the same centre formula as the
			// constructor.
			set { Position = new Vector2((value + 0.5f) * Global.TILE_SIZE + levelGrid.ZeroShift.X, Position.Y);}
			// Truncation works because positions sit at tile centres. For example, with size 32
			// and shift 10, tile 3 sits at 122, and (122 − 10) / 32 = 3.5 becomes 3.
			get { return (int)((Position.X - levelGrid.ZeroShift.X) / Global.TILE_SIZE); }
		}
		
		public int YTile {
			set { Position = new Vector2(Position.X, (value + 0.5f) * Global.TILE_SIZE + levelGrid.ZeroShift.Y); }
			get { return (int)((Position.Y - levelGrid.ZeroShift.Y) / Global.TILE_SIZE); }
		}
				
		//#vars
		private MoveTo moveTweener;
		private GridEntity levelGrid;
		private PathDrawerEntity pathDrawerEntity;
		/// <summary>
		/// Index into lastAction of the newest undoable action; -1 means the history is empty.
		/// </summary>
		private int currentAction;
		private List<UnDoData> lastAction;
		/// <summary>
		/// Set once a touch path has been released and is being walked; while it is set, new touch
		/// input is ignored.
		/// </summary>
		private bool releasedMotion;
		/// <summary>
		/// Tiles of the touch path. Before release, the first entry is the player's own tile, and
		/// release removes it so index 0 is the next step.
		/// </summary>
		private List<Vector2i> markedPath;
		private int numberOfMoves;
		/// <summary>
		/// Either STANDING or MOVING. It is appended to the colour name to choose the animation,
		/// and only STANDING lets Update read input.
		/// </summary>
		private string currentStatus;

		private Spritemap playerSprite;
		
		private List<Audio.SoundPlayer> feetSounds;
		private List<Audio.SoundPlayer> fursturationSounds;
		private List<Audio.SoundPlayer> moveSounds;
		private Audio.SoundPlayer undoSound;
		private Audio.SoundPlayer flipSound;

		/// <summary>
		/// Candidate lengths for the countdown between extra move sounds; numberOfSoundMoves counts
		/// down from one of them.
		/// </summary>
		private List<int> numberOfMaxSoundMoves;
		private int numberOfSoundMoves;
		
		public PlayerEntity(int xTile, int yTile, GridEntity grid, PathDrawerEntity path = null)
		{
			levelGrid = grid;
			pathDrawerEntity = path;
			DisableControls = false;
			DisableCPower= false;
			CurrentColor = GameColor.Red;
			currentStatus = STANDING;
			//Spawn player
			numberOfMoves = 0;
			currentAction = -1;
			lastAction = new List<UnDoData>();
			releasedMotion = false;
			markedPath = new List<Vector2i>();
			Position = new Vector2((xTile + 0.5f) * Global.TILE_SIZE + grid.ZeroShift.X, (yTile + 0.5f) * Global.TILE_SIZE + grid.ZeroShift.Y);
			
			playerSprite = new Spritemap(TextureGetter.GetTexture("tileobjects/playerSheet.png"));
			playerSprite.Scale = playerSprite.TextureInfo.TileSizeInPixelsf;
			playerSprite.CenterSprite(new Vector2(0.5f, 0.5f));
			
			//Colors
			string[] playerColors = Enum.GetNames(typeof(GameColor));
			// Frame numbers read the sheet column by column, each column from the bottom row up.
			// For colour index 1 in a two-row sheet W tiles wide, standing gives 6+W, 6, 7+W, 7,
			// and so on.
			for(int i = 0; i < playerColors.Length; i++)
			{
				List<int> animationNumbers = new List<int>();
				for(int x = 0; x < 6; x++)
				{
					for(int y = playerSprite.TextureInfo.NumTiles.Y - 1; y >= 0; y--)
					{
						animationNumbers.Add(i * 6 + y * playerSprite.TextureInfo.NumTiles.X + x);
					}
				}
				// The key is the colour name plus the status, which is the same string
				// UpdateGraphics builds every frame. Standing loops and moving does not.
				playerSprite.AddAnimation(playerColors[i] + STANDING, animationNumbers.ToArray(), 60f, true);
				
				animationNumbers = new List<int>();
				for(int x = 0; x < 5; x++)
				{
					for(int y = playerSprite.TextureInfo.NumTiles.Y - 1; y >= 0; y--)
					{
						// Moving frames start at column 12, with five columns per colour.
						animationNumbers.Add(i * 5 + y * playerSprite.TextureInfo.NumTiles.X + x + 12);
					}
				}
				playerSprite.AddAnimation(playerColors[i] + MOVING, animationNumbers.ToArray(), 160f, false);
			}
			playerSprite.PlayAnimation(CurrentColor.ToString() + currentStatus, false);
			// Runs only after the position is set, because XTile and YTile are derived from it.
			SetIntialPlayerSpriteDirection(new Vector2i(XTile, YTile), levelGrid.Dimension);
			graphics = playerSprite;
			// One tweener is created here and reused for every step; Update only changes its
			// target before running it again.
			moveTweener = new MoveTo(new Vector2(Position.X, Position.Y), 0.3125f);
			moveTweener.Tween = (t) => { return Math.Linear(t); };
			// Every LockColor starts with a count of 0.
			Keys = new Dictionary<LockColor, int>();
			var values = Enum.GetValues(typeof(LockColor));
			foreach(LockColor v in values)
			{
				Keys.Add(v, 0);
			}
			layer = LayerConstant.PLAYER_LAYER;
			//SoundEffects
			IntializeSoundEffects();
		}
		
		private void IntializeSoundEffects()
		{
			feetSounds = new List<Audio.SoundPlayer>();
			for(int i = 1; i <= 2; i++)
			{
				Audio.SoundPlayer sound = SoundGetter.GetSoundPlayer("game/feet" + i + ".wav");
				sound.Volume = 0.25f;
				feetSounds.Add(sound);
			}
			
			moveSounds = new List<Audio.SoundPlayer>();
			for(int i = 1; i <= 4; i++)
			{
				Audio.SoundPlayer sound = SoundGetter.GetSoundPlayer("game/move" + i + ".wav");
				sound.Volume = 0.35f;
				moveSounds.Add(sound);
			}
			numberOfMaxSoundMoves = new List<int>(){8, 9, 10};
			// Global.GetRandom is used as an index into the candidates, so the first move sound
			// plays after 8, 9 or 10 steps.
			numberOfSoundMoves = numberOfMaxSoundMoves[Global.GetRandom(numberOfMaxSoundMoves.Count)];
			
			fursturationSounds = new List<Audio.SoundPlayer>();
			for(int i = 1; i <= 2; i++)
			{
				Audio.SoundPlayer sound = SoundGetter.GetSoundPlayer("game/frustration" + i + ".wav");
				sound.Volume = 0.35f;
				fursturationSounds.Add(sound);
			}
			undoSound = SoundGetter.GetSoundPlayer("game/undo.wav");
			undoSound.Volume = 0.3f;
			flipSound = SoundGetter.GetSoundPlayer("game/flipColor.wav");
			flipSound.Volume = 0.35f;
		}
		
		/// <summary>
		/// Disposes every sound and empties the lists. The lists are filled only in the
		/// constructor, so after this runs they stay empty.
		/// </summary>
		private void DestroySoundEffects()
		{
			foreach(Audio.SoundPlayer sound in feetSounds)
			{
				sound.Dispose();
			}
			feetSounds.RemoveRange(0, feetSounds.Count);
			foreach(Audio.SoundPlayer sound in moveSounds)
			{
				sound.Dispose();
			}
			moveSounds.RemoveRange(0, moveSounds.Count);
			foreach(Audio.SoundPlayer sound in fursturationSounds)
			{
				sound.Dispose();
			}
			fursturationSounds.RemoveRange(0, fursturationSounds.Count);
			undoSound.Dispose();
			flipSound.Dispose();
		}
		
		public override void OnEnter()
		{
			// OnExit drops the texture, so a world entered again gives it back.
			graphics.TextureInfo = TextureGetter.GetTexture("tileobjects/playerSheet.png");
			base.OnEnter();
		}
		
		public override void OnExit()
		{
			base.OnExit();
			DestroySoundEffects();
			graphics.TextureInfo = null;
		}
		
		/// <summary>
		/// Faces the far side along the longer axis of the grid. On a 10×12 grid with the player at
		/// y=2, up is 0.17 and down is 0.83, so the direction becomes (0,1) and the angle becomes
		/// π.
		/// </summary>
		private void SetIntialPlayerSpriteDirection(Vector2i position, Vector2i mapSize)
		{
			float left = (float)position.X / mapSize.X;
			float right = (float)(mapSize.X - position.X) / mapSize.X;
			float down = (float)(mapSize.Y - position.Y) / mapSize.Y;
			float up = (float)position.Y / mapSize.Y;
			
			Vector2i difference = new Vector2i();
			//Distance of maze is greater in y
			if(mapSize.Y >= mapSize.X)
			{
				difference = new Vector2i(0, -1);
				if(up < down)
				{
					difference = new Vector2i(0, 1);
				}
			}
			else//Distance of maze is greater in x
			{
				difference = new Vector2i(1, 0);
				if(right < left)
				{
					difference = new Vector2i(-1, 0);
				}
			}
			SetSpriteDirection(difference);
		}
		
		/// <summary>
		/// True only for orthogonal neighbours: (3,4) and (4,4) pass, while (4,5) and (3,4) itself
		/// fail.
		/// </summary>
		private bool CheckOneTileAway(Vector2i first, Vector2i second)
		{
			if(FMath.Abs(first.X - second.X) == 1 && FMath.Abs(first.Y - second.Y) == 0)
			{
				return true;
			}
			else if(FMath.Abs(first.X - second.X) == 0 && FMath.Abs(first.Y - second.Y) == 1)
			{
				return true;
			}
			return false;
		}
		
		private void CheckTouchControl()
		{
			if((Input2.Touch00.Press || Input2.Touch00.Down) && !releasedMotion)
			{
				// Adds 1 and scales by half the screen size, mapping the −1..1 touch range to
				// pixels; for example, (0,0) lands at the screen centre. Subtracting the grid
				// shift makes the result relative to tile 0.
				Vector2 touchCoordinate = Input2.Touch00.Pos.Add(new Vector2(1.0f, 1.0f)).Multiply(new Vector2(Global.ScreenSize.X / 2f, Global.ScreenSize.Y / 2f)).Subtract(levelGrid.ZeroShift);
				Vector2i touchCoordinatePosition = new Vector2i((int)(touchCoordinate.X / Global.TILE_SIZE), (int)(touchCoordinate.Y / Global.TILE_SIZE));
				
				// The float coordinate is tested for ≥ 0 because the int cast truncates toward
				// zero, so −0.5 would otherwise count as tile 0.
				if(touchCoordinate.X >= 0 && touchCoordinatePosition.X < levelGrid.Dimension.X 
				&& touchCoordinate.Y >= 0 && touchCoordinatePosition.Y < levelGrid.Dimension.Y)
				{
					// A path can only start on the tile the player stands on.
					if(markedPath.Count == 0)
					{
						if(touchCoordinatePosition.X == XTile
						&& touchCoordinatePosition.Y == YTile)
						{
							markedPath.Add(touchCoordinatePosition);
						}
					}
					else
					{
						if(CheckOneTileAway(touchCoordinatePosition, markedPath[markedPath.Count - 1])
						&& levelGrid.ContainTile(touchCoordinatePosition.X, touchCoordinatePosition.Y))
						{
							if(markedPath.Count > 1)
							{
								// Dragging back onto the second-to-last tile removes the last one,
								// so a finger can retrace its path.
								if(touchCoordinatePosition.X == markedPath[markedPath.Count - 2].X 
								&& touchCoordinatePosition.Y == markedPath[markedPath.Count - 2].Y)
								{
									markedPath.RemoveAt(markedPath.Count - 1);
								}
								else
								{
									markedPath.Add(touchCoordinatePosition);
								}
							}	
							else
							{
								markedPath.Add(touchCoordinatePosition);
							}
							if(pathDrawerEntity != null)
								pathDrawerEntity.MarkedPath = markedPath;
						}
					}
				}
			}
			else if(Input2.Touch00.Release && !releasedMotion)
			{
				// A path of the player's tile plus at least one more starts the walk. Dropping the
				// start tile leaves the first step at index 0.
				if(markedPath.Count > 1)
				{
					if(pathDrawerEntity != null)
						pathDrawerEntity.MarkedPath = markedPath;
					releasedMotion = true;
					markedPath.RemoveAt(0);
				}
				else if(markedPath.Count == 1)
				{
					if(!DisableCPower && levelGrid.IsFlipping(XTile, YTile))
					{
						flipSound.Play();
						TogglePlayerColor();
						// Any entries after currentAction are dropped before a new action is
						// added, so they can no longer be redone.
						if(currentAction < lastAction.Count - 1)
						{
							lastAction.RemoveRange(currentAction + 1, lastAction.Count - currentAction - 1);
						}
						lastAction.Add(new UnDoData(){Direction = new Vector2i(), FlipColor = true, ChangeColor = false, UndoTile = false});
						currentAction++;
					}
					
					if(!DisableCPower && levelGrid.IsChanging(XTile, YTile))
					{
						levelGrid.StepOverAllTiles();
						if(currentAction < lastAction.Count - 1)
						{
							lastAction.RemoveRange(currentAction + 1, lastAction.Count - currentAction - 1);
						}
						lastAction.Add(new UnDoData(){Direction = new Vector2i(), FlipColor = false, ChangeColor = true, UndoTile = false});
						currentAction++;
					}
					markedPath.RemoveAt(0);
				}
			}
		}
		
		/// <summary>
		/// Returns the target tile, which is the current tile plus the chosen direction; with no
		/// input it returns the current tile.
		/// </summary>
		private Vector2i CheckControls()
		{
			Vector2i direction = new Vector2i(0, 0);
			if(!DisableControls)
			{
				CheckTouchControl();
				if(markedPath.Count == 0)
				{
					if(GameInput.Left() == GameInputButtonState.Down)
					{
						currentStatus = MOVING;
						direction.X = -1;
						direction.Y = 0;
					}
					// Right is checked after Left, so it wins if both are held.
					if(GameInput.Right() == GameInputButtonState.Down)
					{
						currentStatus = MOVING;
						direction.X = 1;
						direction.Y = 0;
					}
					// Vertical input is read only when there is no horizontal direction, and Down,
					// being checked last, wins over Up. Up is +1 in Y.
					if(direction.X == 0)
					{
						if(GameInput.Up() == GameInputButtonState.Down)
						{
							currentStatus = MOVING;
							direction.X = 0;
							direction.Y = 1;
						}
						if(GameInput.Down() == GameInputButtonState.Down)
						{
							currentStatus = MOVING;
							direction.X = 0;
							direction.Y = -1;
						}
					}
					if(direction.X == 0 && direction.Y == 0)
					{
						currentStatus = STANDING;
						if(Input2.GamePad0.L.Press)
						{
							UnDo();
						}
						else if(Input2.GamePad0.R.Press)
						{
						}
						else if(Input2.GamePad0.Cross.Press)
						{
							//Only flip if it's on a flipping tile
							if(!DisableCPower && levelGrid.IsFlipping(XTile, YTile))
							{
								flipSound.Play();
								TogglePlayerColor();
								if(currentAction < lastAction.Count - 1)
								{
									lastAction.RemoveRange(currentAction + 1, lastAction.Count - currentAction - 1);
								}
								lastAction.Add(new UnDoData(){Direction = new Vector2i(), FlipColor = true, ChangeColor = false, UndoTile = false});
								currentAction++;
							}
							
							// A tile that both flips and changes records two separate history
							// entries from one press.
							if(!DisableCPower && levelGrid.IsChanging(XTile, YTile))
							{
								levelGrid.StepOverAllTiles();
								if(currentAction < lastAction.Count - 1)
								{
									lastAction.RemoveRange(currentAction + 1, lastAction.Count - currentAction - 1);
								}
								lastAction.Add(new UnDoData(){Direction = new Vector2i(), FlipColor = false, ChangeColor = true, UndoTile = false});
								currentAction++;
							}
						}
					}
					else
					{
						SetSpriteDirection(direction);
					}
				}
				else if(releasedMotion)
				{
					currentStatus = MOVING;
					// The step is the offset from the current tile to the next path tile. Update
					// sees exactly one step per standing frame, and it clears the path if that
					// step is blocked.
					direction = new Vector2i(markedPath[0].X - XTile, markedPath[0].Y - YTile);
					SetSpriteDirection(direction);
					markedPath.RemoveAt(0);
					if(markedPath.Count == 0)
					{
						releasedMotion = false;
						if(pathDrawerEntity != null)
							pathDrawerEntity.ClearPath();
					}
				}
			}
			direction.X = direction.X + XTile;
			direction.Y = direction.Y + YTile;
			return direction;
		}
		
		public void TogglePlayerColor(bool isReset = false)
		{
			// Cycles by the underlying value modulo the number of names, so GameColor values must
			// run from 0 to n−1.
			CurrentColor = (GameColor)(((int)CurrentColor + 1) % Enum.GetNames(typeof(GameColor)).Length);
		}
		
		public void UnDo()
		{
			if(currentAction >= 0)
			{
				undoSound.Play();
				if(!lastAction[currentAction].FlipColor 
				&& !lastAction[currentAction].ChangeColor)
				{
					// The flag was set when the move entered a tile holding objects, so the grid
					// undoes that tile's action before the player leaves it.
					if(lastAction[currentAction].UndoTile)
					{
						levelGrid.UnDoAction(XTile, YTile, this);
					}
					Vector2i position = new Vector2i(XTile - lastAction[currentAction].Direction.X, YTile - lastAction[currentAction].Direction.Y);
					SetSpriteDirection(new Vector2i(lastAction[currentAction].Direction.X, lastAction[currentAction].Direction.Y));
					// The position is set directly without the tween. It is the current tile minus
					// the recorded step, and the sprite keeps facing the original move direction.
					Position = new Vector2((position.X + 0.5f) * Global.TILE_SIZE + levelGrid.ZeroShift.X, (position.Y + 0.5f) * Global.TILE_SIZE + levelGrid.ZeroShift.Y);
					levelGrid.StepOverTile(XTile, YTile, true);
				}
				else if(lastAction[currentAction].FlipColor)
				{
					TogglePlayerColor(true);
				}
				else
				{
					levelGrid.StepOverAllTiles();
				}
				// The index is decremented and the last entry removed together, so the index stays
				// on the newest remaining entry.
				currentAction--;
				lastAction.RemoveAt(lastAction.Count - 1);
			}
		}
		
		public void UnDoAll()
		{
			//Set up to stop a player's movement & undo everything
			markedPath.RemoveRange(0, markedPath.Count);
			releasedMotion = false;
			if(pathDrawerEntity != null)
				pathDrawerEntity.ClearPath();
			numberOfMoves = 0;
			(Director.Instance.CurrentScene as BaseWorld).WhiteLayer.Flash();
			// The sound plays here when at most one entry remains, so an empty history still gives
			// audible feedback.
			if(currentAction <= 0)
			{
				undoSound.Play();
			}
			while(currentAction >= 0)
			{
				UnDo();
			}
		}
		
		/// <summary>
		/// The mirror of UnDo. It leaves the current tile, adds the recorded step and lets the grid
		/// act on the new tile if the flag is set. It works only while the index is behind the end
		/// of the list.
		/// </summary>
		public void ReDo()
		{
			if(currentAction < lastAction.Count - 1)
			{
				(Director.Instance.CurrentScene as BaseWorld).WhiteLayer.Flash();
				currentAction++;
				if(!lastAction[currentAction].FlipColor
				&& !lastAction[currentAction].ChangeColor)
				{
					levelGrid.StepOverTile(XTile, YTile, true);
					Vector2i position = new Vector2i(XTile + lastAction[currentAction].Direction.X, YTile + lastAction[currentAction].Direction.Y);
					SetSpriteDirection(new Vector2i(lastAction[currentAction].Direction.X, lastAction[currentAction].Direction.Y));
					Position = new Vector2((position.X + 0.5f) * Global.TILE_SIZE + levelGrid.ZeroShift.X, (position.Y + 0.5f) * Global.TILE_SIZE + levelGrid.ZeroShift.Y);
					if(lastAction[currentAction].UndoTile)
					{
						levelGrid.DoActionTile(XTile, YTile, this);
					}
				}
				else if(lastAction[currentAction].FlipColor)
				{
					TogglePlayerColor();
				}
				else
				{
					levelGrid.StepOverAllTiles();
				}
			}
		}
		
		/// <summary>
		/// Right gives π/2, left −π/2, up π and down 0. Y is checked after X, so a diagonal uses
		/// the vertical angle, and (0,0) leaves the angle unchanged.
		/// </summary>
		public void SetSpriteDirection(Vector2i difference)
		{
			if(difference.X > 0)
			{
				playerSprite.Angle = Math.Pi / 2;
			}
			else if(difference.X < 0)
			{
				playerSprite.Angle = -Math.Pi / 2;
			}
			if(difference.Y > 0)
			{
				playerSprite.Angle = Math.Pi;
			}
			else if(difference.Y < 0)
			{
				playerSprite.Angle = 0.0f;
			}
		}
		
		//#Update
		private void UpdateGraphics(float dt)
		{
			playerSprite.PlayAnimation(CurrentColor.ToString() + currentStatus, false);
			playerSprite.Update(dt);
		}
		
		public override void Update(float dt)
		{
			base.Update(dt);
			if(currentStatus == STANDING)
			{
				// Once any PowerCoinEntity is in the scene, flips and changes are switched off;
				// this code never switches them back on.
				if(!DisableCPower && (Director.Instance.CurrentScene as BaseWorld).ClassCount(typeof(PowerCoinEntity)) > 0)
				{
					DisableCPower = true;
				}
				Vector2i moveToTile = CheckControls();
				if(!moveToTile.Equals(new Vector2i(XTile, YTile)))
				{
					//Check legal tiles here-> has to be within boundary
					//	has to be 'movable!' from levelGrid.IsMovable(moveToTile)
					if(moveToTile.X >= 0 && moveToTile.Y >= 0 && moveToTile.X <= (levelGrid.Dimension.X - 1) && moveToTile.Y <= (levelGrid.Dimension.Y - 1))
					{
						if(levelGrid.IsMovable(moveToTile.X, moveToTile.Y, this))
						{
							feetSounds[Global.GetRandom(feetSounds.Count)].Play();
							numberOfSoundMoves--;
							if(numberOfSoundMoves <= 0)
							{
								moveSounds[Global.GetRandom(moveSounds.Count)].Play();
								numberOfSoundMoves = numberOfMaxSoundMoves[Global.GetRandom(numberOfMaxSoundMoves.Count)];
							}
							//MOVABLE
							if(currentAction < lastAction.Count - 1)
							{
								lastAction.RemoveRange(currentAction + 1, lastAction.Count - currentAction - 1);
							}
							// The step is stored as an offset, so moving from (3,4) to (3,5)
							// stores (0,1). UndoTile records whether the target holds objects,
							// which UnDo and ReDo check.
							lastAction.Add(new UnDoData(){Direction = new Vector2i(moveToTile.X - XTile, moveToTile.Y - YTile), FlipColor = false, ChangeColor = false, UndoTile = levelGrid.ContainObjects(moveToTile.X, moveToTile.Y)});
							currentAction++;
							numberOfMoves++;
							// XTile and YTile still point at the old tile here, because the tween
							// has not moved the sprite yet.
							levelGrid.StepOverTile(XTile, YTile, true);
							moveTweener.TargetValue = new Vector2((moveToTile.X + 0.5f) * Global.TILE_SIZE + levelGrid.ZeroShift.X, (moveToTile.Y + 0.5f) * Global.TILE_SIZE + levelGrid.ZeroShift.Y);
							RunAction(moveTweener);
						}
						else
						{
							// CheckControls already set MOVING, so it is reset here. The path is
							// cancelled, and a frustration sound plays only if none is already
							// playing, so sounds do not stack.
							currentStatus = STANDING;
							markedPath.RemoveRange(0, markedPath.Count);
							releasedMotion = false;
							if(pathDrawerEntity != null)
								pathDrawerEntity.ClearPath();
							bool playSound = false;
							for(int i = 0; i < fursturationSounds.Count; i++)
							{
								if(fursturationSounds[i].Status == Audio.SoundStatus.Playing)
								{
									playSound = true;
								}
							}
							if(!playSound)
							{
								fursturationSounds[Global.GetRandom(fursturationSounds.Count)].Play();
							}
						}
					}
					else
					{
						bool playSound = false;
						for(int i = 0; i < fursturationSounds.Count; i++)
						{
							if(fursturationSounds[i].Status == Audio.SoundStatus.Playing)
							{
								playSound = true;
							}
						}
						if(!playSound)
						{
							fursturationSounds[Global.GetRandom(fursturationSounds.Count)].Play();
						}
					}
				}
			}
			else
			{
				// While the tween runs, the grid acts each frame on whichever tile the moving
				// position truncates to. Input resumes once the tween stops.
				levelGrid.DoActionTile(XTile, YTile, this);
				if(!moveTweener.IsRunning)
				{
					currentStatus = STANDING;
				}
			}
			UpdateGraphics(dt);
		}
	}
}
