using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using DimensionC.Support;
using DimensionC.Entity;

namespace DimensionC.AssetGetter
{
	/// <summary>
	/// This class holds all the levels to be used in the game
	/// </summary>
	public static class LevelGetter
	{
		/// <summary>
		/// The number of parts the level files are read in
		/// </summary>
		public const int NUMBER_OF_PARTS = 5;

        /// <summary>
        /// An array that holds the deserialized level data.
        /// </summary>
        private static List<LevelData> gameLevels = new List<LevelData>();
		
		/// <summary>
		/// The list of user created levels
		/// </summary>
		private static List<LevelData> userLevels = new List<LevelData>();
        /// <summary>
		/// The file paths of the user created levels
		/// </summary>
		private static List<string> userLevelNames = new List<string>();

        /// <summary>
        /// The number of levels read per iteration
        /// </summary>
        private static int chunkOfLevels;

        /// <summary>
        /// The number of level files
        /// </summary>
        private static int numberOfLevels;

        /// <summary>
        /// The current number of user levels read
        /// </summary>
        private static int userLevelIndexNumber;

		/// <summary>
		/// Gets or sets the user level number.
		/// </summary>
		/// <value>
		/// The user level number.
		/// </value>
		public static int UserLevelIndexNumber 
		{
			get
			{
				return userLevelIndexNumber;
			}
			set
			{
				userLevelIndexNumber = value;
			}
		}

		/// <summary>
		/// Gets the user level names.
		/// </summary>
		/// <value>
		/// The user level names.
		/// </value>
		public static List<string> UserLevelNames
		{
			get
			{
				return userLevelNames;
			}
		}

		/// <summary>
		/// Intializes the level dictionary.
		/// </summary>
		public static void Intialize ()
		{	
			// Set the number of levels to read per iteration
			numberOfLevels = Directory.GetFiles ("/Application/assets/levels/").Length;
			chunkOfLevels = numberOfLevels / NUMBER_OF_PARTS;
		}
	
		/// <summary>
		/// Intializes the level dictionary.
		/// </summary>
		public static void IntializeByParts (int number)
		{
			// Read and deserialize the xml files
			Console.WriteLine ("Loading Game Levels from " + (number * chunkOfLevels) + "...");

			// Part n reads Level(n*chunk+1) up to Level(n*chunk+chunk). With 23 files, chunk is
			// 23/5 = 4, so parts 0 to 3 load levels 1 to 16, and the last part reads the rest.
			int lastLevel = (number == NUMBER_OF_PARTS - 1) ? numberOfLevels : (number * chunkOfLevels) + chunkOfLevels;
			for (int count = (number * chunkOfLevels); count < lastLevel; count++)
			{
				// Read the xml file
				FileStream levelFile = File.OpenRead ("/Application/assets/levels/Level" + (count + 1) + ".xml");

				// Deserialze the level data
				XmlSerializer xmlReader = new XmlSerializer (typeof(LevelData));
				
				// The stream is not closed if Deserialize throws.
				LevelData levData = xmlReader.Deserialize (levelFile) as LevelData;
				
				// Add it into the dictionary
				gameLevels.Add (levData);

				// Close the file stream
				levelFile.Close ();
			}

			// The last part also reads the user levels saved in earlier runs, under the paths
			// AddUserLevel writes them to.
			if (number == NUMBER_OF_PARTS - 1 && Directory.Exists ("/Documents/UserLevels/"))
			{
				string[] userLevelFiles = Directory.GetFiles ("/Documents/UserLevels/");
				Array.Sort (userLevelFiles, StringComparer.Ordinal);
				foreach (string levelPath in userLevelFiles)
				{
					FileStream levelFile = File.OpenRead (levelPath);
					userLevels.Add (new XmlSerializer (typeof(LevelData)).Deserialize (levelFile) as LevelData);
					userLevelNames.Add (levelPath);
					levelFile.Close ();
				}
			}
		}

        /// <summary>
        /// Gets the level.
        /// </summary>
        /// <returns>
        /// The level.
        /// </returns>
        /// <param name='levelNumber'>
        /// Level number.
        /// </param>
        public static LevelData GetLevel (int levelNumber)
        {
            // The index starts at 0, while the file names start at Level1.
            return gameLevels[levelNumber];
        }
		
