/*
 * Holds a rows-by-columns table of tile entities and centres it on screen through ZeroShift; a
 * null cell means no tile. Callers pass (xTile, yTile), but the table is indexed
 * grid[yTile][xTile], row first. Most methods forward to the tile in the addressed cell and return
 * false or do nothing when the cell is empty. Only RemoveTile, TileExist, AddObject, AddTile and
 * IsMovable check bounds, so the other per-cell methods need in-range coordinates. AddTile and
 * RemoveTile also add or remove the tile in the current scene, and AddTile needs that scene to be
 * a BaseWorld.
 */
using System.Collections.Generic;
using DimensionC.Entity;
using DimensionC.Entity.GameTile;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.World;
using DimensionC.AssetGetter;
using DimensionC.Support;
using Sce.PlayStation.Core;

namespace DimensionC
{
    public class GridEntity : BaseEntity
    {
        /// <summary>
        /// The outer list is rows (y) and each inner list is one row's columns (x).
        /// </summary>
        List<List<TileEntity>> grid;
		Vector2 zeroShift;
		Vector2i dimension;

		public Vector2 ZeroShift { get { return zeroShift; } }
		public Vector2i Dimension { get{ return dimension; } }

        public GridEntity(int rows, int coloumns)
        {
			// Dimension stores X as columns and Y as rows, the reverse of the constructor's
			// argument order.
			dimension = new Vector2i(coloumns, rows);
            grid = new List<List<TileEntity>>();
            for (int r = 0; r < rows; r++)
            {
                grid.Add(new List<TileEntity>());
                for (int c = 0; c < coloumns; c++)
                {
                    // Every cell starts empty.
                    grid[r].Add(null);
                }
            }
            // Centres the grid. If the screen were 960 wide with 64-pixel tiles, 10 columns would
            // give (960 - 640) / 2 = 160. The vertical offset is then increased by 10 more.
            zeroShift = new Vector2((Global.ScreenSize.X - coloumns * Global.TILE_SIZE) / 2f, (Global.ScreenSize.Y - rows * Global.TILE_SIZE) / 2f + 10);
        }

        public void ReplaceEntities(BaseWorld world)
        {
			for (int i = 0; i < Dimension.X; i++)
			{
				for (int j = 0; j < Dimension.Y; j++)
				{
					// Walks the cells column by column and skips empty ones.
					if (grid[j][i] != null)
					{
						// Each tile is added to the world first, and then it re-adds its own
						// objects.
						world.AddGameEntity(grid[j][i]);
						grid[j][i].ReplaceObjects(world);
					}
				}
			}
		}

		public void UpdateLevelData(LevelData data)
		{
			for (int i = 0; i < Dimension.X; i++)
			{
				for (int j = 0; j < Dimension.Y; j++)
				{
					if (grid[j][i] != null)
					{
						grid[j][i].UpdateLevelData(data);
					}
				}
			}
		}



		public void RemoveTile(int xTile, int yTile)
		{
			// Coordinates outside the grid are ignored without error.
			if (xTile < 0 || xTile > dimension.X - 1 || yTile < 0 || yTile > dimension.Y - 1)
				return;
			if (grid[yTile][xTile] != null)
			{
				grid[yTile][xTile].ClearTile();
				// The tile is cleared before it leaves the scene. The cell is set to null whether
				// or not it held a tile.
				Director.Instance.CurrentScene.RemoveChild(grid[yTile][xTile], true);
			}
			grid[yTile][xTile] = null;
		}

		public bool TileExist(int xTile, int yTile)
		{
			if (xTile < 0 || xTile > dimension.X - 1 || yTile < 0 || yTile > dimension.Y - 1)
				return false;
			if (grid[yTile][xTile] == null)
				return false;
			return true;
		}

		public void ClearTile(int xTile, int yTile)
		{
			if (grid[yTile][xTile] != null)
			{
				grid[yTile][xTile].ClearTile();
			}
		}

		public void AddObject(int xTile, int yTile, Entity.GameObject.ObjectType type)
		{
			if (xTile < 0 || xTile > dimension.X - 1 || yTile < 0 || yTile > dimension.Y - 1)
				return;
			if (grid[yTile][xTile] != null)
			{
				grid[yTile][xTile].AddObject(xTile, yTile, this, type);
			}
		}

		public void AddTile(int xTile, int yTile, TileType type)
		{
			if (xTile < 0 || xTile > dimension.X - 1 || yTile < 0 || yTile > dimension.Y - 1)
				return;
			List<Entity.GameObject.ObjectEntity> objects = null;
			if (grid[yTile][xTile] != null)
			{
				// Objects on the old tile are handed to the replacement, so changing a cell's tile
				// type keeps what stands on it.
				objects = grid[yTile][xTile].ObjectsOnTile;
				Director.Instance.CurrentScene.RemoveChild(grid[yTile][xTile], true);
			}
			// TileEntity.GetTile builds the tile subclass for the requested type.
			grid[yTile][xTile] = TileEntity.GetTile(xTile, yTile, this, type);
			if (objects != null)
			{
				grid[yTile][xTile].ObjectsOnTile = objects;
			}
			(Director.Instance.CurrentScene as BaseWorld).AddGameEntity(grid[yTile][xTile]);
		}

        public bool IsMovable(int xTile, int yTile, PlayerEntity player)
        {
			// A cell outside the grid or without a tile is never movable; otherwise the tile
			// decides for this player.
			if (xTile < 0 || xTile > dimension.X - 1 || yTile < 0 || yTile > dimension.Y - 1)
				return false;
            if (grid[yTile][xTile] == null)
				return false;
            return grid[yTile][xTile].IsMovable(player);
        }

		public bool ContainTile(int xTile, int yTile)
		{
			// Unlike TileExist, this does not check bounds.
			if (grid[yTile][xTile] == null)
				return false;
			return true;
		}

		public bool ContainObjects(int xTile, int yTile)
		{
			if (grid[yTile][xTile] != null)
			{
				return grid[yTile][xTile].ContainObjects();
			}
			return false;
		}


		public bool IsFlipping(int xTile, int yTile)
		{
			if (grid[yTile][xTile] != null)
			{
				return grid[yTile][xTile].IsFlipping();
			}
			return false;
		}

		public bool IsChanging(int xTile, int yTile)
		{
			if (grid[yTile][xTile] != null)
			{
				return grid[yTile][xTile].IsChanging();
			}
			return false;
		}

		public void StepOverTile(int xTile, int yTile, bool playerOver = true)
        {
			if (grid[yTile][xTile] != null)
			{
				grid[yTile][xTile].StepOver(playerOver);
			}
        }

		public void StepOverAllTiles()
		{
			for (int i = 0; i < dimension.X; i++)
			{
				for (int j = 0; j < dimension.Y; j++)
				{
					// Passing false marks these steps as not made by the player. Empty cells are
					// skipped inside StepOverTile.
					StepOverTile(i, j, false);
				}
			}
		}

		public void DoActionTile(int xTile, int yTile, PlayerEntity player)
		{
			if (grid[yTile][xTile] != null)
			{
				grid[yTile][xTile].DoAction(player);
			}
		}

		public void UnDoAction(int xTile, int yTile, PlayerEntity player)
        {
            // Unlike the other forwarders, this assumes the cell holds a tile.
            grid[yTile][xTile].UnDoAction(player);
        }
    }
}
