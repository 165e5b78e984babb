using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using DimensionC.Support;
using DimensionC.AssetGetter;

namespace DimensionC.Entity.Background
{
	/// <summary>
	/// Full-screen background picked by number, drawn on the bottom layer 0.
	/// </summary>
	public class BackgroundEntity : BaseEntity
	{
		/// <summary>
		/// Static so that with isRandom false the next background reuses the last number chosen.
		/// </summary>
		public static int backgroundNumber = 0;
		
		public BackgroundEntity(bool isRandom = true)
		{
			//set to true if you wish to get a random number
			if(isRandom)
			{
				backgroundNumber = Global.GetRandom(TextureGetter.NumberOfBackgrounds());
			}
			
			//need to load in the various resolution
			graphics = new SpriteTile(TextureGetter.GetBackgroundTexture("backgrounds/" + TextureGetter.ResolutionName + "/bg_" + backgroundNumber + ".png"));
			graphics.Scale = Global.ScreenSize;
			
			layer = LayerConstant.BACKGROUND_LAYER;
		}
		
		public override void OnExit()
		{
			base.OnExit();
			
			// Frees this texture on exit.
			graphics.TextureInfo.Dispose();
			graphics.TextureInfo = null;
		}
	}
}