		/// <summary>
		/// Gets the levels number.
		/// </summary>
		/// <returns>
		/// The levels number.
		/// </returns>
		public static int GetLevelsNumber ()
		{
			return gameLevels.Count;
		}
		
		/// <summary>
		/// Gets the user level path.
		/// </summary>
		/// <returns>
		/// The user level path.
		/// </returns>
		public static string GetUserLevelPath ()
		{
			// Check if the documents folder exists
			if (!Directory.Exists ("/Documents/UserLevels/"))
			{
				// Create the folder
				Directory.CreateDirectory ("/Documents/UserLevels/");
			}
			
			// With UserLevelIndexNumber 2 this gives "/Documents/UserLevels/UserLevel 2.xml".
			return "/Documents/UserLevels/UserLevel " + UserLevelIndexNumber + ".xml";
		}

		/// <summary>
		/// Adds the user level.
		/// </summary>
		/// <param name='levelPath'>
		/// Level path.
		/// </param>
		/// <param name='levelData'>
		/// Level data.
		/// </param>
		public static void AddUserLevel (string levelPath, LevelData levelData)
		{
			// Check if a user level has already has been created for it
			if (userLevelNames.Contains (levelPath))
			{
				// Get the old user level and replace it with the new one
				int index = userLevelNames.IndexOf (levelPath);
				
				// userLevels and userLevelNames are parallel lists, so the same index must be
				// removed from both.
				userLevels.RemoveAt (index);
				userLevelNames.RemoveAt (index);
			}
			
			// Add the level into the user levels
			userLevelNames.Add (levelPath);
			// The replaced level moves to the end of the list, so its index changes.
			userLevels.Add (levelData);
			
			// If the user hasnt beaten the level, make it locked
			if (!Global.UserPassedLevel.ContainsKey (levelPath))
				Global.UserPassedLevel.Add (levelPath, false);
			
			// Save this user level
			XmlSerializer xmlWriter = new XmlSerializer (typeof(LevelData));
			
			// FileMode.Create overwrites an existing file with the same path.
			FileStream fileStream = new FileStream (levelPath, FileMode.Create); 
			
			xmlWriter.Serialize (fileStream, levelData);
			
			fileStream.Close();
		}
		
		/// <summary>
		/// Gets a user level.
		/// </summary>
		/// <returns>
		/// The user level.
		/// </returns>
		/// <param name='levelNumber'>
		/// Level number.
		/// </param>
		public static LevelData GetUserLevel (int levelNumber)
		{
			return userLevels[levelNumber];
		}
		
		/// <summary>
		/// Deletes a user level.
		/// </summary>
		/// <param name='levelNumber'>
		/// Level number
		/// </param>
		public static void DeleteUserLevel (int levelNumber)
		{
			// Delete the actual level
			File.Delete (userLevelNames[levelNumber]);
			
			// Get rid of the entries in the dictionaries
			userLevelNames.RemoveAt (levelNumber);
			// The file is deleted first, so if that throws, both lists stay unchanged.
			userLevels.RemoveAt (levelNumber);
		}
		
		/// <summary>
		/// Gets the user level number.
		/// </summary>
		/// <returns>
		/// The user level number.
		/// </returns>
		public static int GetUserLevelsNumber ()
		{
			return userLevels.Count;
		}
		
		/// <summary>
		/// Gets the user level name.
		/// </summary>
		/// <returns>
		/// The user level name.
		/// </returns>
		/// <param name='levelNumber'>
		/// Level number.
		/// </param>
		public static string GetUserLevelName (int levelNumber)
		{
			// With "/Documents/UserLevels/UserLevel 2.xml" this gives "UserLevel 2"; the 4 removes
			// ".xml".
			if (userLevelNames.Count > 0)
				return userLevelNames[levelNumber].Substring ("/Documents/UserLevels/".Length, userLevelNames[levelNumber].Length - "/Documents/UserLevels/".Length - 4);
			else
				return "No Levels";
		}
	}
}
