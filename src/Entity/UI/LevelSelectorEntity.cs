using System;
using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.HighLevel.GameEngine2D;
using DimensionC.AssetGetter;
using Sce.PlayStation.Core;
using DimensionC.Support;
using Sce.PlayStation.Core.Audio;

namespace DimensionC.Entity.UI
{
    public class LevelSelectorEntity : BaseEntity
    {
        /// <summary>
        /// Every cell position and touch conversion assumes this cell size.
        /// </summary>
        private const int LEVEL_SIZE = 70;										//controlled by assets. Practically will always be 70x70 pixels

        private SpriteTile currentSelectedTile;									//keeps track of the current selection


        /// <summary>
        /// There is one entry per cell, in level order. Row j of each block of ten sits at y =
        /// (4-j)*70, so the list repeats every five rows and UpdatePage reuses the first 50 entries
        /// for whatever page is shown.
        /// </summary>
        private List<Vector2> positionTiles;									//the back cells positions, which depend on the current page
        private List<SpriteTile> backTiles;										//a list of all of the back cells
        /// <summary>
        /// The index matches backTiles: each entry is a lock sprite for a locked level, or a number
        /// text with a star child for an open one.
        /// </summary>
        private List<Node> highTiles;											//a list of either star rankings or locked levels. Depends on if level was played
        private List<int> starsNumber;											//number of stars gotten from every level

        public List<Text> LevelTexts												
        {
            get { return levelTexts; }
            set { levelTexts = value; }
        }
        private List<Text> levelTexts = new List<Text>();

        private Text hintText;													//hint really giving away

        public int CurrentSelection
        {
            get { return currentSelection; }
            set { currentSelection = value; }
        }
        private int currentSelection;		    								//the current selected level

        /// <summary>
        /// Counts scrolled rows, not whole pages. Page p shows levels p*10 through p*10+49.
        /// </summary>
        public int CurrentPage {
            get { return currentPage; }
            set { currentPage = value; }
        }
        private int currentPage;												//the current page index
        private string unknownLevelSymbol;
        public bool EnableControls
        {
            get { return enableControls; }
            set { enableControls = value; }
        }
        private bool enableControls;											//controls are enabled when menu is transitioned

        public Action CrossFunction {
            get { return crossFunction; }
            set { crossFunction = value; }
        }
        private Action crossFunction;											//function attached when you press X

        public Action CircleFunction {
            get { return circleFunction; }
            set { circleFunction = value; }
        }
        private Action circleFunction;											//function attached when you press O

        public int MaxAllowedLevels {
            get { return maxAllowedLevels; }
            set { maxAllowedLevels = value; }
        }
        private int maxAllowedLevels;											//level limit

        private SoundPlayer moveSound;
        private SoundPlayer selectionSound;

        public string HintTextLabel {
            set {
                hintText.LabelText = value;
                hintText.Origin = new Vector2(hintText.Width / 2, hintText.Height);
            }
        }

