/*
 * Holds game-wide static state: screen scaling, a shared random generator, menu sounds and story
 * and user-level progress. Initialize needs a ready Director, and GameDataIntialize must run
 * before LoadGame, since loading only overwrites entries in the collections it builds. SaveGame
 * and LoadGame move progress to and from an XML file through SaveData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.GameEngine2D;
using System.Xml.Serialization;
using DimensionC.AssetGetter;

namespace DimensionC.Support
{
	public static class Global
	{
		/// <summary>
		/// Tile spacing: TileEntity places tile column n at n * 50 plus the grid's ZeroShift.X, so
		/// column 3 starts 150 units past the shift.
		/// </summary>
		public const int TILE_SIZE = 50;

		public const float MENU_MAX_ALPHA = 1.0f;
		
		public const string SAVE_FILE_NAME = "/Documents/gameSave.xml";
		
		private static Vector2 screenSize;
		
		private static Vector2 conversionRate;
		
		private static Random randomObject;

		
		public static SoundPlayer menuMoveSound;
		
		public static SoundPlayer menuBackSound;
		
		public static SoundPlayer menuConfirmSound;
		
		public static List<SoundPlayer> destroySounds;
		

		#region Getter and Setter
		public static int CurrentStoryLevel { get; set; }
		
		public static int UnlockedStoryLevel { get; set; }
		
		public static List<int> StoryMoves { get; set; }

		public static int CurrentUserLevel { get; set; }
		
		public static Dictionary<string, bool> UserPassedLevel { get; set; }
		
		public static Vector2 ScreenSize
		{ 
			get
			{
				return screenSize; 
			}
		}
		
		public static Vector2 ConversionRate
		{
			get
			{
				return conversionRate;
			}
		}
		#endregion
		
		#region Intialization methods
		public static void Initialize()
		{
			screenSize = new Vector2();
			screenSize.X = Director.Instance.GL.Context.Screen.Width;
			screenSize.Y = Director.Instance.GL.Context.Screen.Height;
			
			// Scale from a 960 by 544 reference layout to the real screen; a 1920 by 1088 screen
			// gives (2, 2).
			conversionRate = new Vector2( screenSize.X / 960, screenSize.Y / 544);
			
			randomObject = new Random(DateTime.Now.Millisecond);
			
			Director.Instance.GL.Context.SetClearColor(new Vector4(0,0,0,1));
		}
		
		public static void GameDataIntialize()
		{
			CurrentStoryLevel = 0;
			CurrentUserLevel = 0;
			UnlockedStoryLevel = 1;
			
			UserPassedLevel = new Dictionary<string, bool>();
			foreach( string s in LevelGetter.UserLevelNames)
			{
				UserPassedLevel.Add( s, false);
			}
			
			// One entry per story level, with -1 marking a level that has no recorded move count;
			// GetStars gives such a level one star.
			StoryMoves = new List<int>();
			for (int i = 0; i < LevelGetter.GetLevelsNumber(); i++)
			{
				StoryMoves.Add(-1);
			}
		}
		
        public static int GetStars(int levelNumber, int numberOfMoves)
        {
            // Starts at one star and upgrades when the move count is at or below each DataGetter
            // threshold; with 10 for two stars and 7 for three, 8 moves gives 2 and 6 gives 3.
            int stars = 1;
            if (numberOfMoves != -1)
            {
                if (numberOfMoves <= DataGetter.NumberOfMoves(levelNumber, 2))
                {
                    stars = 2;
                }
                if (numberOfMoves <= DataGetter.NumberOfMoves(levelNumber, 3))
                {
                    stars = 3;
                }
            }
            return stars;
        }
		#endregion
		
		#region Save and Load Game methods
		public static void SaveGame()
		{
			SaveData data = new SaveData();
			// Only the unlocked level is written; LoadGame derives CurrentStoryLevel from it.
			data.CurrentLevel = UnlockedStoryLevel;
			
			foreach( KeyValuePair<string, bool> pair in UserPassedLevel)
			{
				data.UserLevelPassed.Add( new UserLevelData(pair.Key, pair.Value));
			}
			
			foreach( int i in StoryMoves)
			{
				data.StoryMoves.Add( i);
			}
			
			// FileMode.Create replaces any earlier save file.
			using (FileStream ws = new FileStream(SAVE_FILE_NAME, FileMode.Create))
			{
				XmlSerializer xs = new XmlSerializer(typeof(SaveData));
				xs.Serialize(ws, data);
			}
		}
		
		public static void LoadGame()
		{
			if( File.Exists( SAVE_FILE_NAME))
			{
				FileStream fs = File.Open( SAVE_FILE_NAME, FileMode.Open, FileAccess.Read);
				
				XmlSerializer xs = new XmlSerializer( typeof( SaveData));
				
				SaveData data = xs.Deserialize( fs) as SaveData;
				UnlockedStoryLevel = data.CurrentLevel;
				// A saved CurrentLevel of 3 resumes at CurrentStoryLevel 2.
				CurrentStoryLevel = UnlockedStoryLevel - 1;
				
				foreach( UserLevelData d in data.UserLevelPassed)
				{
					// Saved names not in the current user-level list are skipped, and levels
					// missing from the save keep their defaults.
					if( UserPassedLevel.ContainsKey( d.LevelName))
					{
						UserPassedLevel[ d.LevelName] = d.LevelPassed;
					}
				}
				
				for (int i = 0; i < data.StoryMoves.Count; i++)
				{
					// Saved move counts past the current number of story levels are dropped.
					if( i < StoryMoves.Count)
					{
						StoryMoves[i] = data.StoryMoves[i];
					}
				}
				
				fs.Close();
			}
		}
		
		public static void DeleteSaveGame()
		{
			if( File.Exists( SAVE_FILE_NAME))
			{
				File.Delete( SAVE_FILE_NAME);
			}
			
			// Resets in-memory progress too, so play continues as if no save existed.
			GameDataIntialize();
		}
		#endregion
		
		#region Getter methods
		public static Vector2 GetScale(int yTile, Vector2 normalScale)
		{
			return new Vector2(0,0);
		}
		
		public static int GetRandom(int max)
		{
			return randomObject.Next( max);
		}
		
		public static float GetRandom()
		{
			return (float)randomObject.NextDouble();
		}
		
		public static int GetLayer( int yTile, int normalLayer)
		{
			return 0;
		}
		
		public static Vector2 GetPosition(int xTile, int yTile, GridEntity grid)
		{
			return new Vector2(0,0);
		}
		
		#endregion
	}
}
