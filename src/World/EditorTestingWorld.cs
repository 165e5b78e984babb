/*
 * Plays a level built in the level editor so it can be tested. The constructor builds a grid sized
 * from the level data, a player at its start position, a HUD and a pause window whose four options
 * map by position to main menu, save, back to editor and restart. OnEnter adds these and fills the
 * grid with the level's tiles and objects. Each Update routes input to either the game or the
 * pause window, depending on whether the window is visible, and returns to the kept editor world
 * as soon as no EndCoinEntity remains.
 */
using System;
using System.Collections.Generic;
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
using DimensionC.Entity.UI.Window;
using DimensionC.Entity.Background;
using DimensionC.World;
using DimensionC.Support;

namespace DimensionC.World
{
    public class EditorTestingWorld : BaseGameWorld
    {
        //Game Grid
        private GridEntity gameGrid;

        //Player
        private PlayerEntity player;

        //Level Data
        private LevelData levelData;

        //HUD
        private HUDEntity hudEntity;

        //Level Editor
        private EditorWorld levelEditor;

        //Window Entities
        private FixedPauseWindowEntity pauseWindow;
        
        public EditorTestingWorld (LevelData data, EditorWorld editor) : base()
        {
            levelData = data;
            levelEditor = editor;

            // Height (Y) is passed before width (X).
            gameGrid = new GridEntity(data.LevelSize.Y, data.LevelSize.X);
            player = new PlayerEntity(data.PlayerPosition.X, data.PlayerPosition.Y, gameGrid, null);

            hudEntity = new HUDEntity("TESTING", player, PauseGame);

            // Labels, icons and the Functions added below are matched by position; changing the
            // order of one list needs the same change in the others.
            pauseWindow = new FixedPauseWindowEntity("LEVEL PAUSED", new List<string>{"MAIN MENU", "SAVE LEVEL", "EDITOR", "RESTART LEVEL"}, new List<string>{"uiHome.png", "uiSave.png", "uiPause.png", "uiReset.png"} , "(X) to Choose");
            pauseWindow.Functions.Add(MainMenu);
            pauseWindow.Functions.Add(SaveLevel);
            pauseWindow.Functions.Add(BackToEditor);
            pauseWindow.Functions.Add(ResetLevel);
        }

        private void ResetLevel()
        {
            // Restart undoes the player's moves rather than rebuilding the world, then closes the
            // menu.
            player.UnDoAll();

            pauseWindow.CloseWindow();
        }

        private void SaveLevel()
        {
            // Adds this level to the user levels, then writes the save game; the flash confirms
            // the save.
            LevelGetter.AddUserLevel(LevelGetter.GetUserLevelPath(), levelData);
            Global.SaveGame();
            WhiteLayer.Flash();
            pauseWindow.CloseWindow();
        }

        private void BackToEditor()
        {
            levelEditor.WhiteLayer.Flash();
            // The editor gets the level's starting colour before it becomes the current scene
            // again.
            levelEditor.ReplaceEntities(levelData.StartingColor);
            Director.Instance.ReplaceScene(levelEditor);
        }

        private void MainMenu()
        {
            Director.Instance.ReplaceScene(new MainMenuWorld());
        }

        override public void OnEnter ()
        {
            base.OnEnter();

            AddGameEntity(player);
            AddGameEntity(pauseWindow);
            AddGameEntity(hudEntity);

            //Set up all the tiles
            foreach(TileData tile in levelData.Tiles)
            {
                // Tiles are placed before objects.
                gameGrid.AddTile(tile.Position.X, tile.Position.Y, tile.Type);
            }

            //Set up all the Objects
            foreach(ObjectData obj in levelData.Objects)
            {
                gameGrid.AddObject(obj.Position.X, obj.Position.Y, obj.Type);
            }
        }

        private void PauseGame()
        {
            // Buttons and controls are disabled before the window shows, so input only reaches the
            // window.
            hudEntity.DisableButtons();
            player.DisableControls = true;
            pauseWindow.ShowWindow();
        }

        override public void Update (float dt)
        {
            base.Update(dt);

            //If the window is off we move around in the game
            if(!pauseWindow.IsVisible)
            {
                // While the window is hidden, buttons and controls are re-enabled every frame, so
                // closing the window by any route restores play on the next update.
                hudEntity.EnableButtons();
                player.DisableControls = false;
			
                if(Input2.GamePad0.Start.Press)
                {
                    PauseGame();
                }
            }

            //Do the window controls
            else
            {
                // While paused, Start or Triangle closes the window; Start therefore both opens
                // and closes it.
                if(Input2.GamePad0.Start.Press || Input2.GamePad0.Triangle.Press)
                {
                    pauseWindow.CloseWindow();
                }
            }

            // No EndCoinEntity left means the test level is finished; this check runs every frame,
            // even while paused.
            if(ClassCount(typeof(EndCoinEntity)) == 0)
            {
                BackToEditor();
            }
        }
    }
}
