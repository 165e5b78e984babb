using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;

using DimensionC.Support;
using DimensionC.AssetGetter;

using DimensionC.World;

namespace DimensionC
{
    public class AppMain
    {
        public static void Main(string[] args)
        {	
			Initialize();
        }

		public static void Initialize ()
		{
			// Set up the Director
            Director.Initialize(500, 400, null);
			
			// Create the global graphics oject
			Global.Initialize();
			
			// Intialize the assets getters
			FontGetter.Intialize();
			// Textures go before sounds and levels; TextureGetter reads Global.ScreenSize, so
			// Global.Initialize must run first.
			TextureGetter.Intialize();
			MusicPlayer.Intialize();
			SoundGetter.Intialize();
			// This only sizes the level chunks; the level files are read later, part by part,
			// through IntializeByParts.
			LevelGetter.Intialize();
			DataGetter.Intialize();
			
			// Set up the home scene
			Director.Instance.RunWithScene(new LoadingWorld());
		}
	}
}
