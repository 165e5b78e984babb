using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using DimensionC.Support;

namespace DimensionC.Entity.Background
{
	/// <summary>
	/// Full-screen menu background stretched to the screen and drawn on layer 0.
	/// </summary>
	public class UIBackgroundEntity : BaseEntity
	{		
		public UIBackgroundEntity (string backgroundName)
		{
			graphics = new SpriteTile(AssetGetter.TextureGetter.GetBackgroundTexture("uiBackgrounds/" + AssetGetter.TextureGetter.ResolutionName + "/" + backgroundName));
			// Stretched to the screen regardless of texture aspect ratio.
			graphics.Scale = Global.ScreenSize;
			
			layer = 0;
		}
		
		public override void OnExit ()
		{
			base.OnExit ();
			//dispose texture; an editor world entered again after a test play exits a second time
			if (graphics.TextureInfo != null)
				graphics.TextureInfo.Dispose();
			graphics.TextureInfo = null;
		}
	}
}
