/*
 * Collectible key that bobs up and down on its tile and, when taken, adds one to the player's
 * count for its LockColor, the count that LockEntity spends. The constructor starts a MoveTo
 * between two stored positions, and Update restarts it toward the other position each time it
 * finishes. DoAction and UnDoAction mirror each other. DoAction plays a sound, marks the key dead,
 * raises the count and swaps the sprite for a ParticleEntity. UnDoAction clears IsDead, lowers the
 * count and re-adds this entity to the current BaseWorld.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Audio;
using DimensionC.Support;
using DimensionC.AssetGetter;
using DimensionC.World;

namespace DimensionC.Entity.GameObject {
	public class KeyEntity : ObjectEntity {

		MoveTo moveTween;
		int direction;
		List<Vector2> finalPosition;
		LockColor keyColor;

		SoundPlayer keySound;

		public KeyEntity(int xTile, int yTile, GridEntity grid, LockColor color) : base(xTile, yTile, grid) {
			// Offsets the position by -3 on y before the two bob endpoints are derived from it, so
			// both endpoints include this offset.
			this.Position = this.Position.Add(new Vector2(0, -3));

			keyColor = color;
			// The color's enum value picks the tile index in the keys sheet, and scaling to one
			// tile's pixel size draws it at native size.
			this.graphics = new SpriteTile(TextureGetter.GetTexture("tileObjects/keys.png"), (int)color);
			this.graphics.Scale = this.graphics.TextureInfo.TileSizeInPixelsf;
			this.graphics.CenterSprite();

			keySound = SoundGetter.GetSoundPlayer("gameObjects/key.wav");

			this.finalPosition = new List<Vector2>();
			finalPosition.Add(this.Position.Add(new Vector2(0, 0)));
			finalPosition.Add(this.Position.Add(new Vector2(0, 6)));
			// Starting at index 1 sends the first tween from the base position to 6 units further
			// on y over one second at linear speed.
			direction = 1;
			moveTween = new MoveTo(finalPosition[direction], 1.0f);
			moveTween.Tween = new DTween(Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear);
			this.RunAction(moveTween);
		}

		public override void Dispose() {
			base.Dispose();
			this.graphics.TextureInfo = null;
		}

		public override void UpdateLevelData(LevelData data) {
			base.UpdateLevelData(data);
		}

		public override void DoAction(PlayerEntity player) {
			base.DoAction(player);

			keySound.Play();
			this.IsDead = true;
			player.Keys[keyColor]++;
			Director.Instance.CurrentScene.RemoveChild(this, true);
			(Director.Instance.CurrentScene as BaseWorld).AddGameEntity(new ParticleEntity(this.graphics, Position.X, Position.Y));
		}

		public override void UnDoAction(PlayerEntity player) {
			base.UnDoAction(player);
			this.IsDead = false;
			player.Keys[keyColor]--;
			(Director.Instance.CurrentScene as BaseWorld).AddGameEntity(this);
		}

		public override void Update(float dt) {
			base.Update(dt);
			if (!moveTween.IsRunning) {
				// With two positions, (1+1)%2 = 0 and (0+1)%2 = 1, so each finished tween is
				// restarted toward the other endpoint.
				direction = (direction + 1) % finalPosition.Count;
				moveTween.TargetValue = finalPosition[direction];
				this.RunAction(moveTween);
			}
		}
	}
}
