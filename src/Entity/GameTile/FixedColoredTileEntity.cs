/*
 * A permanent red or blue tile whose sprite column depends on its color, with a random row. It
 * saves itself as the matching fixed tile type in level data. It allows movement only for a player
 * of a different color. It never flips or changes.
 */
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.Support;
using DimensionC.AssetGetter;
using DimensionC.Entity.GameTile;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;
using DimensionC.World;

namespace DimensionC.Entity.GameTile
{
	public class FixedColoredTileEntity : TileEntity
	{
		private GameColor currentColor;
		private SpriteTile coloredSprite;
		
		public FixedColoredTileEntity (int xTile, int yTile, GridEntity grid, GameColor color) : base(xTile, yTile, grid)
		{
			currentColor = color;
			
			TextureInfo textureInfo = TextureGetter.GetTexture("tileObjects/tiles.png");
			
			switch(color)
			{
			case GameColor.Red:
				// Red uses column 5 and blue uses column 4 of the shared tile sheet.
				coloredSprite = new SpriteTile(textureInfo, new Vector2i(5, Global.GetRandom(textureInfo.NumTiles.Y)));
				break;
			case GameColor.Blue:
				coloredSprite = new SpriteTile(textureInfo, new Vector2i(4, Global.GetRandom(textureInfo.NumTiles.Y)));
				break;
			}
			
			coloredSprite.Scale = coloredSprite.TextureInfo.TileSizeInPixelsf;
			
			graphics = coloredSprite;
		}
		
		public override void UpdateLevelData(LevelData data)
		{
			base.UpdateLevelData(data);
			
			switch(currentColor)
			{
			case GameColor.Red:
				data.Tiles.Add(new TileData(TileType.FixedRedTile, new Vector2i(XTile, YTile)));
				break;
			case GameColor.Blue:
				data.Tiles.Add(new TileData(TileType.FixedBlueTile, new Vector2i(XTile, YTile)));
				break;
			}
		}

		public override bool IsMovable (PlayerEntity player)
		{
			// There is no alive state, so this result depends only on the player's current color
			// and the base check.
			return currentColor != player.CurrentColor && base.IsMovable(player);
		}
		
		public override bool IsFlipping ()
		{
			return false;
		}
		
		public override bool IsChanging ()
		{
			return false;
		}
	}
}
