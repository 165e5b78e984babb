/*
 * Defines serializable containers that pair a level number with its story text, with StoryData
 * holding the list. UpdateNewLine turns the two-character backslash-n sequence in each story into
 * a real line break, so every entry needs a non-null Story before it is called.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Audio;
namespace DimensionC
{
	[Serializable]
	public class LevelStory
	{
		private int levelNumber;
		private string story;
		public int LevelNumber
		{
			get{ return levelNumber; }
			set{ levelNumber =value; }
		}
		public string Story
		{
			get { return story; }
			set { story = value; }
		}
		public LevelStory ()
		{
			// These defaults stay until deserialization or a caller sets real values.
			LevelNumber = -1;
			Story = null;
		}
	}
	
	[Serializable]
	public class StoryData
	{
		private List<LevelStory> data;
		public List<LevelStory> Data
		{
			get{ return data;}
			set{ data = value;}
		}
		public StoryData ()
		{
			Data = new List<LevelStory>();
		}
		
		public void UpdateNewLine()
		{
			for(int i = 0; i < Data.Count; i++)
			{
				Data[i].Story = Data[i].Story.Replace("\\n", "\n");
			}
		}
	}
}
