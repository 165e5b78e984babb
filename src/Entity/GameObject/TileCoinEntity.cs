/*
 * A collectable coin that sits on a level grid cell and spins every frame. When the player
 * triggers it, it marks itself dead, leaves the scene, and leaves a particle effect built from its
 * own sprite at its position. Undo revives the same instance and re-adds it to the current world.
 * Both directions end by asking the grid to step over all tiles again.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;
using DimensionC.Support;
using DimensionC.AssetGetter;
using DimensionC.World;

namespace DimensionC.Entity.GameObject
{
	public class TileCoinEntity : ObjectEntity
	{
		float rotationSpeed;
		private GridEntity levelGrid;
		
		public TileCoinEntity(int xTile, int yTile, GridEntity grid) : base(xTile, yTile, grid)
		{
			// About pi/180, one degree in radians. It is applied once per Update call, not scaled
			// by dt.
			rotationSpeed = 0.017453292f;
			levelGrid = grid;
			graphics = new SpriteTile(TextureGetter.GetTexture("gameObjects/tileCoin.png"));
			graphics.Scale = graphics.TextureInfo.TextureSizef;
			
			graphics.CenterSprite();
		}
		
		public override void OnExit()
		{
			base.OnExit();
			
			// Only the reference is dropped here; the texture is not disposed.
			graphics.TextureInfo = null;
		}
		
		public override void UpdateLevelData(LevelData data)
		{
			base.UpdateLevelData (data);
		}
		
		public override void DoAction(PlayerEntity player)
		{
			base.DoAction(player);
			
			IsDead = true;
			
			Director.Instance.CurrentScene.RemoveChild(this, true);
			(Director.Instance.CurrentScene as BaseWorld).AddGameEntity(new ParticleEntity(graphics, Position.X, Position.Y));
			
			levelGrid.StepOverAllTiles();
		}
		
		public override void UnDoAction(PlayerEntity player)
		{
			base.UnDoAction(player);
			
			IsDead = false;
			
			(Director.Instance.CurrentScene as BaseWorld).AddGameEntity(this);
			
			levelGrid.StepOverAllTiles();
		}
		
		public override void Update (float dt)
		{
			base.Update(dt);
			
			graphics.Rotate(rotationSpeed);
		}
	}
}
