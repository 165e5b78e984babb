/*
 * Spawns a short-lived effect sprite at a point: it copies another sprite's texture, angle and
 * scale, then grows to four times that scale while fading its alpha to zero, and removes itself
 * from the current scene once fully transparent. Both tweens are built in the constructor but only
 * started in OnEnter, so nothing animates until the entity joins a scene.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.GameEngine2D;
using DimensionC;
using DimensionC.Entity;
using DimensionC.World;

namespace DimensionC.Entity
{
	public class ParticleEntity : BaseEntity
	{
        private ScaleTo scaleTween;
        private TintTo alphaTween;

		public ParticleEntity(SpriteBase image, float xIn, float yIn)
		{
            Position = new Vector2(xIn, yIn);

            SpriteTile sprite = new SpriteTile();

            sprite.TextureInfo = image.TextureInfo;
            sprite.Angle = image.Angle;
            sprite.Scale = image.Scale;
            sprite.CenterSprite();

            // The target is four times the copied scale, so a source scale of (0.5, 0.5) grows to
            // (2, 2), over a duration argument of 1.
            scaleTween = new ScaleTo(new Vector2(4 * sprite.Scale.X, 4 * sprite.Scale.Y), 1);

            // Only alpha falls to 0, and the colour ends at white; Update watches this alpha to
            // know when to remove the particle.
            alphaTween = new TintTo(new Vector4(1.0f, 1.0f, 1.0f, 0.0f), 1);

            graphics = sprite;

            layer = Support.LayerConstant.PARTICLE_LAYER;
		}

        public override void OnEnter ()
        {
            base.OnEnter();
            graphics.RunAction(scaleTween);
            graphics.RunAction(alphaTween);
        }

        public override void OnExit ()
        {
            base.OnExit ();
            graphics.TextureInfo = null;
        }

        public override void Update(float dt)
        {
            base.Update(dt);

            //Particle is all faded
            if(graphics.Color.A <= 0)
            {
                // The alpha tween is what drives A down to 0, so removal happens after the fade
                // ends; removal from the scene leads to OnExit, which drops the texture reference.
                Director.Instance.CurrentScene.RemoveChild(this, true);
            }
        }
	}
}
