using System.Collections.Generic;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;

using DimensionC.Support;

namespace DimensionC.AssetGetter
{
	/// <summary>
	/// This class handles the reading of music tracks and playing them in the game
	/// </summary>
	public static class MusicPlayer
	{
		
		/// <summary>
		/// The volume delta when the volume is increasing or decreasing
		/// </summary>
		private const float VOLUME_DELTA = 0.01f;

		/// <summary>
		/// The maximum volume
		/// </summary>
		private const float MAX_VOLUME = 0.18f;

		/// <summary>
		/// The level tracks file names
		/// </summary>
		private static List<string> levelTracksFileName;

		/// <summary>
		/// The played music track
		/// </summary>
		private static BgmPlayer musicTrack;

		/// <summary>
		/// The current played track
		/// </summary>
		private static string currentPlayedTrack;

		/// <summary>
		/// The next played track to be played
		/// </summary>
		private static string nextPlayedTrack;

		/// <summary>
		/// True if the current track is looping
		/// </summary>
		private static bool isLooping;

		/// <summary>
		/// Intializes the player.
		/// </summary>
		public static void Intialize ()
		{
			// No music played for now
			currentPlayedTrack = "";
			// The empty name equals the current one, so Update does nothing until some track is
			// asked for.
			nextPlayedTrack = "";
			
			// Track is looping by default
			isLooping = true;
			
			// Level track file names
			levelTracksFileName = new List<string> ();
			
			// The index is the background number, so indices 0 and 1 both play the forest track.
			levelTracksFileName.Add ("forest.mp3");
			levelTracksFileName.Add ("forest.mp3");
			levelTracksFileName.Add ("beach.mp3");
			levelTracksFileName.Add ("desert.mp3");
			levelTracksFileName.Add ("lake.mp3");
		}

		/// <summary>
		/// Plays the menu music.
		/// </summary>
		public static void PlayMenuMusic ()
		{
			// Asking for the menu music again while it plays or is due leaves it untouched, with no fade.
			if(nextPlayedTrack == "music.mp3")
				return;
			
			nextPlayedTrack = "music.mp3";
			
			isLooping = true;
		}

		/// <summary>
		/// Plays the level track.
		/// </summary>
		/// <param name='backgroundNumber'>
		/// Background number.
		/// </param>
		public static void PlayLevelTrack (int backgroundNumber)
		{
			// If the level track is already the next track to play, do nothing
			if (nextPlayedTrack == levelTracksFileName[backgroundNumber])
				return;
			
			// The new track only starts on a later Update, after the current one has faded out.
			nextPlayedTrack = levelTracksFileName[backgroundNumber];
			
			isLooping = true;
		}

		/// <summary>
		/// Plays the win track.
		/// </summary>
		/// <param name='starsNumber'>
		/// Stars number.
		/// </param>
		public static void PlayWinTrack (int starsNumber)
		{
			// Update the next track to play
			nextPlayedTrack = "win.mp3";
			
			// If the stars number is 3, play the winning big music
			if (starsNumber == 3)
			{
				nextPlayedTrack = "winBig.mp3";
			}
			
			// The win track plays once; PlayMusic also starts it from zero.
			isLooping = false;
		}

		/// <summary>
		/// Plaies the music.
		/// </summary>
		private static void PlayMusic (double time)
		{
			// Set the volume to 0 and set looping
			musicTrack.Volume = 0.0f;
			
			// A track always starts silent; Update then raises it up to MAX_VOLUME.
			musicTrack.Loop = isLooping;
			
			// Change the time if the music is looping
			if (isLooping)
			{
				// A looping track picks up at the time the old track stopped at.
				musicTrack.Time = time;
			}
			else
			{
				musicTrack.Time = 0.0f;
			}
			
			musicTrack.Play ();
		}

		/// <summary>
		/// Stops the music.
		/// </summary>
		private static void StopMusic ()
		{
			musicTrack.Stop ();
			
			// The player is disposed here so a new Bgm player can replace it.
			musicTrack.Dispose ();
			
			musicTrack = null;
		}

		/// <summary>
		/// Update the specified dt.
		/// </summary>
		/// <param name='dt'>
		/// Dt.
		/// </param>
		public static void Update (float dt)
		{
			// If the next track is different from the current track
			if (nextPlayedTrack != currentPlayedTrack)
			{
				// If theres a track playing, decrease it volume
				if (musicTrack != null)
				{
					// Gradually decrease the volume
					musicTrack.Volume -= VOLUME_DELTA;
					
					// Get the current time
					double time = 0.0;
					
					// With a step of 0.01 per frame from 0.18, this takes about 18 frames before
					// the switch.
					if (musicTrack.Volume <= 0.0f)
					{	
						// Get the play time
						time = musicTrack.Time;
						
						// Stop the music
						StopMusic ();

						// Make a new bgm player and reload the music
						musicTrack = new Bgm ("/Application/assets/music/" + nextPlayedTrack).CreatePlayer ();

						// The time taken from the old track is used, so looping tracks carry the
						// position across the switch.
						PlayMusic (time);

						// Change the current track
						currentPlayedTrack = nextPlayedTrack;
					}
				}
				// else start playing the track
				else
				{
					// Make a new bgm player and reload the music
					musicTrack = new Bgm ("/Application/assets/music/" + nextPlayedTrack).CreatePlayer ();

					// No track was playing, so this one starts from the beginning.
					PlayMusic (0);
					
					// Change the current track
					currentPlayedTrack = nextPlayedTrack;
				}
			}
			// else if the next track is the same as the current track,
			// gradually increase the volume till it hits the max volume
			else
			{
				// Each frame adds 0.01 up to 0.18, so a fade in takes about 18 frames.
				if (musicTrack != null)
				{
					// Gradually increase the volume
					musicTrack.Volume += VOLUME_DELTA;
					
					if (musicTrack.Volume > MAX_VOLUME)
						musicTrack.Volume = MAX_VOLUME;
				}
			}
		}
	}
}
