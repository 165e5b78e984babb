/*
 * The credits menu scene: it shows a CreditsEntity and a home button over the credits background
 * and returns to a new main menu, playing the shared back sound, when the button's callback runs
 * or Triangle or Cross is pressed. Entities are built in the constructor and added to the world in
 * OnEnter.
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
using DimensionC.Entity;
using DimensionC.Entity.GameObject;
using DimensionC.Entity.UI;
using DimensionC.World;
using DimensionC.Entity.Background;
using DimensionC.Support;

namespace DimensionC.World
{
    public class CreditsWorld : BaseMenuWorld
    {
        private CreditsEntity creditsEntity;
        private ButtonEntity homeButton;
        private SoundPlayer backSound;

        public CreditsWorld () : base("CreditsBackground.png")
        {
            creditsEntity = new CreditsEntity(40, 40);
            // The home button sits 40 units in from the left and top edges and calls MainMenu when
            // used; it is moved to the HUD layer on the next line.
            homeButton = new ButtonEntity(new Vector2(40, Global.ScreenSize.Y - 40), TextureGetter.GetTexture("uiTileObjects/uiHome.png"), MainMenu, false);
            homeButton.layer = LayerConstant.HUD_LAYER;
            backSound = DimensionC.Support.Global.menuBackSound;
        }

        public override void OnEnter ()
        {
            base.OnEnter ();

            AddGameEntity(creditsEntity);
            AddGameEntity(homeButton);
        }

        private void MainMenu()
        {
			backSound.Play();
            // Replaces this scene with a fresh main menu each time.
            Director.Instance.ReplaceScene(new MainMenuWorld());
        }

        public override void Update(float dt)
        {
            base.Update(dt);

            // Press is true only on the frame a button goes down, so holding it leaves the credits
            // just once.
            if(Input2.GamePad0.Triangle.Press || Input2.GamePad0.Cross.Press)
            {
                MainMenu();
            }
        }
    }
}