        /*the constructor will be given
            1. the title of the level selector, almost always "LEVELS"
            2. the index of the level in which the user is currently at
            3. level limit
            4. symbol wished of unknown levels
            5. level stars
            6. hint*/
        public LevelSelectorEntity(string title, int startingLevel, int maxAllowedLevels, string unknownSymbol, List<int> levelStars, string hint="") {
            //variables set at start
            EnableControls = false;
            CurrentSelection = startingLevel;
            CurrentPage = GetCurrentPage(startingLevel);
            unknownLevelSymbol = unknownSymbol;
            MaxAllowedLevels = maxAllowedLevels;
            starsNumber = levelStars;
            //title
            Position = new Vector2(Global.ScreenSize.X / 2 - 350, Global.ScreenSize.Y / 2 - 178.5f);
            Text selectorTitle = new Text(title, FontGetter.GetFont(FontSize.Medium));
            selectorTitle.CenterOO();
            selectorTitle.Position = new Vector2(350, 350 + selectorTitle.Height / 2);
            AddChild(selectorTitle);

            //initialize the position tile list, it depends on and changes with page index
            positionTiles = new List<Vector2>();
            backTiles = new List<SpriteTile>();
            highTiles = new List<Node>();

            //for each level we need two cells, one setting the back cell and another depending on the state of the level
            /*in the case there are less than 50 levels, five rows are still created*/
            for (int j=0; j < Math.Max(5, FMath.Ceiling(MaxAllowedLevels/10.0f)); j++) {
                for (int i=0; i < 10; i++) {
                    // Level index counted from the bottom-left as 0, increasing left to right and
                    // then upward.
                    int index = j * 10 + i;
                    //in this case we are able to set the border cells
                    Vector2 newPosition = new Vector2(i*LEVEL_SIZE, (4-j)*LEVEL_SIZE);
                    positionTiles.Add(newPosition);
                    SpriteTile backTile = new SpriteTile(TextureGetter.GetTexture("uiTileObjects/levelsBack.png"));
                    backTile.Scale = backTile.TextureInfo.TileSizeInPixelsf;                         //this is done, so that all of our textures are 70x70 pixels. Rather than 1024x1024 pixels
                    // Each back cell picks a random plain variant from the first texture row. The
                    // second row holds the highlighted versions (see UpdateSelectorPosition).
                    backTile.TileIndex1D = Global.GetRandom(backTile.TextureInfo.NumTiles.X);
                    backTile.Position = positionTiles[positionTiles.Count - 1];
                    backTiles.Add(backTile);
                    AddChild(backTile);

                    //there is only 50 level cells in one page
                    if (index > 49) {
                        backTile.Visible = false;
                    }

                    //in case the index is at or above the maxAllowedLevels, the level is locked
                    if (index >= maxAllowedLevels) {
                        /*levels are locked. Therefore initialize lock sprite tile, set its scale, determine random symbol*/
                        SpriteTile highTile = new SpriteTile(TextureGetter.GetTexture("uiTileObjects/levelsLocks.png"));
                        highTile.Scale = highTile.TextureInfo.TileSizeInPixelsf;
                        highTile.TileIndex1D = Global.GetRandom(highTile.TextureInfo.NumTiles.X);
                        highTile.Position = new Vector2(backTile.Position.X, (4-j) * LEVEL_SIZE);
                        highTiles.Add(highTile);
                        AddChild(highTile);
                        if (index > 49) {
                            highTile.Visible = false;
                        }
                    } else {                                    //in this case since level is not locked we need to write the stars the player got in that level. For that, use textfont to write in text, then sprite tile containing the number of stars
                        SpriteTile starTile = new SpriteTile(TextureGetter.GetTexture("uiTileObjects/levelsStars.png"));
                        starTile.Scale = starTile.TextureInfo.TileSizeInPixelsf;
                        // levelStars must have at least maxAllowedLevels entries. Zero stars gives
                        // tile index -1, which is why the tile is hidden below.
                        starTile.TileIndex1D = starsNumber[index] - 1;
                        //if zero stars then hide
                        if (starsNumber[index] <= 0) {
                            starTile.Visible = false;
                        }
                        // This is relative to the number text, which is centred in its cell, so
                        // the stars sit near the cell's lower left.
                        starTile.Position = new Vector2(-35, -40);

                        TextureFont levelText = new TextureFont((index+1).ToString());
                        // The number is placed at the cell centre, which is why UpdatePage adds
                        // 35,35 only for unlocked levels.
                        levelText.Position = new Vector2(backTile.Position.X + 35, (4 - j) * LEVEL_SIZE + 35);
                        /*note that the stars have to be a child of the level cell otherwise their positions wont match*/
                        levelText.AddChild(starTile);
                        highTiles.Add(levelText);
                        AddChild(levelText);
                        if (index > 49) {
                            levelText.Visible = false;
                        }
                    }
                }  
            }

            //it is time to attach the cuurrentSelectedTile that points toward the current level
            currentSelectedTile = new SpriteTile(TextureGetter.GetTexture("ui/currentSelection.png"));
            currentSelectedTile.Scale = currentSelectedTile.TextureInfo.TileSizeInPixelsf;
            AddChild(currentSelectedTile);

            //lastly get the hint
            hintText = new Text(hint, FontGetter.GetFont(FontSize.VerySmall));
            hintText.Origin = new Vector2(hintText.Width / 2, hintText.Height);
            hintText.Position = new Vector2(350, -5);
            AddChild(hintText);

            UpdateSelectorPosition();

            //render everything on screen
            layer = LayerConstant.HUD_LAYER;

            moveSound = Global.menuMoveSound;
            selectionSound = Global.menuConfirmSound;
        }

