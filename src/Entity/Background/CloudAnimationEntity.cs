/*
 * Drifts one cloud sprite horizontally across the screen and removes it once it is a full width
 * past the far edge. The sign of the constructor's direction sets which way it moves.
 */
using System;

using Sce.PlayStation.HighLevel.GameEngine2D;
using Math = System.Math;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;

using DimensionC.Support;

namespace DimensionC.Entity.Background
{
	public class CloudAnimationEntity : AnimationEntity
	{
		private float speed;
		
		public CloudAnimationEntity(int direction)
		{
			// Speed per Update, not scaled by dt: e.g. direction -1 with GetRandom() 0.5 gives
			// -1.0.
			speed = direction * (0.75f + 0.5f * Global.GetRandom());
			
			int cloudNumber = Global.GetRandom(3);
			graphics = new SpriteTile(AssetGetter.TextureGetter.GetTexture("animateBackgrounds/ani_clouds" + cloudNumber + ".png"));
			graphics.Scale = graphics.TextureInfo.TextureSizef;
			graphics.CenterSprite();
			
			// Starting half a width outside the trailing edge places the centered sprite just
			// off-screen, so it slides in.
			if (direction > 0)
				Position = new Vector2(-graphics.Scale.X/2, Global.GetRandom((int)Global.ScreenSize.Y));
			else
				Position = new Vector2(Global.ScreenSize.X + graphics.Scale.X/2, Global.GetRandom((int)Global.ScreenSize.Y));
		}
		
		public override void OnExit()
		{
			base.OnExit();
			graphics.TextureInfo = null;
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			
			Position = Position.Add(new Vector2(speed,0));
			if (speed < 0 && Position.X < -graphics.Scale.X || speed > 0 && Position.X > Global.ScreenSize.X + graphics.Scale.X)
			{
				Director.Instance.CurrentScene.RemoveChild(this, true);
			}
		}
	}
}
