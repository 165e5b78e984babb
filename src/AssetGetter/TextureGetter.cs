/*
 * Loads every texture the game uses into one static dictionary keyed by the lowercased path
 * relative to the graphics folder, and answers lookups from it. Intialize only chooses a
 * resolution name from the screen width. IntializeByParts is then called with part numbers 0 to 5,
 * each filling one group of textures, so loading can be spread across several calls. Each part
 * must run only once, because Dictionary.Add throws when a key is already present. GetTexture
 * reads from the filled dictionary, while GetBackgroundTexture bypasses it and loads straight from
 * disk.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using DimensionC.Support;

namespace DimensionC.AssetGetter
{
	/// <summary>
	/// This class holds all the textures to be used in the game
	/// </summary>
	public static class TextureGetter
	{
		/// <summary>
		/// The number of parts the textures are read in
		/// </summary>
		public const int NUMBER_OF_PARTS = 6;
		
		/// <summary>
		/// The texture dictionary.
		/// </summary>
		private static Dictionary <string, TextureInfo> textureDictionary = new Dictionary <string, TextureInfo> ();
		
		/// <summary>
		/// The number of backgrounds
		/// </summary>
		private static int numberOfBackgrounds = 5;
		
		/// <summary>
		/// The name of the resolution
		/// </summary>
		private static string resolutionName;
		
		/// <summary>
		/// Gets the name of the resolution.
		/// </summary>
		/// <value>
		/// The name of the resolution.
		/// </value>
		public static string ResolutionName
		{
			get
			{
				return resolutionName;
			}
		}
		
		/// <summary>
		/// Intialize this instance.
		/// </summary>
		public static void Intialize ()
		{
			// Reads Global.ScreenSize, so the global graphics state must already be initialized. A
			// width above 1000 gives "1130" and one below 900 gives "800". A width from 900 to
			// 1000 inclusive keeps "960"; for example, 960 stays "960".
			resolutionName = "960";
			
			if (Global.ScreenSize.X > 1000)
			{
				resolutionName = "1130";
			}
			else if (Global.ScreenSize.X < 900)
			{
				resolutionName = "800";
			}
		}
		
		/// <summary>
		/// Intializes the texture chunk.
		/// </summary>
		/// <param name='number'>
		/// Number.
		/// </param>
		public static void IntializeByParts (int number)
		{	
			// A part number outside 0 to 5 matches no case and loads nothing.
			switch (number)
			{
			case 0:
				// Read and Dynamically find ui art based on names
				Console.WriteLine ("Loading UI Art...");
				
				foreach (string spriteName in Directory.GetFiles ("/Application/assets/graphics/ui"))
				{
					// Each full path from GetFiles has the "/Application/assets/graphics/" prefix
					// cut off and is lowercased. For example,
					// "/Application/assets/graphics/ui/Menu.png" is stored as "ui/menu.png", the
					// form GetTexture expects.
					textureDictionary.Add (spriteName.Substring ("/Application/assets/graphics/".Length).ToLower (), new TextureInfo (spriteName));
					
					Console.WriteLine ("Loading Texture: " + spriteName.Substring ("/Application/assets/graphics/".Length));
				}
				break;
			
			// Unlike the folder scans, this part opens a fixed list of files and writes their keys
			// by hand. Each key must equal the lowercased relative path for GetTexture to find it.
			case 1:
				// Read and Dynamically find ui tiles
				Console.WriteLine ("Loading UI TileSheets...");
				
				// Read the game ui elements
				Texture2D uiUndo = new Texture2D ("/Application/assets/graphics/uiTileObjects/uiUndo.png", false);
				// The Vector2i gives the tile grid as columns by rows, so each of these button
				// sheets is split into two side-by-side frames.
				TextureInfo uiUndoTileSheet = new TextureInfo (uiUndo, new Vector2i (2, 1));
				
				textureDictionary.Add ("uitileobjects/uiundo.png", uiUndoTileSheet);
				
				Texture2D uiHome = new Texture2D ("/Application/assets/graphics/uiTileObjects/uiHome.png", false);
				TextureInfo uiHomeTileSheet = new TextureInfo (uiHome, new Vector2i (2, 1));
				
				textureDictionary.Add ("uitileobjects/uihome.png", uiHomeTileSheet);
				
				Texture2D uiReset = new Texture2D ("/Application/assets/graphics/uiTileObjects/uiReset.png", false);
				TextureInfo uiResetTileSheet = new TextureInfo (uiReset, new Vector2i (2, 1));
				
				textureDictionary.Add ("uitileobjects/uireset.png", uiResetTileSheet);
				
				Texture2D uiSave = new Texture2D ("/Application/assets/graphics/uiTileObjects/uiSave.png", false);
				TextureInfo uiSaveTileSheet = new TextureInfo (uiSave, new Vector2i (2, 1));
				
				textureDictionary.Add ("uitileobjects/uisave.png", uiSaveTileSheet);
				
				Texture2D uiPlay = new Texture2D ("/Application/assets/graphics/uiTileObjects/uiPlay.png", false);
				TextureInfo uiPlayTileSheet = new TextureInfo (uiPlay, new Vector2i (2, 1));
				
				textureDictionary.Add ("uitileobjects/uiplay.png", uiPlayTileSheet);
				
				Texture2D uiPause = new Texture2D ("/Application/assets/graphics/uiTileObjects/uiPause.png", false);
				TextureInfo uiPauseTileSheet = new TextureInfo (uiPause, new Vector2i (2, 1));
				
				textureDictionary.Add ("uitileobjects/uipause.png", uiPauseTileSheet);
				
				Texture2D uiRight = new Texture2D ("/Application/assets/graphics/uiTileObjects/uiRight.png", false);
				TextureInfo uiRightTileSheet = new TextureInfo (uiRight, new Vector2i (2, 1));
				
				textureDictionary.Add ("uitileobjects/uiright.png", uiRightTileSheet);
				
				Texture2D uiLeft = new Texture2D ("/Application/assets/graphics/uiTileObjects/uiLeft.png", false);
				TextureInfo uiLeftTileSheet = new TextureInfo (uiLeft, new Vector2i (2, 1));
				
				textureDictionary.Add ("uitileobjects/uileft.png", uiLeftTileSheet);
				
				Texture2D uiClose = new Texture2D ("/Application/assets/graphics/uiTileObjects/uiClose.png", false);
				TextureInfo uiCloseTileSheet = new TextureInfo (uiClose, new Vector2i (2, 1));
				
				textureDictionary.Add ("uitileobjects/uiclose.png", uiCloseTileSheet);
				
				Texture2D uiLevels = new Texture2D ("/Application/assets/graphics/uiTileObjects/uiLevels.png", false);
				TextureInfo uiLevelsTileSheet = new TextureInfo (uiLevels, new Vector2i (2, 1));
				
				textureDictionary.Add ("uitileobjects/uilevels.png", uiLevelsTileSheet);
				
				Texture2D uiStarOne = new Texture2D ("/Application/assets/graphics/uiTileObjects/uiStarOne.png", false);
				TextureInfo uiStarOneTileSheet = new TextureInfo (uiStarOne, new Vector2i (2, 1));
				
				textureDictionary.Add ("uitileobjects/uistarone.png", uiStarOneTileSheet);
				
				Texture2D uiStarTwo = new Texture2D ("/Application/assets/graphics/uiTileObjects/uiStarTwo.png", false);
				TextureInfo uiStarTwoTileSheet = new TextureInfo (uiStarTwo, new Vector2i (2, 1));
				
				textureDictionary.Add ("uitileobjects/uistartwo.png", uiStarTwoTileSheet);
				
				Texture2D uiStarThree = new Texture2D ("/Application/assets/graphics/uiTileObjects/uiStarThree.png", false);
				TextureInfo uiStarThreeTileSheet = new TextureInfo (uiStarThree, new Vector2i (2, 1));
				
				textureDictionary.Add ("uitileobjects/uistarthree.png", uiStarThreeTileSheet);
				
				Texture2D uiPath = new Texture2D ("/Application/assets/graphics/uiTileObjects/uiPath.png", false);
				TextureInfo uiPathTileSheet = new TextureInfo (uiPath, new Vector2i (2, 1));
				
				textureDictionary.Add ("uitileobjects/uipath.png", uiPathTileSheet);
				
				// Read the game ui elements on the level select screen
				Texture2D levelsBack = new Texture2D ("/Application/assets/graphics/uiTileObjects/levelsBack.png", false);
				// The tile count is derived from the pixel size using 70-pixel cells. A 280 by 140
				// sheet gives 4 by 2 tiles, and integer division drops any leftover pixels.
				TextureInfo levelsBackTileSheet = new TextureInfo (levelsBack, new Vector2i (levelsBack.Width / 70,
				                                                                             levelsBack.Height / 70));
				
				textureDictionary.Add ("uitileobjects/levelsback.png", levelsBackTileSheet);
				
				Texture2D levelsLocks = new Texture2D ("/Application/assets/graphics/uiTileObjects/levelsLocks.png", false);
				TextureInfo levelsLocksTileSheet = new TextureInfo (levelsLocks, new Vector2i (levelsLocks.Width / 70,
				                                                                               levelsLocks.Height / 70));
				
				textureDictionary.Add ("uitileobjects/levelslocks.png", levelsLocksTileSheet);
				
				Texture2D levelsNumber = new Texture2D ("/Application/assets/graphics/uiTileObjects/levelsNumber.png", false);
				// The cells here are 20 pixels wide and 25 high. A 200 by 50 sheet would give 10
				// by 2 tiles.
				TextureInfo levelsNumberTileSheet = new TextureInfo (levelsNumber, new Vector2i (levelsNumber.Width / 20,
				                                                                                 levelsNumber.Height / 25));
				
				textureDictionary.Add ("uitileobjects/levelsnumber.png", levelsNumberTileSheet);
				
				Texture2D levelsStars = new Texture2D ("/Application/assets/graphics/uiTileObjects/levelsStars.png", false);
				// The cells here are 61 by 31 pixels. A 183 by 31 sheet gives 3 by 1 tiles.
				TextureInfo levelsStarsTileSheet = new TextureInfo (levelsStars, new Vector2i (levelsStars.Width / 61,
				                                                                               levelsStars.Height / 31));
				
				textureDictionary.Add ("uitileobjects/levelsstars.png", levelsStarsTileSheet);
				break;
			
			case 2:
				Console.WriteLine ("Loading In Game Art...");
				
				// Read and Dynamically find game art based on names
				foreach (string staticName in Directory.GetFiles ("/Application/assets/graphics/gameObjects"))
				{
					// The key scheme matches the UI art, so these keys begin with "gameobjects/".
					textureDictionary.Add (staticName.Substring ("/Application/assets/graphics/".Length).ToLower (), new TextureInfo (staticName));
					
					Console.WriteLine ("Loading Texture: " + staticName.Substring ("/Application/assets/graphics/".Length));
				}
				break;
			
			case 3:
				// Read and Dynamically find the tutorial arts
				Console.WriteLine ("Loading Tutorial Art...");
				
				foreach (string tutorialName in Directory.GetFiles ("/Application/assets/graphics/tutorial"))
				{
					// Keys here begin with "tutorial/".
					textureDictionary.Add (tutorialName.Substring ("/Application/assets/graphics/".Length).ToLower (), new TextureInfo (tutorialName));
					
					Console.WriteLine ("Loading Texture: " + tutorialName.Substring ("/Application/assets/graphics/".Length));
				}
				break;
			
			case 4:
				// Read and Dynamically find the animate background
				Console.WriteLine ("Loading Animated Backgrounds...");
				
				foreach (string animateBackgroundName in Directory.GetFiles ("/Application/assets/graphics/animateBackgrounds"))
				{
					// Keys here begin with "animatebackgrounds/", all lowercase, even though the
					// folder name is mixed case.
					textureDictionary.Add (animateBackgroundName.Substring ("/Application/assets/graphics/".Length).ToLower (), new TextureInfo (animateBackgroundName));
					
					Console.WriteLine ("Loading Texture: " + animateBackgroundName.Substring ("/Application/assets/graphics/".Length));
				}
				break;
				
			case 5:
				// Read the in game tile sheets
				Console.WriteLine ("Loading In Game TileSheets...");
				
				// Read the game tile sheets
				Texture2D tilesSheet = new Texture2D ("/Application/assets/graphics/tileObjects/Tiles.png", false);
				// The grid uses 50-pixel cells. A 500 by 100 sheet gives 10 by 2 tiles.
				TextureInfo tilesTileSheet = new TextureInfo (tilesSheet, new Vector2i (tilesSheet.Width / 50, tilesSheet.Height / 50));
				
				textureDictionary.Add ("tileobjects/tiles.png", tilesTileSheet);
				
				Texture2D toggleEffectSheet = new Texture2D ("/Application/assets/graphics/tileObjects/ToggleGlow.png", false);
				// This sheet uses the same 50-pixel cells, so its frames line up with the tiles
				// sheet.
				TextureInfo toggleEffectTileSheet = new TextureInfo (toggleEffectSheet, new Vector2i (toggleEffectSheet.Width / 50, toggleEffectSheet.Height / 50));
				
				textureDictionary.Add ("tileobjects/toggleglow.png", toggleEffectTileSheet);
				
				Texture2D playerSheet = new Texture2D ("/Application/assets/graphics/tileObjects/playerSheet.png", false);
				// This grid is fixed at 22 columns by 10 rows whatever the image size, so each
				// frame is the image width over 22 by the height over 10.
				TextureInfo playerTileSheet = new TextureInfo (playerSheet, new Vector2i (22, 10));
				
				textureDictionary.Add ("tileobjects/playersheet.png", playerTileSheet);
				break;
			}
		}

		/// <summary>
		/// How many chapters in the game
		/// </summary>
		/// <returns>
		/// The backgrounds.
		/// </returns>
		public static int NumberOfBackgrounds ()
		{
			// The value is the field's fixed initial 5 and is not derived from any loaded file.
			return numberOfBackgrounds;
		}

		/// <summary>
		/// Gets the texture.
		/// </summary>
		/// <returns>
		/// The texture.
		/// </returns>
		/// <param name='name'>
		/// Texture name.
		/// </param>
		public static TextureInfo GetTexture (string name)
		{
			// The name is lowercased before lookup, so "UI/Menu.png" and "ui/menu.png" find the
			// same entry. A name that no part has loaded throws KeyNotFoundException, as does any
			// lookup made before the part that adds it has run.
			return textureDictionary[name.ToLower ()];
		}

		/// <summary>
		/// Gets the background texture.
		/// </summary>
		/// <returns>
		/// The background texture.
		/// </returns>
		/// <param name='name'>
		/// Name.
		/// </param>
		public static TextureInfo GetBackgroundTexture (string name)
		{
			// A new TextureInfo is built from disk on every call and never stored in the
			// dictionary. The name is taken relative to the graphics folder with its case
			// unchanged.
			return new TextureInfo ("/Application/assets/graphics/" + name);
		}
	}
}
