using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core;
using DimensionC.Support;
using DimensionC.Entity.GameObject;
using DimensionC.World;

namespace DimensionC.Entity.GameTile
{
	/// <summary>
	/// Tile.
	/// </summary>
	public class TileEntity : BaseEntity
	{
		#region Private Variables
		/// <summary>
		/// The x tile.
		/// </summary>
		private int xTile;
		
		/// <summary>
		/// The y tile.
		/// </summary>
		private int yTile;
		
		/// <summary>
		/// The objects on tile.
		/// </summary>
		protected List< ObjectEntity> objectsOnTile;
		#endregion
		
		#region Public Static Methods
		/// <summary>
		/// Red and blue variants share one class and differ only by colour. Unknown types return
		/// null, so callers must check the result.
		/// </summary>
		public static TileEntity GetTile( int xTile, int yTile, GridEntity grid, TileType type)
		{
			switch( type)
			{
			case TileType.WhiteTile:
				return new WhiteTileEntity( xTile, yTile, grid);
			case TileType.GreenTile:
				return new GreenTileEntity( xTile, yTile, grid);
			case TileType.RedTile:
				return new ColoredTileEntity( xTile, yTile, grid, GameColor.Red);
			case TileType.BlueTile:
				return new ColoredTileEntity( xTile, yTile, grid, GameColor.Blue);
			case TileType.DestWhiteTile:
				return new DestWhiteTileEntity( xTile, yTile, grid);
			case TileType.DestGreenTile:
				return new DestGreenTileEntity( xTile, yTile, grid);
			case TileType.DestRedTile:
				return new DestColoredTileEntity( xTile, yTile, grid, GameColor.Red);
			case TileType.DestBlueTile:
				return new DestColoredTileEntity( xTile, yTile, grid, GameColor.Blue);
			case TileType.FixedRedTile:
				return new FixedColoredTileEntity( xTile, yTile, grid, GameColor.Red);
			case TileType.FixedBlueTile:
				return new FixedColoredTileEntity( xTile, yTile, grid, GameColor.Blue);
			default:
				return null;
			}
		}
		#endregion
		
		#region Public Getter/Setter
		public List<ObjectEntity> ObjectsOnTile
		{
			get
			{
				return objectsOnTile;
			}
			set
			{
				objectsOnTile = value;
			}
		}
		
		public int XTile {
			get {
				return this.xTile;
			}
			set {
				xTile = value;
			}
		}
		
		public int YTile {
			get {
				return this.yTile;
			}
			set {
				yTile = value;
			}
		}
		#endregion
		
		#region Public Methods		
		/// <summary>
		/// Initializes a new instance of the <see cref="DimensionC.Entity.GameTile.TileEntity"/> class.
		/// </summary>
		/// <param name='xTile'>
		/// The X location of the tile.
		/// </param>
		/// <param name='yTile'>
		/// The Y location of the tile.
		/// </param>
		public TileEntity(int xTile, int yTile, GridEntity grid)
		{
			// Pixel position is the grid cell times TILE_SIZE plus the grid's offset; cell (2, 3)
			// with a zero offset lies at (100, 150).
			Position = new Vector2(xTile * Global.TILE_SIZE + grid.ZeroShift.X, yTile * Global.TILE_SIZE + grid.ZeroShift.Y);
			XTile = xTile;
			YTile = yTile;
			
			objectsOnTile = new List< ObjectEntity>();
			
			// Draw layer for tiles.
			layer = LayerConstant.TILE_LAYER;
		}

		public override void OnExit ()
		{
			base.OnExit ();
			// Objects held by this tile are disposed together with it.
			for(int i = 0; i < objectsOnTile.Count; i++)
			{
				objectsOnTile[i].Dispose();
			}
		}
		
		/// <summary>
		/// Adds the held objects back into a world, for example after the scene is rebuilt.
		/// </summary>
		public void ReplaceObjects( BaseWorld world)
		{
			foreach( ObjectEntity entity in objectsOnTile)
			{
				world.AddGameEntity( entity);
			}
		}
		
		public void AddObject( int xTile, int yTile, GridEntity grid, ObjectType type)
		{
			ObjectEntity obEnt = ObjectEntity.GetObject( xTile, yTile, grid, type);
			objectsOnTile.Add( obEnt);
			
			( Director.Instance.CurrentScene as BaseWorld).AddGameEntity( obEnt);
		}
		
		public void ClearTile()
		{
			foreach( ObjectEntity ob in objectsOnTile)
			{
				// Removes the objects from the scene before the list is cleared; the list alone
				// does not own their display.
				Director.Instance.CurrentScene.RemoveChild( ob, true);
			}
			objectsOnTile.Clear();
		}
		
		/// <summary>
		/// Determines if a player can move onto this tile
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is movable; otherwise, <c>false</c>.
		/// </returns>
		public virtual bool IsMovable( PlayerEntity player)
		{			
			// Dead objects are ignored; any single living object that refuses the player blocks
			// the move.
			foreach( ObjectEntity ob in objectsOnTile)
			{
				if( !ob.IsDead)
				{
					if( !ob.AllowPlayer(player))
					{
						return false;
					}
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// True only while at least one object on the tile is still alive.
		/// </summary>
		public virtual bool ContainObjects()
		{
			foreach( ObjectEntity ob in objectsOnTile)
			{
				if( !ob.IsDead)
				{
					return true;
				}
			}
			
			return false;
		}
		
		public virtual bool IsFlipping()
		{
			return true;
		}
		
		public virtual bool IsChanging()
		{
			return true;
		}
		
		public virtual void UpdateLevelData( LevelData data)
		{
			foreach( ObjectEntity ob in objectsOnTile)
			{
				ob.UpdateLevelData( data);
			}
		}

		/// <summary>
		/// Executes an action that occurs right when player stepped on this tile
		/// </summary>
		/// <param name='playerOver'>
		/// if <c>true</c> then stepped on this tile
		/// if <c>false</c> then stepped off this tile
		/// </param>
		public virtual void StepOver(bool playerOver=true)
		{
		}
		
		public void DoAction( PlayerEntity player)
		{
			foreach( ObjectEntity ob in objectsOnTile)
			{
				if( !ob.IsDead)
				{
					ob.DoAction( player);
				}
			}
		}
		
		/// <summary>
		/// Unlike DoAction, this reaches dead objects too, so undoing can bring back objects the
		/// action removed.
		/// </summary>
		public void UnDoAction( PlayerEntity player)
		{
			foreach( ObjectEntity ob in objectsOnTile)
			{
				ob.UnDoAction( player);
			}
		}
		#endregion
	}
}
