/*
 * Makes a touch button from a two-frame sprite map, frame 0 at rest and frame 1 while held. Each
 * Update maps the first touch into the parent's space and tests it against bounds fixed at
 * construction. A touch held inside shows the pressed frame, and a release inside calls the stored
 * action. A hidden or inactive button only shows the rest frame. OnExit drops the texture, and
 * OnEnter restores the one kept from construction.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.Support;

namespace DimensionC.Entity.UI
{
	public class ButtonEntity : BaseEntity
	{
		protected const string NORMAL = "normal";
		protected const string PRESSED = "pressed";
		protected Support.Spritemap spriteMap;
		protected Bounds2 buttonBounds;
		protected Action function;
		protected TextureInfo buttonTexture;
		
		public bool Active { get; set;}
		
		public ButtonEntity (Vector2 position, TextureInfo textureInfo, Action buttonFunction = null, bool scale = false)
		{
			Position = position;
			function = buttonFunction;
			Active = true;
			
			buttonTexture = textureInfo;
			spriteMap = new Support.Spritemap(textureInfo);
			spriteMap.Scale = spriteMap.TextureInfo.TileSizeInPixelsf;
			if(scale)
				spriteMap.Scale = spriteMap.TextureInfo.TileSizeInPixelsf * Global.ConversionRate.X;
			spriteMap.CenterSprite();
			spriteMap.AddAnimation(PRESSED, new int[] { 1 }, 0, false);
			spriteMap.AddAnimation(NORMAL, new int[] { 0 }, 0, false);
			spriteMap.PlayAnimation(NORMAL, false);
			graphics = spriteMap;

			// The box is centred on the constructor position and is computed only once, so
			// changing Position later does not move the hit area.
			buttonBounds = new Bounds2(position - (spriteMap.Scale / 2), position + (spriteMap.Scale / 2));
		}

		public override void OnEnter ()
		{
			// OnExit drops the texture, so a world entered again gives it back.
			graphics.TextureInfo = buttonTexture;
			base.OnEnter ();
		}

		public override void OnExit ()
		{
			base.OnExit ();
            graphics.TextureInfo = null;
		}
		
		public override void Update (float dt)
		{
			base.Update(dt);
			
			// A hidden or inactive button stays on the rest frame and also skips the sprite map
			// update.
			if(!Visible || !Active || !graphics.Visible)
			{
				spriteMap.PlayAnimation(NORMAL, false);
			}
			else
			{
				Vector2 touchPosition = Input2.Touch00.Pos+Vector2.One;//convert point to vector for operations
				touchPosition /= 2;//normalize to r = 1
				touchPosition *= Global.ScreenSize;//transform to pixels
				if(Parent != null)
				{
					touchPosition -= Parent.Position;//offset from BaseEntity's position
				}
				
				spriteMap.PlayAnimation(NORMAL, false);//reset animation
				if(buttonBounds.IsInside(touchPosition))//if (x,y) is inside the button
				{
					if(Input2.Touch00.Down)
					{
						spriteMap.PlayAnimation(PRESSED, false);
					}
					// Only the position at release counts, so a touch that starts outside and
					// lifts inside still fires the action.
					if(Input2.Touch00.Release)
					{
						if(function != null)
							function();//execute the function
					}
				}
				
				spriteMap.Update(dt);
			}
		}
	}
}
