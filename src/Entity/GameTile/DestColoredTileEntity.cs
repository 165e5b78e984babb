/*
 * A tile that can be destroyed and also switch between red and blue. It holds two overlapping
 * sprites of each color taken from the same tile-sheet row, and only the current color is drawn at
 * full alpha. A player step toggles the tile between alive and destroyed with a one-second fade. A
 * non-player step only swaps the color of a live tile. Level data records the tile type for the
 * current color.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;
using DimensionC.AssetGetter;
using DimensionC.Support;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Audio;

namespace DimensionC.Entity.GameTile
{
	public class DestColoredTileEntity : TileEntity
	{
		private bool isAlive;
		private GameColor currentColor;
		
		/// <summary>
		/// Reads return the child sprite for currentColor, so callers always get the visible one.
		/// Writes go to the base and do not change this lookup.
		/// </summary>
		public override SpriteBase graphics {
			get {
				return sprites[currentColor];
			}
			set {
				base.graphics = value;
			}
		}
		
		private Dictionary<GameColor, SpriteTile> sprites;
		
		private TintTo changeToZeroAlpha;
		private TintTo changeToOneAlpha;
		
		private List<SoundPlayer> destroySounds;
		
		public DestColoredTileEntity (int xTile, int yTile, GridEntity grid, GameColor color) : base(xTile, yTile, grid)
		{
			isAlive = true;
			currentColor = color;
			
			changeToOneAlpha = new TintTo(new Vector4(1f, 1f, 1f, 1f), 1.0f);
			changeToZeroAlpha = new TintTo(new Vector4(1f, 1f, 1f, 0f), 1.0f);
			
			//variables to create the different textures
			TextureInfo textureInfo = TextureGetter.GetTexture("tileObjects/tiles.png");
			
			// Both colors share one random row so they match. Column 9 holds red and column 8
			// holds blue.
			int row = Global.GetRandom(textureInfo.NumTiles.Y);
			SpriteTile redSprite = new SpriteTile(textureInfo, new Vector2i(9, row));
			
			redSprite.Scale = redSprite.TextureInfo.TileSizeInPixelsf;
			
			SpriteTile blueSprite = new SpriteTile(textureInfo, new Vector2i(8, row));
			
			blueSprite.Scale = blueSprite.TextureInfo.TileSizeInPixelsf;
			
			sprites = new Dictionary<GameColor, SpriteTile>();
			
			sprites.Add(GameColor.Red, redSprite);
			sprites.Add(GameColor.Blue, blueSprite);
			
			sprites[currentColor].Color = new Vector4(1f, 1f, 1f, 1f);
			
			//make the other color transparent
			sprites[(GameColor)(((int)currentColor + 1) % 2)].Color = new Vector4(1f, 1f, 1f, 0f);
						
			// Both sprites stay as children for the tile's whole life. Which color shows is
			// carried only by alpha, and the unused one sits at 0.
			AddChild(sprites[GameColor.Red]);
			AddChild(sprites[GameColor.Blue]);
			
			// Copies the shared sound list so that OnExit can empty this copy without clearing
			// Global.destroySounds.
			destroySounds = new List<SoundPlayer>();
			for (int i = 0; i < Global.destroySounds.Count; i++)
			{
				destroySounds.Add(Global.destroySounds[i]);
			}
		}
		
		public override void OnExit()
		{
			base.OnExit();
			destroySounds.RemoveRange(0, destroySounds.Count);
		}
		
		public override void UpdateLevelData(LevelData data)
		{
			base.UpdateLevelData(data);
			
			switch(currentColor)
			{
			case GameColor.Red:
				data.Tiles.Add(new TileData(TileType.DestRedTile, new Vector2i(XTile, YTile)));
				break;
			case GameColor.Blue:
				data.Tiles.Add(new TileData(TileType.DestBlueTile, new Vector2i(XTile, YTile)));
				break;
			}
		}
		
		public override bool IsMovable (PlayerEntity player)
		{
			// Returns true only while the tile is alive, its color differs from the player's, and
			// the base check passes.
			return isAlive && currentColor != player.CurrentColor && base.IsMovable(player);
		}
		
		public override bool IsFlipping ()
		{
			return false;
		}
		
		public override bool IsChanging ()
		{
			return false;
		}
		
		public override void StepOver(bool playerOver = true)
		{
			// The base always receives true, whatever playerOver is.
			base.StepOver(true);
			
			//if the player stepped over it
			if (playerOver)
			{
				// A live tile plays a random destroy sound and fades out, and a destroyed one
				// fades back in, so two player steps restore the original state.
				if (isAlive)
				{
					//plays a random destroy sounds
					destroySounds[Global.GetRandom(destroySounds.Count)].Play();
					
					sprites[currentColor].RunAction(changeToZeroAlpha);
				}
				else
				{
					sprites[currentColor].RunAction(changeToOneAlpha);
				}
				
				isAlive = !isAlive;
			}
			//just set the different color tile to receive the player color
			else
			{
				// Fades the current sprite out, flips the color, then fades the other one in. A
				// destroyed tile keeps its color.
				if (isAlive)
				{
					sprites[currentColor].RunAction(changeToZeroAlpha);
					
					currentColor = (GameColor)(((int)currentColor+1) % 2);
					sprites[currentColor].RunAction(changeToOneAlpha);
				}
			}
		}
	}
}
