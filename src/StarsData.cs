/*
 * Serializable per-level move counts for two and three stars, read from XML by DataGetter; a new
 * entry starts with LevelNumber -1 and zero counts.
 */
using System;
using System.Collections.Generic;

namespace DimensionC
{
	[Serializable]
	public class StarsLevel
	{
		public int LevelNumber { get; set; }
		public int TwoStars { get; set; }
		public int ThreeStars { get; set; }
		
		public StarsLevel ()
		{
			LevelNumber = -1;
			TwoStars = 0;
			ThreeStars = 0;
		}
	}
	
	[Serializable]
	public class StarsData
	{
		public List<StarsLevel> Levels { get; set; }
		
		public StarsData ()
		{
			Levels = new List<StarsLevel> ();
		}
	}
}
