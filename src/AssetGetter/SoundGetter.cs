using System;
using System.Collections.Generic;
using System.IO;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using DimensionC.Support;

namespace DimensionC.AssetGetter
{
	/// <summary>
	/// This class holds all the sounds to be used in the game
	/// </summary>
	public static class SoundGetter
	{
		/// <summary>
		/// The number of parts the sounds are read in
		/// </summary>
		public const int NUMBER_OF_PARTS = 4;
		
		/// <summary>
		/// The sound dictionary.
		/// </summary>
		private static Dictionary <string, Sound> soundDictionary;
		
		/// <summary>
		/// Intializes the sound dictionary.
		/// </summary>
		public static void Intialize ()
		{
			// Make a new sound disctionary
			soundDictionary = new Dictionary <string, Sound> ();
		}

        /// <summary>
        /// Intializes the sound dictionary by parts.
        /// </summary>
        public static void IntializeByParts(int number)
		{
			// Parts 2 and 3 look up sounds loaded by parts 0 and 1, so part 0 and part 1 must run
			// first.
			switch (number)
			{
			case 0:
				// Look for the game sounds files in the game sounds folder
				Console.WriteLine ("Loading Game Sounds...");
				
				// The key is the path under sounds/ in lower case, such as
				// "game/tilecrumble1.wav".
				foreach (string soundName in Directory.GetFiles ("/Application/assets/sounds/game"))
				{
					Console.WriteLine ("Loading Sound: " + soundName.Substring ("/Application/assets/sounds/".Length));
					
					// Add it to the dictionary
					soundDictionary.Add (soundName.Substring ("/Application/assets/sounds/".Length).ToLower (), new Sound (soundName));
				}
				// A second call for the same part throws on the duplicate keys.
				break;
			case 1:
				// Look for the ui sounds files in the ui sounds folder
				Console.WriteLine ("Loading UI Sounds...");
				
				foreach (string soundName in Directory.GetFiles ("/Application/assets/sounds/ui"))
				{
					Console.WriteLine ("Loading Sound: " + soundName.Substring ("/Application/assets/sounds/".Length));
					
					// Add it to the dictionary
					soundDictionary.Add (soundName.Substring ("/Application/assets/sounds/".Length).ToLower (), new Sound (soundName));
				}
				break;
			case 2:
				// Read and Parse the menu sounds
				Global.menuMoveSound = GetSoundPlayer ("ui/move.wav");
				// Every call to GetSoundPlayer makes a new player, so the volume is set on each
				// one.
				Global.menuMoveSound.Volume = 0.35f;
				
				Global.menuConfirmSound = GetSoundPlayer ("ui/confirm.wav");
				Global.menuConfirmSound.Volume = 0.35f;
					
				Global.menuBackSound = GetSoundPlayer ("ui/back.wav");
				Global.menuBackSound.Volume = 0.35f;
				break;
			case 3:
				// Read and Parse the tile destroy sounds
				Global.destroySounds = new List<SoundPlayer>();

				// This reads TileCrumble1 to TileCrumble3; a missing file throws
				// KeyNotFoundException.
				for(int i = 1; i <= 3;i++)
				{
					SoundPlayer soundPlayer = GetSoundPlayer ("game/TileCrumble" + i + ".wav");
					soundPlayer.Volume = 0.35f;
					Global.destroySounds.Add(soundPlayer);
				}
				break;
			}
		}

		/// <summary>
		/// Gets the sound player.
		/// </summary>
		/// <returns>
		/// The sound player.
		/// </returns>
		/// <param name='soundPath'>
		/// Sound path.
		/// </param>
		public static SoundPlayer GetSoundPlayer (string soundPath)
		{	
			// The lookup ignores case, matching the lower-case keys.
			return soundDictionary[soundPath.ToLower()].CreatePlayer ();
		}
	}
}
