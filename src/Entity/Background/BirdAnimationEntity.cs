/*
 * Flies one bird sprite in a straight line across the screen and removes it from the scene once it
 * has passed the far edge. The constructor loads the texture, picks a random edge, start point and
 * heading, turns the sprite to face that heading and prepares two eagle sound players. OnEnter
 * starts a delayed Alarm that may play one of those sounds, and OnExit disposes the players and
 * drops the texture.
 */
using System;
using System.Collections.Generic;

using Sce.PlayStation.HighLevel.GameEngine2D;
using Math = System.Math;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;

using DimensionC.Support;

namespace DimensionC.Entity.Background
{
	public class BirdAnimationEntity: AnimationEntity
	{
		/// <summary>
		/// Displacement added on every Update, of length 2 and not scaled by dt.
		/// </summary>
		private Vector2						speedVector;
		private List<SoundPlayer>	eagleSounds;
		private Alarm						startSound;
		
		public BirdAnimationEntity()
		{	
			graphics = new SpriteTile(AssetGetter.TextureGetter.GetTexture("animateBackgrounds/ani_bird1.png"));
			graphics.Scale = graphics.TextureInfo.TextureSizef;
			graphics.CenterSprite();
			
			IntializeRandomly();
			
			// Atan2 of the velocity gives the heading in radians, so the sprite points where it
			// flies.
			graphics.Angle = (float) Math.Atan2(speedVector.Y, speedVector.X);
			
			eagleSounds = new List<SoundPlayer>();
			SoundPlayer sp;
			for (int i = 1;i<=2;i++)
			{
				sp = AssetGetter.SoundGetter.GetSoundPlayer("game/eagle" + i + ".wav");
				sp.Volume = 0.15f;
				eagleSounds.Add(sp);
			}
			
			// The delay is 2 plus half of GetRandom(), and PlaySound is the callback when it
			// fires.
			startSound = new Alarm(2f + 0.5f * Global.GetRandom(), PlaySound);
		}
		
		public override void OnEnter ()
		{
			base.OnEnter ();
			RunAction(startSound);
		}
		
		public override void OnExit ()
		{
			base.OnExit ();

			foreach (SoundPlayer sp in eagleSounds)
				sp.Dispose();
			eagleSounds.RemoveRange(0, eagleSounds.Count);
			
			graphics.TextureInfo = null;
		}
		
		private void PlaySound()
		{
			// The sound plays only on background 3; on any other background the bird stays silent.
			if (BackgroundEntity.backgroundNumber == 3)
				eagleSounds[Global.GetRandom(eagleSounds.Count)].Play();
		}
		
		private void IntializeRandomly()
		{
			float speed = 2.0f;
			float direction = 0;
			// Each case starts the bird just outside one edge, offset by the sprite height, and
			// aims it inward within a 90-degree cone. For example, case 0 with GetRandom(90) = 45
			// gives 0 degrees, so speedVector becomes (2, 0).
			switch (Global.GetRandom(4))
			{
				case 0://left
					direction = Global.GetRandom(90) - 45;
					Position = new Vector2(-graphics.Scale.Y,Global.GetRandom((int)(Global.ScreenSize.Y/3f)) + Global.ScreenSize.Y/3f);
					break;
				case 1://right
					direction = Global.GetRandom(90) + 135;
					Position = new Vector2(Global.ScreenSize.X + graphics.Scale.Y,Global.GetRandom((int)(Global.ScreenSize.Y/3f)) + Global.ScreenSize.Y/3f);
					break;
				case 2://up
					direction = Global.GetRandom(90) + 225;
					Position = new Vector2(Global.GetRandom((int)(Global.ScreenSize.X/2f)) + Global.ScreenSize.X/4f,Global.ScreenSize.Y + graphics.Scale.Y);
					break;
				case 3://down
					direction = Global.GetRandom(90) + 45;
					Position = new Vector2(Global.GetRandom((int)(Global.ScreenSize.X/2f)) + Global.ScreenSize.X/4f,-graphics.Scale.Y);
					break;
			}
			direction *= 0.017453292f;
			speedVector = new Vector2((float)Math.Cos(direction), (float)Math.Sin(direction));
			speedVector = speedVector.Multiply(speed);
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			
			Position = Position.Add(speedVector);
			if (	(speedVector.X < 0 && Position.X < -graphics.Scale.Y)
				|| (speedVector.X > 0 && Position.X > Global.ScreenSize.X + graphics.Scale.Y)
				|| (speedVector.Y < 0 && Position.Y < -graphics.Scale.Y)
				|| (speedVector.Y > 0 && Position.Y > Global.ScreenSize.Y + graphics.Scale.Y) )
			{
				Director.Instance.CurrentScene.RemoveChild(this, true);
			}
		}
	}
}
