/*
 * Makes the splash that comes before the menu: it starts the menu music on entry and, when its
 * alarm with time 3 fires, replaces the scene with a new MainMenuWorld.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using DimensionC.AssetGetter;
namespace DimensionC.World
{
	public class TellerexSplashWorld : SplashWorld
	{
		public TellerexSplashWorld () : base("Splash.png", 3, GoToMainMenu)
		{
            
		}

		public override void OnEnter ()
		{
			base.OnEnter ();
            MusicPlayer.PlayMenuMusic();
		}

        public static void GoToMainMenu()
        {
            Director.Instance.ReplaceScene(new MainMenuWorld());
        }
	}
}
