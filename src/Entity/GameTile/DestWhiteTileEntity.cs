/*
 * A white tile that the player destroys by stepping on it and restores by stepping on it again. It
 * fades the sprite over one second and plays a random destroy sound on the way out. A glow
 * overlay, added on scene entry and driven from Update, is shown only while the tile is alive.
 * Movability and flipping also require the tile to be alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.AssetGetter;
using DimensionC.Support;
using DimensionC.Entity.GameTile;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;

namespace DimensionC.Entity.GameTile
{
	public class DestWhiteTileEntity : TileEntity
	{
		private bool isAlive;
		
		private SpriteTile whiteSprite;
		
		private GlowSprite glowSprite;
		
		private TintTo changeToZeroAlpha;
		private TintTo changeToOneAlpha;
		
		private List<SoundPlayer> destroySounds;
		
		public DestWhiteTileEntity (int xTile, int yTile, GridEntity grid) : base(xTile, yTile, grid)
		{
			isAlive = true;
			
			changeToOneAlpha = new TintTo(new Vector4(1f, 1f, 1f, 1f), 1.0f);
			changeToZeroAlpha = new TintTo(new Vector4(1f, 1f, 1f, 0f), 1.0f);
			
			TextureInfo textureInfo = TextureGetter.GetTexture("tileObjects/tiles.png");
			
			whiteSprite = new SpriteTile(textureInfo, new Vector2i(6, Global.GetRandom(textureInfo.NumTiles.Y)));
			
			whiteSprite.Scale = whiteSprite.TextureInfo.TileSizeInPixelsf;
			
			// The glow is not added as a child yet. OnEnter attaches it.
			glowSprite = new GlowSprite(TextureGetter.GetTexture("tileObjects/ToggleGlow.png"));
			
			glowSprite.Scale = glowSprite.TextureInfo.TileSizeInPixelsf;
			
			graphics = whiteSprite;
			
			destroySounds = new List<SoundPlayer>();
			for (int i = 0; i < Global.destroySounds.Count; i++)
			{
				destroySounds.Add(Global.destroySounds[i]);
			}
		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			// The Parent check stops the glow from being added twice when the tile enters a scene
			// again.
			if(glowSprite.Parent == null)
			{
				AddChild(glowSprite);
			}
		}
		
		public override void OnExit()
		{
			base.OnExit();
			// This empties only the local copy made in the constructor.
			destroySounds.RemoveRange(0, destroySounds.Count);
		}

		public override void UpdateLevelData(LevelData data)
		{
			base.UpdateLevelData (data);
			
			data.Tiles.Add(new TileData(TileType.DestWhiteTile, new Vector2i(XTile, YTile)));
		}

		public override bool IsMovable(PlayerEntity player)
		{
			return isAlive && base.IsMovable(player);
		}
		
		public override bool IsFlipping ()
		{
			// Flipping needs both the base condition and a live tile.
			return base.IsFlipping() && isAlive;
		}
		
		public override bool IsChanging ()
		{
			return false;
		}
		
		public override void StepOver(bool playerOver = true)
		{
			// The base always receives true. Non-player steps leave this tile unchanged.
			base.StepOver(true);
			
			if (playerOver)
			{
				if (isAlive)
				{
					//plays a random destroy sounds
					destroySounds[Global.GetRandom(destroySounds.Count)].Play();
					
					whiteSprite.RunAction(changeToZeroAlpha);
				}
				else
				{
					whiteSprite.RunAction(changeToOneAlpha);
				}
			
			
				isAlive = !isAlive;
			}
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			
			// The glow is updated here by hand. It hides as soon as isAlive flips, while the
			// sprite's fade-out is still running.
			glowSprite.Update(dt);
			
			glowSprite.Visible = isAlive;
		}
	}
}
