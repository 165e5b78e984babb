/*
 * Holds shared enums and the draw-layer constants that entities assign to their layer field.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;

namespace DimensionC
{
	public enum TileType
	{
		WhiteTile,
		GreenTile,
		RedTile,
		BlueTile,
		DestWhiteTile,
		DestGreenTile,
		DestRedTile,
		DestBlueTile,
		FixedRedTile,
		FixedBlueTile,
	}
	
	public enum GameInputButtonState
	{
		Pressed,
		Down,
		Released,
		Up
	}
	
	public enum FontSize
	{
		Large,
		Medium,
		Small,
		VerySmall
	}
}

namespace DimensionC.Entity.GameObject
{
	public enum ObjectType
	{
		EndCoin
	}
}

namespace DimensionC.Support
{
	public enum GameColor
	{
		Red,
		Blue
	}
	
	/// <summary>
	/// Layer values run from WHITE_LAYER at 80 down to BACKGROUND_LAYER at 0, with gaps between
	/// them. PathDrawerEntity uses PATH_LAYER (15), which places paths between TILE_LAYER (10) and
	/// OBJECT_LAYER (20) in this ordering.
	/// </summary>
	public static class LayerConstant
	{
		public const int WHITE_LAYER = 80;
		public const int WINDOW_LAYER = 70;
		public const int HUD_LAYER = 60;
		public const int ANIMATE_BACKGROUND_LAYER = 55;
		public const int PARTICLE_LAYER = 40;
		public const int TUTORIAL_LAYER = 35;
		public const int PLAYER_LAYER = 30;
		public const int OBJECT_LAYER = 20;
		public const int PATH_LAYER = 15;
		public const int TILE_LAYER = 10;
		public const int EDITOR_LAYER = 5;
		public const int BACKGROUND_LAYER = 0;
	}
	
	public enum LockColor
	{
		Purple,
		Cyan,
		Brown
	}
}
