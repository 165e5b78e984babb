/*
 * Serializable save-game records: the current level number, per-level pass flags keyed by level
 * name, and a list of integers for story moves. Each class has a parameterless constructor setting
 * empty or zero defaults, which XML serialization needs; UserLevelData also has a constructor
 * taking both values.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

namespace DimensionC.Support
{
	[Serializable]
	public class UserLevelData
	{
		public string LevelName {get;set;}
		public bool LevelPassed {get;set;}
		
		public UserLevelData ()
		{
            LevelName = "";
            LevelPassed = false;
		}

		public UserLevelData (string levelName, bool levelPassed)
		{
            LevelName = levelName;
            LevelPassed = levelPassed;
		}
	}

	[Serializable]
	public class SaveData
	{
		public int CurrentLevel {get;set;}
        public List<UserLevelData> UserLevelPassed {get;set;}
        public List<int> StoryMoves {get;set;}

		public SaveData ()
		{
            CurrentLevel = 0;
            UserLevelPassed = new List<UserLevelData>();
            StoryMoves = new List<int>();
		}
	}
}
