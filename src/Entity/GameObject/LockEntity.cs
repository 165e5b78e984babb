/*
 * Colored lock that blocks the player unless they hold a key of the same LockColor, and uses up
 * one key when opened. AllowPlayer gates entry. DoAction spends the key and replaces the lock with
 * a particle effect. UnDoAction restores both the key count and the lock in the current BaseWorld.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Audio;
using DimensionC.Support;
using DimensionC.AssetGetter;
using DimensionC.World;

namespace DimensionC.Entity.GameObject {
	public class LockEntity : ObjectEntity {
		LockColor lockColor;
		SoundPlayer lockSound;

		public LockEntity(int xTile, int yTile, GridEntity grid, LockColor color) : base(xTile, yTile, grid) {
			lockColor = color;
			lockSound = SoundGetter.GetSoundPlayer("gameObjects/unlock.wav");
			this.graphics = new SpriteTile(TextureGetter.GetTexture("tileObjects/Locks.png"), (int)color);
			this.graphics.Scale = this.graphics.TextureInfo.TileSizeInPixelsf;
			this.graphics.CenterSprite();
		}

		public override void OnExit() {
			base.OnExit();
			this.graphics.TextureInfo = null;
		}

		public override void UpdateLevelData(LevelData data) {
			base.UpdateLevelData(data);
		}

		public override bool AllowPlayer(PlayerEntity player) {
			// Requires a count above zero for this color; because the key test comes first,
			// base.AllowPlayer is only consulted when a key is held.
			return (player.Keys[lockColor] > 0) && (base.AllowPlayer(player));
		}

		public override void DoAction(PlayerEntity player) {
			base.DoAction(player);

			lockSound.Play();
			this.IsDead = true;
			// Mirrors the increment in KeyEntity.DoAction; UnDoAction adds the key back.
			player.Keys[lockColor]--;
			Director.Instance.CurrentScene.RemoveChild(this, true);
			(Director.Instance.CurrentScene as BaseWorld).AddGameEntity(new ParticleEntity(this.graphics, Position.X, Position.Y));
		}

		public override void UnDoAction(PlayerEntity player) {
			base.UnDoAction(player);
			this.IsDead = false;
			player.Keys[lockColor]++;
			(Director.Instance.CurrentScene as BaseWorld).AddGameEntity(this);
		}

	}
}
