/*
 * A plain tile whose sprite uses column 0 and a row chosen by Global.GetRandom from the tile
 * sheet's row count. It carries a glow overlay that it attaches as a child when it enters the
 * scene and updates every frame. It records itself in level data as a white tile at its own
 * coordinates, and it never reports itself as changing.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.Entity.GameTile;
using DimensionC.AssetGetter;
using DimensionC.Entity;
using Sce.PlayStation.Core;
using DimensionC.Support;

namespace DimensionC.Entity.GameTile
{
	public class WhiteTileEntity : TileEntity
	{
		GlowSprite glowSprite;
		public WhiteTileEntity(int xTile, int yTile, GridEntity grid)
			: base(xTile, yTile, grid)
		{
			TextureInfo tile = TextureGetter.GetTexture ("tileObjects/tiles.png");
			// Picking a row from the sheet's row count lets white tiles differ in look while
			// sharing one texture.
			SpriteTile sprite = new SpriteTile(tile, new Vector2i(0, Global.GetRandom (tile.NumTiles.Y)));
			sprite.Scale = sprite.TextureInfo.TileSizeInPixelsf;
			graphics = sprite;
			glowSprite = new GlowSprite(TextureGetter.GetTexture ("tileObjects/ToggleGlow.png"));
			glowSprite.Scale = glowSprite.TextureInfo.TileSizeInPixelsf;
		}

		public override void OnEnter()
		{
			base.OnEnter();
			// The parent check stops a repeated OnEnter from attaching the glow a second time.
			if(glowSprite.Parent == null)
				AddChild(glowSprite);
		}

		public override void UpdateLevelData(LevelData data)
		{
			base.UpdateLevelData(data);
			data.Tiles.Add(new TileData(TileType.WhiteTile, new Vector2i(XTile, YTile)));
		}

		public override bool IsChanging()
		{
			return false;
		}

		public override void Update(float dt)
		{
			base.Update(dt);
			// The glow sprite is advanced here by hand, alongside the base update.
			glowSprite.Update(dt);
		}
	}
}
