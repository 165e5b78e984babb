/*
 * Makes a grid tile that disappears and comes back each time the player steps on it. Stepping on a
 * present tile plays a random destroy sound and fades the sprite to zero alpha over one second.
 * The next step fades it back in. While the tile is gone, it refuses movement, reports no change
 * and hides its glow child. The tile writes itself into level data as a DestGreenTile and empties
 * its sound list when it leaves the scene.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.Support;

namespace DimensionC.Entity.GameTile
{
	public class DestGreenTileEntity : TileEntity
	{
		/// <summary>
		/// True while the tile is present; StepOver flips it, and IsMovable, IsChanging and the
		/// glow's Visible flag all follow it.
		/// </summary>
		private bool isAlive;
		private SpriteTile whiteSprite;
		private GlowSprite glowSprite;
		private TintTo changeToZeroAlpha;
		private TintTo changeToOneAlpha;
		/// <summary>
		/// A separate list holding the same players as Global.destroySounds, so emptying it in
		/// OnExit leaves the global list unchanged.
		/// </summary>
		private List<SoundPlayer> destroySounds;
		
		public DestGreenTileEntity (int xTile, int yTile, GridEntity grid) : base(xTile, yTile, grid)
		{
			isAlive = true;
			changeToOneAlpha = new TintTo(new Vector4(1, 1, 1, 1), 1);
			changeToZeroAlpha = new TintTo(new Vector4(1, 1, 1, 0), 1);
			
			TextureInfo ti = AssetGetter.TextureGetter.GetTexture("tileObjects/tiles.png");
			// Column 7 of the shared tile sheet with a random row, so neighbouring tiles of this
			// type can look different.
			whiteSprite = new SpriteTile(ti, new Vector2i(7, Global.GetRandom(ti.NumTiles.Y)));
			whiteSprite.Scale = whiteSprite.TextureInfo.TileSizeInPixelsf;
			
			glowSprite = new GlowSprite(AssetGetter.TextureGetter.GetTexture("tileObjects/ToggleGlow.png"));
			glowSprite.Scale = glowSprite.TextureInfo.TileSizeInPixelsf;
			graphics = whiteSprite;

			destroySounds = new List<SoundPlayer>();
			for(int i = 0; i < Global.destroySounds.Count; i++)
			{
				destroySounds.Add(Global.destroySounds[i]);
			}
		}

		public override void OnEnter ()
		{
			base.OnEnter ();
			
			// Adds the glow only when it has no parent yet, so entering the scene again does not
			// attach it a second time.
			if(glowSprite.Parent == null)
				AddChild(glowSprite);
		}

		public override void OnExit ()
		{
			base.OnExit ();
			
			destroySounds.RemoveRange(0, destroySounds.Count);
		}

		public override void UpdateLevelData (LevelData data)
		{
			base.UpdateLevelData (data);
			data.Tiles.Add(new TileData(TileType.DestGreenTile, new Vector2i(XTile, YTile)));
		}
		
		public override bool IsMovable (PlayerEntity player)
		{
			return isAlive && base.IsMovable (player);
		}
		
		public override bool IsFlipping ()
		{
			return false;
		}
		public override bool IsChanging ()
		{
			return base.IsChanging () && isAlive;
		}
		
		public override void StepOver (bool playerOver = true)
		{
			base.StepOver (true);
			if(playerOver)
			{
				if(isAlive)
				{
					// The sound index comes from Global.GetRandom(destroySounds.Count), so that
					// call has to return a value below the list's length here.
					destroySounds[Global.GetRandom(destroySounds.Count)].Play();
					whiteSprite.RunAction(changeToZeroAlpha);
				}
				else
				{
					whiteSprite.RunAction(changeToOneAlpha);
				}
			
				// The toggle happens only for player steps, and only after the fade has been
				// chosen from the old state.
				isAlive = !isAlive;
			}
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			glowSprite.Update(dt);
			glowSprite.Visible = isAlive;
		}
	}
}
