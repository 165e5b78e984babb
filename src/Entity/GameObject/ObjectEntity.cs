/*
 * Builds and places objects that sit on a single grid tile. The static factory maps an object type
 * to its subclass and returns null for any type it does not handle. The constructor puts the
 * object at the centre of its tile, shifted by the grid's offset; for example, tile 2 maps to 2.5
 * × TILE_SIZE + ZeroShift.X. Subclasses override the empty hooks for player contact, undo and
 * level data; by default the player may enter.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.AssetGetter;
using DimensionC.Support;
using DimensionC.World;
using DimensionC.Entity;

namespace DimensionC.Entity.GameObject
{
	public class ObjectEntity : BaseEntity
	{
	//#Static
		public static ObjectEntity GetObject(int xTile, int yTile, GridEntity grid, ObjectType type)
		{
			// Only EndCoin has a case, so a caller must check for null before using the result.
			switch (type)
			{
		//#EndCoin
				case ObjectType.EndCoin: return new EndCoinEntity(xTile, yTile, grid);
				default: return null;
			}
		}
	
	//#Properties
		public bool IsDead { get; set; }
		public int XTile { get; set; }
		public int YTile { get; set; }
	
	//#Methods
		public ObjectEntity(int xTile, int yTile, GridEntity grid)
		{
			XTile = xTile;
			YTile = yTile;
			Position = new Vector2((xTile + 0.5f) * Global.TILE_SIZE + grid.ZeroShift.X, (yTile + 0.5f) * Global.TILE_SIZE + grid.ZeroShift.Y);
			layer = LayerConstant.OBJECT_LAYER;
		}
		
		public virtual void Dispose()
		{
		}
		
		public virtual void DoAction(PlayerEntity player)
		{
		}
		
		public virtual void UpdateLevelData(LevelData data)
		{
		}
		
		public virtual void UnDoAction(PlayerEntity player)
		{
		}
		
		public virtual bool AllowPlayer(PlayerEntity player)
		{
			return true;
		}
	}
}
