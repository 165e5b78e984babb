/*
 * Base for modal windows: a black banner the full screen width and the given height, centered
 * vertically, with upper and lower frame sprites, all fading in and out together. ShowWindow and
 * CloseWindow retarget one shared TintTo on the banner, and Update copies the banner color onto
 * both frame sprites each frame. IsVisible is set when the window is shown and cleared in Update
 * once the fade target is transparent.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Graphics;
using DimensionC.AssetGetter;
using DimensionC.Support;
using DimensionC.Entity.GameObject;

namespace DimensionC.Entity.UI.Window {
	public class WindowEntity : BaseEntity {

		protected const int WINDOW_DISTANCE = 32;
		public bool IsVisible { get; set; }
		protected TintTo alphaTweener;
		protected SpriteTile upperWindow;
		protected SpriteTile lowerWindow;

		public WindowEntity(int height) : base() {
			IsVisible = false;
			graphics = new SpriteTile(TextureGetter.GetTexture("ui/blackbanner.png"));
			// Starts fully transparent, so nothing shows until ShowWindow runs the tint.
			graphics.Color = new Vector4(1, 1, 1, 0);
			graphics.Scale = new Vector2(Global.ScreenSize.X, height);
			upperWindow = new SpriteTile(TextureGetter.GetTexture("ui/upperWindow.png"));
			this.upperWindow.Scale = this.upperWindow.TextureInfo.TextureSizef;
			// The upper frame sits on the banner's top edge; the lower one, pivoted at its
			// top-left, hangs below y = 0.
			this.upperWindow.Position = new Vector2(0, this.graphics.Scale.Y);
			lowerWindow = new SpriteTile(TextureGetter.GetTexture("ui/lowerWindow.png"));
			this.lowerWindow.Scale = this.lowerWindow.TextureInfo.TextureSizef;
			this.lowerWindow.CenterSprite(new Vector2(0, 1));
			this.lowerWindow.Position = new Vector2(0, 0);

			this.layer = LayerConstant.WINDOW_LAYER;
			// (screen height − banner height) / 2 centers the banner vertically.
			this.Position = new Vector2(0, (Global.ScreenSize.Y - this.graphics.Scale.Y) / 2.0f);
			alphaTweener = new TintTo(new Vector4(1, 1, 1, 1), 0.5f);
		}

		public override void OnEnter() {
			base.OnEnter();
			this.AddChild(this.upperWindow);
			this.AddChild(this.lowerWindow);
		}

		public override void OnExit() {
			base.OnExit();
			graphics.TextureInfo = null;
		}

		public virtual void ShowWindow() {
			alphaTweener.TargetValue = new Vector4(1, 1, 1, 1);
			graphics.RunAction(alphaTweener);
			IsVisible = true;
		}

		public virtual void CloseWindow() {
			alphaTweener.TargetValue = new Vector4(1, 1, 1, 0);
			graphics.RunAction(alphaTweener);
		}

		public override void Update(float dt) {
			base.Update(dt);

			lowerWindow.Color = graphics.Color;
			upperWindow.Color = graphics.Color;
			// IsVisible drops on the first Update after CloseWindow, not when the fade ends, so
			// subclasses stop taking input while the window is still fading out.
			if (IsVisible && alphaTweener.TargetValue.A == 0) {
				IsVisible = false;
			}
		}
	}
}
