/*
 * Base for menu scenes: it builds a background entity from the given image name, adds it to the
 * scene on each entry, and starts the menu music.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using DimensionC.Entity;
using DimensionC.Entity.UI;
using DimensionC.Support;
using Sce.PlayStation.Core;
using DimensionC.AssetGetter;
using Sce.PlayStation.Core.Input;
using DimensionC.Entity.UI.Window;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.Entity.Background;


namespace DimensionC.World
{
	public class BaseMenuWorld : BaseWorld
	{
		protected UIBackgroundEntity backgroundLayer;

		public BaseMenuWorld(string backgroundName) : base(false)
		{
			backgroundLayer = new UIBackgroundEntity(backgroundName);
		}

		public override void OnEnter()
		{
			base.OnEnter();
			// The field is protected, so a subclass may replace it; when it is null, no background
			// is added.
			if (backgroundLayer != null)
				AddGameEntity(backgroundLayer);
			MusicPlayer.PlayMenuMusic();
		}

	}
}
