/*
 * A tile that holds two colour sprites, red and blue, taken from one randomly chosen row of the
 * shared tile sheet. Each time it is stepped over, it switches between them. Both sprites stay
 * children, and the inactive one is just fully transparent. The graphics getter returns the sprite
 * for the current colour. IsMovable allows a move only when the tile's colour differs from the
 * player's current colour. On save the tile is stored as RedTile or BlueTile according to its
 * current colour.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using DimensionC.AssetGetter;
using DimensionC.Support;
using DimensionC.World;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace DimensionC.Entity.GameTile
{
	public class ColoredTileEntity : TileEntity
	{
		GameColor currentColor;
		Dictionary<GameColor, SpriteTile> sprites;
		TintTo changeToZeroAlpha;
		TintTo changeToOneAlpha;
		public override  SpriteBase graphics
		{
			get
			{
				// The getter reads the sprite dictionary, so it always returns the active colour's
				// sprite.
				return sprites[currentColor];
			}
			set
			{
				base.graphics = value;
			}
		}
		
		public ColoredTileEntity (int xTile, int yTile, GridEntity grid, GameColor color) : base(xTile, yTile, grid)
		{
			currentColor = color;


			changeToOneAlpha = new TintTo(new Vector4(1,1,1,1), 1f);
			changeToZeroAlpha = new TintTo(new Vector4(1,1,1,0), 1f);

			TextureInfo textureInfo = TextureGetter.GetTexture(@"tileObjects/tiles.png");
			// Both sprites use this one random row; column 3 supplies red and column 2 supplies
			// blue.
			int row = Global.GetRandom(textureInfo.NumTiles.Y);
			SpriteTile redSprite = new SpriteTile(textureInfo, new Vector2i(3, row));
			redSprite.Scale = redSprite.TextureInfo.TileSizeInPixelsf;
			SpriteTile blueSprite = new SpriteTile(textureInfo, new Vector2i(2, row));
			blueSprite.Scale = blueSprite.TextureInfo.TileSizeInPixelsf;


			sprites = new Dictionary<GameColor, SpriteTile>();
			sprites.Add(GameColor.Red, redSprite);
			sprites.Add(GameColor.Blue, blueSprite);
			sprites[currentColor].Color = new Vector4(1,1,1,1);
			// (int)color + 1 modulo 2 picks the other colour index, e.g. 0 → 1 and 1 → 0; that
			// sprite starts at alpha 0.
			sprites[(GameColor)(((int)currentColor+1)%2)].Color = new Vector4(1,1,1,0);
			
			AddChild(sprites[GameColor.Red]);
			AddChild(sprites[GameColor.Blue]);
		}
		
		public override void OnEnter()
		{
			base.OnEnter();
		}

		public override void UpdateLevelData(LevelData data)
		{
			base.UpdateLevelData(data);
			switch (currentColor)
			{
				case GameColor.Red:
					data.Tiles.Add(new TileData (TileType.RedTile, new Vector2i(XTile, YTile)));
					break;
				case GameColor.Blue:
					data.Tiles.Add(new TileData (TileType.BlueTile, new Vector2i(XTile, YTile)));
					break;
			}
		}
		
		public override bool IsMovable(PlayerEntity player)
		{
			// Both conditions must hold: the colours must differ and the base check must pass.
			return currentColor != player.CurrentColor && base.IsMovable(player);
		}
		
		public override bool IsFlipping()
		{
			return false;
		}
		public override bool IsChanging ()
		{
			return false;
		}
		
		public override void StepOver (bool playerOver = true)
		{
			// The base call always gets true, whatever playerOver was passed in.
			base.StepOver (true);
			// The current sprite fades to alpha 0, the index toggles, and the new current sprite
			// fades to alpha 1. Both fades take one second and reuse the same two TintTo actions
			// on every flip.
			sprites[currentColor].RunAction(changeToZeroAlpha);
			currentColor = (GameColor)(((int)currentColor+1)%2);
			sprites[currentColor].RunAction(changeToOneAlpha);
		}
	}
}
