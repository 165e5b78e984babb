/*
 * Builds a row of digit sprites for a numeric string, centred on the node horizontally and placed
 * half a tile below it. Every character has to be a decimal digit, or int.Parse throws. The digit
 * sheet holds 1 to 9 at tiles 0 to 8 and zero at tile 9.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
namespace DimensionC.Support
{
	public class TextureFont : Node
	{
		public TextureFont (string inputNumber)
		{
			for(int i = 0; i < inputNumber.Length; i++)
			{
				SpriteTile numberSprite = new SpriteTile(AssetGetter.TextureGetter.GetTexture("uiTileObjects/levelsNumber.png"));
				numberSprite.Scale = numberSprite.TextureInfo.TileSizeInPixelsf;
				
				numberSprite.TileIndex1D = 9;
				if(int.Parse(inputNumber[i].ToString()) > 0)
					numberSprite.TileIndex1D = int.Parse(inputNumber[i].ToString()) - 1;
				
				// For "12", the x offsets are (0 - 1) * w and (1 - 1) * w, that is -w and 0, where
				// w is one tile width.
				numberSprite.Position = new Vector2(( i - inputNumber.Length / 2f ) * numberSprite.Scale.X, -numberSprite.Scale.Y / 2);
				AddChild(numberSprite);
			}
		}
	}
}
