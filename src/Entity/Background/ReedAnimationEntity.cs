/*
 * Sways two reed sprites, one hanging from the top edge and one rising from the bottom, by
 * rotating them back and forth in opposite senses. The constructor adds both as children offset
 * from an entity anchored at the left middle of the screen, and starts a first pair of linear
 * RotateTo actions that share one duration. Update waits until the lower reed's rotation ends,
 * flips direction and starts a new pair, so the swaying never stops.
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
	public class ReedAnimationEntity : AnimationEntity
	{		
		private RotateTo			upRotation;
		private RotateTo			downRotation;
		
		private SpriteTile			upReed;
		private SpriteTile			downReed;
		
		private int				direction;
		
		//motion parameters
		private float				rotationAngle;
		private float				rotationTime;
		
		public ReedAnimationEntity()
		{
			// With this anchor, a child at a local Y of plus or minus half the screen height sits
			// on the top or bottom edge.
			Position = new Vector2(0,Global.ScreenSize.Y/2);
			
			rotationAngle = 10;
			rotationTime = 4;
			
			int imageNumber = Global.GetRandom(1);
			
			upReed = new SpriteTile(AssetGetter.TextureGetter.GetTexture("animateBackgrounds/ani_reed_up" + imageNumber + ".png"));
			upReed.Scale = upReed.TextureInfo.TextureSizef;
			// Sets the pivot at 60% of the texture height for the upper reed and 40% for the lower
			// one.
			upReed.CenterSprite(new Vector2(0.5f,0.6f));
			upReed.Position = new Vector2(Global.GetRandom() * (Global.ScreenSize.X-100) + 50, Global.ScreenSize.Y/2);
			
			imageNumber = Global.GetRandom(1);
			
			downReed = new SpriteTile(AssetGetter.TextureGetter.GetTexture("animateBackgrounds/ani_reed_down" + imageNumber + ".png"));
			downReed.Scale = downReed.TextureInfo.TextureSizef;
			downReed.CenterSprite(new Vector2(0.5f,0.4f));
			downReed.Position = new Vector2(Global.GetRandom() * (Global.ScreenSize.X-100) + 50, -Global.ScreenSize.Y/2);
			
			direction = 2 * Global.GetRandom(2) - 1;
			
			// Both rotations use this one duration, so they end together and checking one of them
			// in Update is enough.
			float time = rotationTime * (0.25f * Global.GetRandom() + 0.75f);
			// RotateTo takes a unit vector, so the angle in degrees is converted to radians and
			// turned into (cos, sin). For example, direction 1 and GetRandom() 0.5 give 10 * 0.75
			// = 7.5 degrees.
			float angle = direction * rotationAngle * (0.5f * Global.GetRandom() + 0.5f) * 0.017453292f;
			downRotation = new RotateTo(new Vector2((float) Math.Cos(angle),(float) Math.Sin(angle)), time);
			downRotation.Tween = t => Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear (t);
			
			angle = -direction * rotationAngle * (0.5f * Global.GetRandom() + 0.5f) * 0.017453292f;
			upRotation = new RotateTo(new Vector2((float) Math.Cos(angle),(float) Math.Sin(angle)), time);
			upRotation.Tween = t => Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear (t);
			
			upReed.RunAction(upRotation);
			downReed.RunAction(downRotation);
		}
		
		public override void OnEnter ()
		{
			base.OnEnter ();
			
			AddChild(upReed);
			AddChild(downReed);
		}
		
		public override void OnExit ()
		{
			base.OnExit ();
			upReed.TextureInfo = null;
			downReed.TextureInfo = null;
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			
			if (!downRotation.IsRunning)
			{
				direction *= -1;
				
				float time = rotationTime * (0.25f * Global.GetRandom() + 0.75f);
				// Later swings scale rotationAngle by 0.75 plus a quarter of GetRandom(), instead
				// of the 0.5 plus half used for the first swing.
				float angle = direction * rotationAngle * (0.25f * Global.GetRandom() + 0.75f) * 0.017453292f;
				downRotation = new RotateTo(new Vector2((float) Math.Cos(angle),(float) Math.Sin(angle)), time);
				downRotation.Tween = t => Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear (t);
				downReed.RunAction(downRotation);
				
				angle = -direction * rotationAngle * (0.25f * Global.GetRandom() + 0.75f) * 0.017453292f;
				upRotation = new RotateTo(new Vector2((float) Math.Cos(angle),(float) Math.Sin(angle)), time);
				upRotation.Tween = t => Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear (t);
				upReed.RunAction(upRotation);
			}
		}
	}
}
