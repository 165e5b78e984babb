/*
 * Builds the credits screen as a tree of text labels: a centered "CREDITS" heading, then one
 * column per credits-data column, each listing job titles with their author names stacked below.
 * Font sizes are chosen from the screen width, and every label is positioned relative to the
 * entity, which sits 40 units under the top of the screen, so rows placed at negative Y fall
 * further down. All layout happens once in the constructor; Update only defers to the base class.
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
using DimensionC.Support;
using Math = System.Math;

namespace DimensionC.Entity.UI
{
	public class CreditsEntity : BaseEntity
	{
        private Text creditsNameText;

		public CreditsEntity(float upperMenuSize, float lowerMenuSize)
		{
			//Set Position
            Position = new Vector2(0, Global.ScreenSize.Y - 40);

            //Getting the right font sizes
            List<FontSize> fontSizes = new List<FontSize>{FontSize.Medium, FontSize.Small, FontSize.VerySmall};

            // Index 0 is the heading font, 1 the author names and 2 the job titles. Widths over
            // 1000 step every size up, widths under 900 drop names and titles to VerySmall, and
            // widths from 900 to 1000 keep the Medium/Small/VerySmall defaults.
            if(Global.ScreenSize.X > 1000)
            {
                fontSizes[0] = FontSize.Large;
                fontSizes[1] = FontSize.Medium;
                fontSizes[2] = FontSize.Small;
            }
            else if(Global.ScreenSize.X < 900)
            {
                fontSizes[0] = FontSize.Medium;
                fontSizes[1] = FontSize.VerySmall;
                fontSizes[2] = FontSize.VerySmall;
            }
            //Credits Name
            creditsNameText = new Text("CREDITS", FontGetter.GetFont(fontSizes[0]));
            creditsNameText.CenterOO();
            creditsNameText.Position = new Vector2(Global.ScreenSize.X / 2, 0);

            AddChild(creditsNameText);

            //Build the menu

            CreditsData credits = DataGetter.GetCredits();

            // Column spacing is the screen width shared among the columns, capped at 200; with a
            // width of 960 and 3 columns it is min(200, 320) = 200.
            float separationLength = Math.Min(200, Global.ScreenSize.X / credits.Coloumns.Count);

            // Centers the set of columns: with 3 columns and spacing 200, the first sits 200 left
            // of center and the last 200 right of it.
            Vector2 startPoint = new Vector2(Global.ScreenSize.X / 2 - (credits.Coloumns.Count - 1) * separationLength / 2, 0);

            for(int i = 0; i < credits.Coloumns.Count; i++)
            {
                float jumpDist = Math.Max(30, (Global.ScreenSize.Y - creditsNameText.Height) / (credits.Coloumns[i].Coloumn.Count + 1));

                // Each column restarts 20 units below the heading line, and curHeight only ever
                // decreases from here.
                float curHeight = -20;
                for(int j = 0; j < credits.Coloumns[i].Coloumn.Count; j++)
                {
                    // Before each title the cursor drops half a title height plus a 20-unit gap,
                    // and after it another half height, so the centered label fits exactly between
                    // the two steps.
                    curHeight -= FontGetter.GetFontSize(fontSizes[2]) / 2f + 20;
                    Text jobName = new Text(credits.Coloumns[i].Coloumn[j].JobTitle, FontGetter.GetFont(fontSizes[2]));
                    jobName.CenterOO();
                    jobName.Position = startPoint.Add(new Vector2(i * separationLength, curHeight));
                    AddChild(jobName);

                    curHeight -= FontGetter.GetFontSize(fontSizes[2]) / 2f;
                    foreach(string name in credits.Coloumns[i].Coloumn[j].JobAuthors)
                    {
                        // Each author name likewise takes half its font height before and after
                        // placement, so names stack edge to edge under their title.
                        curHeight -= FontGetter.GetFontSize(fontSizes[1]) / 2f;
                        Text jobAuthor = new Text(name, FontGetter.GetFont(fontSizes[1]));
                        jobAuthor.CenterOO();
                        jobAuthor.Position = new Vector2(jobName.Position.X, curHeight);
                        AddChild(jobAuthor);

                        curHeight -= FontGetter.GetFontSize(fontSizes[1]) / 2f;
                    }
                }
            }

            layer = LayerConstant.HUD_LAYER;
		}

        public override void Update(float dt)
        {
            base.Update(dt);
        }
	}
}
