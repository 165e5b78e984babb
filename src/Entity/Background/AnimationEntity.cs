/*
 * Builds one of four background animation entities, keeping the chosen index in a static field so
 * a later non-random call rebuilds the same kind as the last random pick.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;
using DimensionC.AssetGetter;
using DimensionC.Support;

namespace DimensionC.Entity.Background
{
	public class AnimationEntity : BaseEntity
	{
		static int animationNumber = 0;
		
		public AnimationEntity ()
		{
			layer = LayerConstant.ANIMATE_BACKGROUND_LAYER;
		}
		
		public static AnimationEntity GetRandomAnimationClass(bool isRandom = true)
		{
			//there are 4 animation types so need a new class for each
			if(isRandom)
			{
				animationNumber = Global.GetRandom(4);
			}
			
			// Any index outside 0 to 3 falls back to birds.
			switch(animationNumber)
			{
			case 0:
				return new CloudSpawnerEntity();
			case 1:
				return new BirdSpawnerEntity();
			case 2:
				return new TreeAnimationEntity();
			case 3:
				return new ReedAnimationEntity();
			default:
				return new BirdSpawnerEntity();
			}
		}
	}
}