        public override void OnExit()
        {
            base.OnExit();

            // Texture references are dropped on exit. The entity should not be updated again
            // afterwards.
            currentSelectedTile.TextureInfo = null;

            //release all of the memory using by the textures
            foreach(SpriteTile tile in backTiles)
            {
                tile.TextureInfo = null;
            }

            foreach(Node tile in highTiles)
            {
                foreach(Node child in tile.Children)
                {
                    if(child is SpriteBase)
                    {
                        (child as SpriteBase).TextureInfo = null;
                    }
                }
                tile.RemoveAllChildren(true);

                if(tile is SpriteBase)
                {
                    (tile as SpriteBase).TextureInfo = null;
                }
            }
        }

        private bool SameRow(int index1, int index2) {
            return Math.Floor(index1 / 10.0f) == Math.Floor(index2 / 10.0f);
        }

        private int RowBegining(int index) {
            return (int) Math.Floor(index / 10.0f) * 10;
        }

        private int RowEnding(int index) {
            if (RowBegining(index) + 9 < MaxAllowedLevels) {
                return RowBegining(index) + 9;
            } else {
                return MaxAllowedLevels - 1;
            }
        }

        private int GetRoundedMaxLevels() {
            return (int)(Math.Ceiling(MaxAllowedLevels / 10.0) * 10);
        }

        private int GetCurrentPage(int index) {
            if (index >= 50) {
                // Scrolls the minimum amount so the index lands in the top visible row. For
                // example, level 63 gives page 2, which shows levels 20 to 69.
                return (index / 10) - 4;
            } else {
                return 0;
            }
        }

        private bool InSamePage(int index) {
            // The upper bound is +49 and not +50, so the last visible cell counts as outside the
            // page.
            return index >= CurrentPage * 10 && index < CurrentPage * 10 + 49;
        }

        /*because of the shortening of the bottom row, it can cause the selector to be hovering over a empty cell. This determinds the top cell on the same page of the bottom row*/
        private int SamePositionBottomRow(int index) {
            // Goes to the same column in the highest row, then steps down ten at a time while that
            // cell is past the last level. For example, with 73 levels and index 5, 80+5-10=75
            // becomes 65.
            int newIndex = GetRoundedMaxLevels();
            newIndex += index - 10;
            while(newIndex > MaxAllowedLevels - 1) {
                newIndex -= 10;
            }
            return newIndex;
        }

        private int SamePositionTopRow(int index) {
            return index - RowBegining(index);
        }

        private void UpdateSelectorPosition() {
            //the position is set by getting the x and y tile indices, multpying by the cell size, and adjusting with the page value
            currentSelectedTile.Position = new Vector2((CurrentSelection % 10) * LEVEL_SIZE, (float)(4 - Math.Floor(CurrentSelection / 10.0)) * LEVEL_SIZE + CurrentPage * LEVEL_SIZE);
            //lights to indicate the currently selected level
            foreach(SpriteTile tile in backTiles ){
                //get rid of all the lights
                if (tile.TileIndex1D >= tile.TextureInfo.NumTiles.X) {
                    tile.TileIndex1D -= tile.TextureInfo.NumTiles.X;
                }
            }
            //highlight the correct one
            backTiles[CurrentSelection].TileIndex1D += backTiles[0].TextureInfo.NumTiles.X;
        }

        private void UpdatePage() {
            //get rid of all the cells
            for (int i = 0; i < backTiles.Count; i++) {
                backTiles[i].Visible = false;
                highTiles[i].Visible = false;
            }

            //go from 0 to 50
            int pageIndex = 0;
            // Needs backTiles to hold at least CurrentPage*10+50 cells, which the five-row minimum
            // and GetCurrentPage provide.
            for (int i = CurrentPage * 10; i < CurrentPage * 10 + 50; i++) {
                //turn on each cell to and set their position so its a square again
                backTiles[i].Visible = true;
                highTiles[i].Visible = true;
                backTiles[i].Position = positionTiles[pageIndex];
                highTiles[i].Position = positionTiles[pageIndex];

                //the stars or numbers which determine if they are locked or numbered, are centered instead of bottom left
                if (i < MaxAllowedLevels) {
                    highTiles[i].Position = highTiles[i].Position.Add(new Vector2(35, 35));
                }
                pageIndex++;
            }
        }

