/*
 * An entity with no content of its own that only puts itself on the window layer; the main menu
 * world adds it as its menu entity.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC;
using DimensionC.AssetGetter;

namespace DimensionC.Entity.UI
{
	public class MainEntity : BaseEntity
	{
		public MainEntity()
		{
            layer = Support.LayerConstant.WINDOW_LAYER;
		}
	}
}
