/*
 * Makes a window centred on the screen that fades in and out by tinting its background. Its close
 * button sits 120 pixels in from the upper-right corner and copies the background colour every
 * frame, so both fade together. ShowWindow runs a half-second tween to full alpha and sets
 * IsVisible. CloseWindow, which is also the button's action, tweens to zero alpha. Update then
 * clears IsVisible, which hides the button.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC;
using DimensionC.AssetGetter;
using DimensionC.Support;
namespace DimensionC.Entity.UI.Window
{
	public class FixedWindowEntity : BaseEntity
	{
		protected const int WINDOW_DISTANCE = 32;
		public bool IsVisible { get; set; }
		protected TintTo alphaTweener;
		protected ButtonEntity closeButton;
		string backgroundName;
		
		public FixedWindowEntity (string background)
		{
			IsVisible = false;
			backgroundName = background;
			graphics = new SpriteTile(TextureGetter.GetTexture(background));
			graphics.Color = new Vector4(1, 1, 1, 0);
			graphics.Scale = graphics.TextureInfo.TextureSizef;
			graphics.CenterSprite();

			closeButton = new ButtonEntity(
				new Vector2(
					graphics.Scale.X / 2 - 120,
					graphics.Scale.Y / 2 - 120
				),
				TextureGetter.GetTexture("uiTileObjects/uiClose.png"),
				CloseWindow
			);
			// The button starts as transparent as the background.
			closeButton.graphics.Color = graphics.Color;
			layer = LayerConstant.WINDOW_LAYER;
			Position = new Vector2(Global.ScreenSize.X / 2, Global.ScreenSize.Y / 2);
			alphaTweener = new TintTo(new Vector4(1,1,1,1), 0.5f);
		}

		public override void OnEnter ()
		{
			// OnExit drops the texture, so a world entered again gives it back.
			graphics.TextureInfo = TextureGetter.GetTexture(backgroundName);
			base.OnEnter ();
			AddChild(closeButton);
		}

		public override void OnExit ()
		{
			base.OnExit ();
			graphics.TextureInfo = null;
		}
		
		public virtual void ShowWindow()
		{
			alphaTweener.TargetValue = new Vector4(1, 1, 1, 1);
			graphics.RunAction(alphaTweener);
			IsVisible = true;
		}
		
		public virtual void CloseWindow()
		{
			alphaTweener.TargetValue = new Vector4(1, 1, 1, 0);
			graphics.RunAction(alphaTweener);
		}

		public override void Update (float dt)
		{
			base.Update (dt);
			
			// This test reads the tween's target, not the current colour, so IsVisible drops on
			// the first Update after CloseWindow while the background is still fading.
			if(IsVisible && alphaTweener.TargetValue.A == 0)
			{
				IsVisible = false;
			}
			
			closeButton.graphics.Color = graphics.Color;
			closeButton.Visible = IsVisible;
		}
	}
}
