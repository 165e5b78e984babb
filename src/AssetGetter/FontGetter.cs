using System.Collections.Generic;

using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace DimensionC.AssetGetter
{
	/// <summary>
	/// This class holds all the fonts to be used in the game
	/// </summary>
	public static class FontGetter
	{
		/// <summary>
		/// The font dictionary.
		/// </summary>
		private static Dictionary <FontSize, FontMap> fontDictionary;
		
		/// <summary>
		/// Intializes the font dictionary
		/// </summary>
		public static void Intialize ()
		{
			// A new dictionary is made on each call, so calling it again reloads every font.
			fontDictionary = new Dictionary <FontSize, FontMap> ();
			
			// The different font sizes
			List <int> fontSizes = new List <int> ();
			
			// The list order must match the FontSize keys below: index 0 is Large and index 3 is
			// VerySmall.
			fontSizes.Add (48);
			fontSizes.Add (36);
			fontSizes.Add (24);
			fontSizes.Add (18);
			
			// Intialize the fonts
			Font font = new Font ("/Application/assets/fonts/gameFont.ttf", fontSizes[0], FontStyle.Regular);
			
			fontDictionary.Add (FontSize.Large, new FontMap (font, 512));
			
			font = new Font ("/Application/assets/fonts/gameFont.ttf", fontSizes[1], FontStyle.Regular);
			
			fontDictionary.Add (FontSize.Medium, new FontMap (font, 512));
			
			font = new Font ("/Application/assets/fonts/gameFont.ttf", fontSizes[2], FontStyle.Regular);
			
			fontDictionary.Add (FontSize.Small, new FontMap (font, 512));
			
			font = new Font ("/Application/assets/fonts/gameFont.ttf", fontSizes[3], FontStyle.Regular);
			
			fontDictionary.Add (FontSize.VerySmall, new FontMap (font, 512));
			
			// Set up font filter to look the best
			foreach (FontMap fMap in fontDictionary.Values)
			{
				// Nearest filtering keeps the glyph edges sharp and stops them blurring when
				// scaled.
				fMap.Texture.SetFilter (Sce.PlayStation.Core.Graphics.TextureFilterMode.Nearest); 
			}
		}

		/// <summary>
		/// Gets the font.
		/// </summary>
		/// <returns>
		/// The font.
		/// </returns>
		/// <param name='size'>
		/// Size.
		/// </param>
		public static FontMap GetFont (FontSize size)
		{
			// An unknown size throws KeyNotFoundException; all four sizes are loaded in Intialize.
			return fontDictionary[size];
		}

		/// <summary>
		/// Gets the size of the font.
		/// </summary>
		/// <returns>
		/// The font size.
		/// </returns>
		/// <param name='size'>
		/// Size.
		/// </param>
		public static float GetFontSize (FontSize size)
		{
			// This returns the glyph height in pixels, not the point size in fontSizes.
			return fontDictionary[size].CharPixelHeight;
		}
	}
}
