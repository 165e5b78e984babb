/*
 * Places a collectible end coin on a grid tile, with a glow sprite that keeps fading between
 * opaque and transparent while the coin is updated. DoAction plays a sound, marks the coin dead,
 * removes it from the current scene and spawns a particle entity built from its sprite at its
 * position. UnDoAction marks it alive again and adds the same instance back to the current world.
 * On save it records itself as an EndCoin object at its tile. Textures are loaded in the
 * constructor, dropped in Dispose and set again in OnEnter, which is also where the glow becomes a
 * child.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.GameEngine2D;
using DimensionC.AssetGetter;
using DimensionC.Support;
using DimensionC.World;
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace DimensionC.Entity.GameObject
{
	public class EndCoinEntity : ObjectEntity
	{
		/// <summary>
		/// Number of entries in colorList; Update steps currentColor modulo this value, so the two
		/// must agree.
		/// </summary>
		const int NUM_ALTERNATES = 2;
		SpriteTile glowSprite;
		int currentColor;
		TintTo colorTween;
		List<Vector4> colorList;
		SoundPlayer seedSound;
		public EndCoinEntity (int xTile, int yTile, GridEntity grid) : base(xTile, yTile, grid)
		{
			graphics = new SpriteTile(TextureGetter.GetTexture(@"gameObjects/endCoin.png"));
			graphics.Scale = graphics.TextureInfo.TextureSizef;
			graphics.CenterSprite();
			glowSprite = new SpriteTile(TextureGetter.GetTexture(@"gameObjects/seedGlow.png"));
			glowSprite.Scale = glowSprite.TextureInfo.TextureSizef;
			glowSprite.CenterSprite();
			// Index 1 is the transparent entry, so the first tween fades the glow out.
			currentColor = 1;
			colorList = new List<Vector4> ();
			colorList.Add(new Vector4(1,1,1,1));
			colorList.Add(new Vector4(1,1,1,0));
			// This one TintTo is reused for every fade; Update only changes its target and runs it
			// again.
			colorTween = new TintTo(colorList[currentColor], 0.6f);
			colorTween.Tween = new DTween(Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear);
			glowSprite.RunAction(colorTween);
			seedSound = SoundGetter.GetSoundPlayer(@"game/seed.wav");
			seedSound.Volume = 0.5F;
		}
		
		#region BaseEntity implementation
		
		public override void OnEnter ()
		{
			// Dispose drops the textures when the tile leaves, so a world entered again gives them back.
			graphics.TextureInfo = TextureGetter.GetTexture(@"gameObjects/endCoin.png");
			glowSprite.TextureInfo = TextureGetter.GetTexture(@"gameObjects/seedGlow.png");
			AddChild(glowSprite);
			base.OnEnter ();
		}
		public override void Dispose ()
		{
			base.Dispose ();
			// The sound player is owned by this coin and is disposed with it.
			seedSound.Dispose();
			glowSprite.TextureInfo = null;
			graphics.TextureInfo = null;
		}
		
		public override void UpdateLevelData (LevelData data)
		{
			base.UpdateLevelData (data);
			data.Objects.Add(new ObjectData(ObjectType.EndCoin, new Vector2i(XTile, YTile)));
		}

		public override void DoAction (PlayerEntity player)
		{
			base.DoAction (player);
			seedSound.Play();
			IsDead = true;
			// The coin leaves the scene as soon as it is marked dead; UnDoAction adds this same
			// instance back.
			Director.Instance.CurrentScene.RemoveChild(this, true);
			(Director.Instance.CurrentScene as BaseWorld).AddGameEntity(new ParticleEntity(graphics,
			                                                     Position.X, Position.Y));
		}

		public override void UnDoAction (PlayerEntity player)
		{
			base.UnDoAction (player);
			IsDead = false;
			(Director.Instance.CurrentScene as BaseWorld).AddGameEntity(this);
		}


		
		#endregion
		public override void Update (float dt)
		{
			base.Update (dt);
			// Restarts the glow when a fade ends. With two entries the index goes 1 → 0 → 1, so
			// the glow fades out over 0.6 s, then back in over 0.6 s, and so on.
			if (!colorTween.IsRunning)
			{
				currentColor = (currentColor+1)%NUM_ALTERNATES;
				colorTween.TargetValue = colorList[currentColor];
				glowSprite.RunAction(colorTween);
			}
		}
	}
}
