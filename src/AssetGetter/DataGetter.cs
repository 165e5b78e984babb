/*
 * Loads game text and scoring data from XML files under /Application/assets/data into static
 * fields, one file for each call to IntializeByParts, and answers lookups from those fields. The
 * getters read the fields directly, so each sees only parts already loaded. Parts 1, 2 and 3 must
 * be loaded before GetStory, NumberOfMoves and GetLevelTutorial run, because those methods
 * dereference their field.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using DimensionC.Support;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace DimensionC.AssetGetter
{
	public static class DataGetter
	{
		/// <summary>
		/// Matches the cases 0 to 3 handled in IntializeByParts.
		/// </summary>
		public const int NUMBER_OF_PARTS = 4;
		
		private static CreditsData creditsData;
		
		private static StoryData storyData;

		private static StarsData starsData;

		private static LevelsTutorial tutorialData;
		public static void Intialize ()
		{
		}

		/// <summary>
		/// Loads one data file per call, and a number outside 0 to 3 does nothing. The "as" cast
		/// leaves the field null if the deserialized object is not of the expected type.
		/// </summary>
		public static void IntializeByParts (int number)
		{
			switch (number) {
			case 0:
				Console.WriteLine ("Loading Credits Info...");
				FileStream creditsFile = File.OpenRead ("/Application/assets/data/CreditsData.xml");
				XmlSerializer creditsReader = new XmlSerializer (typeof(CreditsData));
				creditsData = creditsReader.Deserialize (creditsFile) as CreditsData;
				creditsFile.Close ();
				break;
			case 1:
				Console.WriteLine ("Loading Story Info...");
				FileStream storyFile = File.OpenRead ("/Application/assets/data/StoryData.xml");
				XmlSerializer storyReader = new XmlSerializer (typeof(StoryData));
				storyData = storyReader.Deserialize (storyFile) as StoryData;
				storyFile.Close ();

				// Runs once here, right after loading, so the stories GetStory returns already
				// carry its changes.
				storyData.UpdateNewLine ();
				break;
			case 2:
				Console.WriteLine ("Loading Stars Info...");
				FileStream starsFile = File.OpenRead ("/Application/assets/data/StarsData.xml");
				XmlSerializer starsReader = new XmlSerializer (typeof(StarsData));
				starsData = starsReader.Deserialize (starsFile) as StarsData;
				starsFile.Close ();
				break;
			case 3:
				Console.WriteLine ("Loading Tutorial Info...");
				FileStream tutorialFile = File.OpenRead ("/Application/assets/data/TutorialData.xml");
				XmlSerializer tutorialReader = new XmlSerializer (typeof(LevelsTutorial));
				tutorialData = tutorialReader.Deserialize (tutorialFile) as LevelsTutorial;
				tutorialFile.Close ();
				break;
			}
		}
		
		public static CreditsData GetCredits ()
		{
			return creditsData;
		}
		
		/// <summary>
		/// A linear search that returns the first entry whose LevelNumber matches, or null when
		/// none does.
		/// </summary>
		public static string GetStory (int levelNumber)
		{
			for (int i = 0; i < storyData.Data.Count; i++) {
				if (levelNumber == storyData.Data [i].LevelNumber) {
					return storyData.Data [i].Story;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns -1 when the level is not below LevelGetter.GetLevelsNumber(), when it has no
		/// entry, or when starLevel is neither 2 nor 3. For example, NumberOfMoves(4, 3) yields
		/// ThreeStars of the first entry with LevelNumber 4, if 4 is in range.
		/// </summary>
		public static int NumberOfMoves (int levelNumber, int starLevel)
		{
			if (levelNumber < LevelGetter.GetLevelsNumber()) {
				for (int i = 0; i < starsData.Levels.Count; ++i) {
					if (starsData.Levels [i].LevelNumber == levelNumber) {
						if (starLevel == 2) {
							return starsData.Levels [i].TwoStars;
						} else if (starLevel == 3) {
							return starsData.Levels [i].ThreeStars;
						}
					}
				}
			}
			return -1;
		}

		public static TutorialData GetLevelTutorial (int levelNumber)
		{
			foreach (TutorialData t in tutorialData.Tutorials) {
				if (t.LevelNumber == levelNumber) {
					return t;
				}
			}
			return null;
		}
	}
}
