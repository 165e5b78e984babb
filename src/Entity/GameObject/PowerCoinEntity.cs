/*
 * Spinning pickup that, when collected, removes itself behind a particle effect and calls
 * TogglePlayerColor(false) on the player; UnDoAction puts it back in the current BaseWorld and
 * makes the same call.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.Support;
using DimensionC.AssetGetter;
using DimensionC.World;

namespace DimensionC.Entity.GameObject {
	public class PowerCoinEntity : ObjectEntity {
		private float rotationSpeed;

		public PowerCoinEntity(int xTile, int yTile, GridEntity grid) : base(xTile, yTile, grid) {
			// (1/360)·2π ≈ 0.01745, one degree in radians, applied on every Update regardless of
			// dt, so the spin speed follows the frame rate.
			rotationSpeed = (1 / 360.0f) * 2 * (float)System.Math.PI;
			this.graphics = new SpriteTile(TextureGetter.GetTexture("gameObjects/powerCoin.png"));
			// Scaling to the full texture size, unlike the tile-sheet keys and locks, draws the
			// whole image at native size.
			this.graphics.Scale = this.graphics.TextureInfo.TextureSizef;
			this.graphics.CenterSprite();
		}

		public override void OnExit() {
			base.OnExit();
			this.graphics.TextureInfo = null;
		}

		public override void UpdateLevelData(LevelData data) {
			base.UpdateLevelData(data);
		}

		public override void DoAction(PlayerEntity player) {
			base.DoAction(player);
			this.IsDead = true;
			Director.Instance.CurrentScene.RemoveChild(this, true);
			(Director.Instance.CurrentScene as BaseWorld).AddGameEntity(new ParticleEntity(this.graphics, Position.X, Position.Y));
			player.TogglePlayerColor(false);
		}

		public override void UnDoAction(PlayerEntity player) {
			base.UnDoAction(player);
			this.IsDead = false;
			(Director.Instance.CurrentScene as BaseWorld).AddGameEntity(this);
			player.TogglePlayerColor(false);
		}

		public override void Update(float dt) {
			base.Update(dt);
			this.graphics.Rotate(rotationSpeed);
		}
	}
}
