/*
 * Holds tutorial overlay records for XML serialization: each record gives a level number, a grid
 * cell, a sprite origin and an image name, and LevelsTutorial wraps the list of them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DimensionC;
using DimensionC.Entity.UI;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;

namespace DimensionC
{
    [Serializable]
    public class TutorialData
    {
        public int LevelNumber{get;set;}
        /// <summary>
        /// Pivot that TutorialImage passes to CenterSprite.
        /// </summary>
        public Vector2 Origin{get;set;}
        public Vector2i Position{get;set;}
        public string ImageName{get;set;}

        public TutorialData()
        {
            // -1 marks a record that has not been assigned a level.
            LevelNumber = -1;
            Origin = new Vector2();
            Position = new Vector2i();
            ImageName = "";
        }
    }

    [Serializable]
    public class LevelsTutorial
    {
        public List<TutorialData> Tutorials{get; set;}
        public LevelsTutorial()
        {
            Tutorials = new List<TutorialData>();
        }
    }
}