        /*under some situations, such as exceeding maxAllowedLevels with the x and y tile indexes, the selector is not correct, this fixes that*/
        public void CorrectSelector() {
            // Only an out-of-range selection is changed: it moves back one level, never below
            // zero, and the page is recalculated if the new level is off screen.
            if (CurrentSelection >= MaxAllowedLevels) {
                CurrentSelection -= 1;
                if (CurrentSelection < 0) {
                    CurrentSelection = 0;
                }
                if (!InSamePage(CurrentSelection)) {
                    CurrentPage = GetCurrentPage(CurrentSelection);
                }
            }
        }

        /*main controls of the Game sure, but this plays the selection sound when up, down, left, right, is pressed*/
        private void CheckControls() {
            int newSelection = CurrentSelection;
            //must check for touchscreen controls because in this menu, thats all that matters
            Vector2 touchPosition = Input2.Touch00.Pos;
            // Turns the touch position from the -1..1 range into screen pixels, then into
            // coordinates local to this entity.
            touchPosition = touchPosition.Add(new Vector2(1, 1));
            touchPosition = touchPosition.Multiply(Global.ScreenSize.Multiply(0.5f));
            touchPosition = touchPosition.Subtract(Position);
            Vector2 convertPosition = touchPosition.Multiply(1f / LEVEL_SIZE);

            // Touch row 0 is the top visible row, so (4 - row) turns it back into bottom-up level
            // order before the page offset is added.
            newSelection = (int) convertPosition.X + (4 - (int) convertPosition.Y) * 10 + CurrentPage* 10;
            if (newSelection >= 0 && newSelection < MaxAllowedLevels)
            {
                if (convertPosition.X >= 0 && convertPosition.Y >= 0 && convertPosition.X < 10 && convertPosition.Y < 5)
                {
                    if (Input2.Touch00.Down)
                    {
                        if (CurrentSelection != newSelection)
                        {
                            moveSound.Play();
                        }
                        CurrentSelection = newSelection;
                    }else if (Input2.Touch00.Release)
                    {
                        selectionSound.Play();
                        if (CrossFunction != null)
                        {
                            CrossFunction();
                        }
                    }
                }
            }
            newSelection = CurrentSelection;

            if (GameInput.Left() == GameInputButtonState.Pressed) {
                newSelection -= 1;
                // Moving left past the start of a row wraps to the row's last existing level.
                if (!SameRow(newSelection, CurrentSelection)) {
                    newSelection = RowEnding(CurrentSelection);
                }
            }
            if (GameInput.Right() == GameInputButtonState.Pressed) {
                newSelection += 1;
                // Moving right wraps to the row start, either at the end of a row or past the last
                // level.
                if (!SameRow(newSelection, CurrentSelection) || newSelection > MaxAllowedLevels - 1) {
                    newSelection = RowBegining(CurrentSelection);
                }
            }
            if (GameInput.Up() == GameInputButtonState.Pressed) {
                newSelection -= 10;
                // Moving up from the bottom row wraps to the highest existing level in the same
                // column.
                if (newSelection < 0) {
                    newSelection = SamePositionBottomRow(CurrentSelection);
                }
                if (!InSamePage(newSelection)) {
                    // Scrolls one row when possible. From page 0 it jumps straight to the page
                    // that shows the wrapped top-row target.
                    if (CurrentPage > 0) {
                        CurrentPage -= 1;
                    } else {
                        CurrentPage = GetCurrentPage(newSelection);
                    }
                }
            }
            if (GameInput.Down() == GameInputButtonState.Pressed) {
                newSelection += 10;
                if (newSelection > MaxAllowedLevels - 1) {
                    // Moving down past the last level wraps to the same column in the bottom row.
                    newSelection = SamePositionTopRow(CurrentSelection);
                }
                if (!InSamePage(newSelection)) {
                    CurrentPage = GetCurrentPage(newSelection);
                }
            }

            // The selection changes only to a valid level. The move sound plays only when the
            // selection actually changes.
            if (newSelection >= 0 && newSelection < MaxAllowedLevels) {
                /*instead of moving, play a sound effect*/
                if (CurrentSelection != newSelection) {
                    moveSound.Play();
                }
                CurrentSelection = newSelection;
            }

            if (Input2.GamePad0.Cross.Press) {
                if (CrossFunction != null) {
                    selectionSound.Play();
                    CrossFunction();
                }
            }
            if (Input2.GamePad0.Circle.Press) {
                if (CircleFunction != null) {
                    CircleFunction();
                }
            }
        }

        public override void Update(float dt) {
            base.Update(dt);
            UpdateSelectorPosition();
            UpdatePage();
            if (EnableControls) {
                CheckControls();
            }
        }
    }
}
