/*
 * Shows its splash image with an alarm time of 3, then replaces the scene with the next splash
 * world.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
namespace DimensionC.World
{
	public class FenlaraSplashWorld : SplashWorld
	{
		public FenlaraSplashWorld () : base("fenlaraSplash.png", 3, GoToTellerexSplash)
		{
		}
		
		public static void GoToTellerexSplash()
		{
            Director.Instance.ReplaceScene(new TellerexSplashWorld());
		}
	}
}
