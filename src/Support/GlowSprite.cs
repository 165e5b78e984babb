/*
 * Makes a tiled sprite pulse: it fades in over 0.5 seconds, fades out over 0.8 seconds, steps to
 * the next tile and repeats. A two-value state field, polled in Update, chains the two TintTo
 * actions.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;


namespace DimensionC.Support
{
	public class GlowSprite : SpriteTile
	{
		const int APPEAR = 1;
		const int DISAPPEAR = 2;

		int 					state;
		int 					numberOfTiles;
		TintTo					appear;
		TintTo					disappear;
		
		public GlowSprite (TextureInfo textureInfo) : base (textureInfo)
		{
			// Only the tile count along X is used, so the cycle covers indices 0 to NumTiles.X
			// minus 1.
			numberOfTiles = textureInfo.NumTiles.X;
			TileIndex1D = Global.GetRandom(numberOfTiles);
			Color = new Vector4(1f,1f,1f,0f);
			
			state = APPEAR;
			appear = new TintTo(new Vector4(1f,1f,1f,1f), 0.5f);
			disappear = new TintTo(new Vector4(1f,1f,1f,0f), 0.8f);
		}
		
		public override void OnEnter ()
		{
			base.OnEnter ();
			//start appear
			RunAction(appear);
		}
		
		public override void OnExit ()
		{
			base.OnExit ();
			StopAllActions();
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			
			//if appearing finished, disappear; if disappearing finished, change tile and appear again
			if ((state == APPEAR) && (!appear.IsRunning))
			{
				state = DISAPPEAR;
				RunAction(disappear);
			}
			
			if ((state == DISAPPEAR) && (!disappear.IsRunning))
			{
				// The index wraps around, e.g. with 4 tiles, index 3 goes back to 0.
				TileIndex1D = (TileIndex1D + 1) % numberOfTiles;
				
				state = APPEAR;
				RunAction(appear);
			}
		}
	}
}
