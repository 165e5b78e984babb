/*
 * Shows the end screen with a home button near the top-left corner. Pressing that button, Triangle
 * or Cross plays the back sound and replaces the scene with a new level selector.
 */
using DimensionC.Support;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace DimensionC.World
{
	public class EndingWorld : BaseMenuWorld
	{
		private Entity.UI.ButtonEntity homeButton;
		private Sce.PlayStation.Core.Audio.SoundPlayer backSound;
		
		public EndingWorld ():base("endScreenBackground.png")
		{
			// Places the button 40 pixels from the left edge and 40 below ScreenSize.Y, and passes
			// LevelSelector as the callback it runs.
			homeButton = new DimensionC.Entity.UI.ButtonEntity(
			new Vector2(40,Global.ScreenSize.Y-40),
			DimensionC.AssetGetter.TextureGetter.GetTexture("uiTileObjects/uiHome.png"),
			LevelSelector,
			false
			);
			homeButton.layer = LayerConstant.HUD_LAYER;
			backSound = Global.menuBackSound;
		}
		
		public override void OnEnter ()
		{
			base.OnEnter ();
			AddGameEntity(homeButton);
		}
		
		private void LevelSelector()
		{
			backSound.Play ();
			Director.Instance.ReplaceScene (new LevelSelectorWorld (false));
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			// Because ReplaceScene swaps the whole scene, a single press leads to one scene
			// change, so holding a button does not repeat it.
			if (Input2.GamePad0.Triangle.Press || Input2.GamePad0.Cross.Press)
			{
				LevelSelector();
			}
		}
	}
}
