/*
 * Main menu scene: a fixed selection list over the menu background runs the chosen action, which
 * either replaces this scene with a new level selector, level editor or credits world, or erases
 * the saved game. The main entity and selector are built in the constructor and added to the world
 * in OnEnter.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.GameEngine2D;
using DimensionC;
using DimensionC.Entity;
using DimensionC.Entity.GameObject;
using DimensionC.Entity.UI;
using DimensionC.Entity.UI.Window;
using DimensionC.World;
using DimensionC.Entity.Background;
using DimensionC.Support;

namespace DimensionC.World
{
    /// <summary>
    /// Main menu; entries map by index to the four actions set in the constructor.
    /// </summary>
    public class MainMenuWorld : BaseMenuWorld
    {
        //Entities
        private MainEntity mainMenuEntity;
        private FixedSelectionEntity mainSelectorEntity;

        public MainMenuWorld () : base("MainMenuBackground.png")
        {
            mainMenuEntity = new MainEntity();

            mainSelectorEntity = new FixedSelectionEntity(new List<string>{"START GAME", "LEVEL EDITOR", "CREDITS", "ERASE SAVE"});
            // Moves the list 10 units right and 90 units down from its default position.
            mainSelectorEntity.Position = new Vector2(mainSelectorEntity.Position.X + 10, mainSelectorEntity.Position.Y - 90);

            // Order must match the labels: start, level editor, credits, erase save.
            mainSelectorEntity.Functions = new List<Action>{GoToLevelSelector, GoToLevelEditor, GoToCredits, EraseSave};
        }

        public override void OnEnter ()
        {
            base.OnEnter ();
            AddGameEntity(mainMenuEntity);
            AddGameEntity(mainSelectorEntity);
        }

        private void GoToLevelSelector()
        {
            //Go to the level selector
            Director.Instance.ReplaceScene(new LevelSelectorWorld(false));
        }

        private void GoToLevelEditor()
        {
            Director.Instance.ReplaceScene(new EditorDimensionWorld());
        }

        private void GoToCredits()
        {
            Director.Instance.ReplaceScene(new CreditsWorld());
        }

        private void EraseSave()
        {
            // Erasing the save stays on this menu; the flash is the only visible sign that it
            // happened.
            WhiteLayer.Flash();
            Global.DeleteSaveGame();
        }
    }
}
