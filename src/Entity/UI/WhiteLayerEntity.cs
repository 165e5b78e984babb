/*
 * Full-screen white overlay that fades from opaque to transparent over 1.5 seconds each time Flash
 * runs, including once on construction. Its texture is dropped in OnExit and set again in OnEnter.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using DimensionC.AssetGetter;
using DimensionC.Support;

namespace DimensionC.Entity.UI
{
	public class WhiteLayerEntity : BaseEntity
	{
		public WhiteLayerEntity ()
		{
			graphics = new SpriteTile(TextureGetter.GetTexture(@"ui/WhiteLayer.png"));
			// Scale is in pixels, so the sprite covers the whole screen.
			graphics.Scale = new Vector2(Global.ScreenSize.X,Global.ScreenSize.Y);
			Flash();
			layer = LayerConstant.WHITE_LAYER;
		}
		public void Flash()
		{
			graphics.Color = new Vector4(1,1,1,1);
			graphics.RunAction(new TintTo(new Vector4(1,1,1,0), 1.5f));
		}
		public override void OnEnter()
		{
			// OnExit drops the texture, so a world entered again gives it back.
			graphics.TextureInfo = TextureGetter.GetTexture(@"ui/WhiteLayer.png");
			base.OnEnter();
		}
		public override void OnExit()
		{
			base.OnExit();
			graphics.TextureInfo = null;
		}
	}
}
