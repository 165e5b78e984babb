/*
 * Shows a full-screen UI background image on the background layer, loaded from a folder chosen by
 * the current resolution name. The texture is released on exit and reloaded on the next entry.
 */
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using DimensionC.Support;

namespace DimensionC.Entity.Background
{
	public class UIBackgroundEntity : BaseEntity
	{		
		string backgroundPath;

		public UIBackgroundEntity (string backgroundName)
		{
			backgroundPath = "uiBackgrounds/" + AssetGetter.TextureGetter.ResolutionName + "/" + backgroundName;
			graphics = new SpriteTile(AssetGetter.TextureGetter.GetBackgroundTexture(backgroundPath));
			// Stretches the texture to the screen size, whatever its own size is.
			graphics.Scale = Global.ScreenSize;
			
			layer = LayerConstant.BACKGROUND_LAYER;
		}
		
		public override void OnEnter ()
		{
			// OnExit disposes the texture, so a world entered again loads the file again.
			if (graphics.TextureInfo == null)
				graphics.TextureInfo = AssetGetter.TextureGetter.GetBackgroundTexture(backgroundPath);
			base.OnEnter ();
		}
		
		public override void OnExit ()
		{
			base.OnExit ();
			//dispose texture
			graphics.TextureInfo.Dispose();
			graphics.TextureInfo = null;
		}
	}
}
