/*
 * Lets the player choose a grid size for the level editor before opening it. The constructor
 * builds a three-entry selection window, and OnEnter adds it and a home button to the scene.
 * Update reads the highlighted entry, so Left and Right step the row or column count. The step
 * methods wrap the counts and keep the grid from being one cell by one, and UpdateText rewrites
 * both labels after each change. The start entry passes the chosen size to a new EditorWorld,
 * while the home button and Triangle both return to the main menu.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D;
using DimensionC.AssetGetter;
using Sce.PlayStation.Core;
using DimensionC.Support;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.Entity.UI;
using DimensionC.Entity.UI.Window;
using Math = System.Math;

namespace DimensionC.World
{
    public class EditorDimensionWorld : BaseMenuWorld
    {
        private int rows;
        private int coloumns;
        private int maxRows;
        private int maxColoumns;

        FixedSelectionEntity selectionWindow;
        ButtonEntity homeButton;

        public EditorDimensionWorld() : base("LevelEditorSettingBackground.png")
        {
            rows = 2;
            coloumns = 1;
            // The grid limits come from the screen size divided by the tile size and rounded down.
            // For rows, the editor HUD texture height and a 100-pixel margin are taken off the
            // screen height first; for columns, a 200-pixel margin is taken off the width.
            maxRows = (int)Math.Floor((Global.ScreenSize.Y - TextureGetter.GetTexture("ui/levelEditorHUD.png").TileSizeInPixelsf.Y - 100) / Global.TILE_SIZE);
            maxColoumns = (int)Math.Floor((Global.ScreenSize.X - 200) / Global.TILE_SIZE);
            
            List<string> textEntries = new List<string>();
            textEntries.Add("NUMBER OF ROWS: " + rows);
            textEntries.Add("NUMBER OF COLOUMNS: " + coloumns);
            textEntries.Add("START EDITOR");

            selectionWindow = new FixedSelectionEntity(textEntries);
            selectionWindow.Position += new Vector2(0, -20);
            // Actions are added in the same order as the text entries: index 0 changes rows, 1
            // changes columns and 2 starts the editor. UpdateText and the switch in Update both
            // rely on this order.
            selectionWindow.Functions.Add(IncrementRows);
            selectionWindow.Functions.Add(IncremementColoumns);
            selectionWindow.Functions.Add(GoToEditor);

            homeButton = new ButtonEntity(new Vector2(40, Global.ScreenSize.Y - 40), TextureGetter.GetTexture("uiTileObjects/uiHome.png"), MainMenu, false);
            homeButton.layer = LayerConstant.HUD_LAYER;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            AddGameEntity(selectionWindow);
            AddGameEntity(homeButton);
        }

        private void UpdateText()
        {
            selectionWindow.TextChoices[0].LabelText = "NUMBER OF ROWS: " + rows;
            selectionWindow.TextChoices[0].CenterOO();
            selectionWindow.TextChoices[1].LabelText = "NUMBER OF COLOUMNS: " + coloumns;
            selectionWindow.TextChoices[1].CenterOO();
        }

        private void IncrementRows()
        {
            rows++;
            // Going past maxRows wraps to 1 only when there is more than one column, otherwise to
            // 2, so the grid never becomes 1x1. For example, with maxRows 8 and one column, 8
            // steps to 2.
            if (rows > maxRows)
            {
                if (coloumns > 1)
                {
                    rows = 1;
                }
                else
                {
                    rows = 2;
                }
            }

            UpdateText();
        }

        private void IncremementColoumns()
        {
            coloumns++;
            // Same rule as for rows: with a single row, the column count wraps to 2 instead of 1.
            if (coloumns > maxColoumns)
            {
                if (rows > 1)
                {
                    coloumns = 1;
                }
                else
                {
                    coloumns = 2;
                }
            }

            UpdateText();
        }

        private void DecrementRows()
        {
            rows--;
            // This mirrors the increment rule. The lowest row count is 1 with several columns and
            // 2 with one column, and going below it wraps to maxRows.
            if (coloumns > 1)
            {
                if (rows < 1)
                {
                    rows = maxRows;
                }
            }
            else
            {
                if (rows < 2)
                {
                    rows = maxRows;
                }
            }

            UpdateText();
        }

        private void DecremementColoumns()
        {
            coloumns--;
            // With a single row, columns may not drop below 2 before wrapping to maxColoumns.
            if (rows > 1)
            {
                if (coloumns < 1)
                {
                    coloumns = maxColoumns;
                }
            }
            else
            {
                if (coloumns < 2)
                {
                    coloumns = maxColoumns;
                }
            }

            UpdateText();
        }

        private void GoToEditor()
        {
            Director.Instance.ReplaceScene(new EditorWorld(rows, coloumns));
        }

        private void MainMenu()
        {
            Director.Instance.ReplaceScene(new MainMenuWorld());
        }

        public override void Update(float dt)
        {
            base.Update(dt);
            // Only the row and column entries react to Left and Right; any other index falls
            // through the switch.
            switch(selectionWindow.CurrentIndex)
            {
                case 0:
                    if (Input2.GamePad0.Right.Press)
                    {
                        IncrementRows();
                    }else if(Input2.GamePad0.Left.Press)
                    {
                        DecrementRows();
                    }
                    break;
                case 1:
                    if (Input2.GamePad0.Right.Press)
                    {
                        IncremementColoumns();
                    }
                    else if (Input2.GamePad0.Left.Press)
                    {
                        DecremementColoumns();
                    }
                    break;
            }

            // Triangle leaves for the main menu like the home button does, whichever entry is
            // highlighted.
            if(Input2.GamePad0.Triangle.Press)
            {
                Director.Instance.ReplaceScene(new MainMenuWorld());
            }
        }
    }
}
