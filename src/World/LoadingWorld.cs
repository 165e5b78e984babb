/*
 * Runs a loading screen that spreads asset loading over frames. Each Update loads one part of the
 * current stage, going through textures, sounds, levels and data in that order. A stage ends once
 * its part count is used up. Stage 4 sets up the game data, loads the saved game and replaces this
 * scene with the splash world. An icon and a label stay on screen throughout.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace DimensionC.World
{
	public class LoadingWorld : BaseWorld
	{
		private SpriteBase loadingSprite;
		private Text loadingLabel;
		private int loadingStage;
		private int loadingPart;
		private int numberOfParts;
		
		public LoadingWorld() : base(true)
		{
			// The icon texture is created here rather than taken from AssetGetter, because the
			// asset loaders have not run yet, so this world disposes it in OnExit.
			TextureInfo ti = new TextureInfo("/Application/assets/graphics/icons/loading.png");
			loadingSprite = new SpriteTile(ti);
			loadingSprite.Scale = ti.TextureSizef;
			loadingSprite.CenterSprite();
			// The icon is centred on the screen and then shifted on Y by 10% of the screen height.
			loadingSprite.Position = Support.Global.ScreenSize.Divide(2f).Add(new Vector2(0f, Support.Global.ScreenSize.Y * 0.1f));
			
			loadingLabel = new Text("LOADING", AssetGetter.FontGetter.GetFont(FontSize.Medium));
			loadingLabel.Position = loadingSprite.Position.Add(new Vector2(0f, - loadingSprite.Scale.Y/2 + 10f));
			loadingLabel.CenterOO();
			loadingLabel.Color = new Vector4(1f, 0.9f, 0.5f, 1f);
		}
		
		private void LoadingEnded()
		{
			Support.Global.GameDataIntialize();
			Support.Global.LoadGame();
			
			Director.Instance.ReplaceScene(new FenlaraSplashWorld());
		}

		public override void OnEnter ()
		{
			base.OnEnter();
			AddChild(loadingSprite);
			AddChild(loadingLabel);
			
			loadingStage = 0;
			loadingPart = 0;
			numberOfParts = AssetGetter.TextureGetter.NUMBER_OF_PARTS;
		}
		
		public override void OnExit ()
		{
			base.OnExit();
			loadingSprite.TextureInfo.Dispose();
			loadingSprite.TextureInfo = null;
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			
			switch(loadingStage)
			{
				case 0:
					// numberOfParts is refreshed on every frame, so the wrap check below always
					// uses the current stage's part count.
					numberOfParts = AssetGetter.TextureGetter.NUMBER_OF_PARTS;
					AssetGetter.TextureGetter.IntializeByParts(loadingPart);
					break;
				case 1:
					numberOfParts = AssetGetter.SoundGetter.NUMBER_OF_PARTS;
					AssetGetter.SoundGetter.IntializeByParts(loadingPart);
					break;
				case 2:
					numberOfParts = AssetGetter.LevelGetter.NUMBER_OF_PARTS;
					AssetGetter.LevelGetter.IntializeByParts(loadingPart);
					break;
				case 3:
					numberOfParts = AssetGetter.DataGetter.NUMBER_OF_PARTS;
					AssetGetter.DataGetter.IntializeByParts(loadingPart);
					break;
				case 4:
					LoadingEnded ();
					break;
			}
			
			// With three texture parts, for example, frames load parts 0, 1 and 2, and the third
			// frame resets loadingPart to 0 and moves to stage 1.
			loadingPart++;
			if(loadingPart >= numberOfParts)
			{
				loadingPart = 0;
				loadingStage++;
			}
		}
	}
}
