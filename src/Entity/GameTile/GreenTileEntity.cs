/*
 * Makes a green tile whose glow overlay pulses without end. A single linear TintTo of 0.6 seconds
 * moves the glow between alpha 1 and alpha 0. Update restarts it toward the other colour whenever
 * it stops. The tile draws column 1 of the shared sheet with a random row, never flips, and
 * records itself in level data as a GreenTile.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.Support;

namespace DimensionC.Entity.GameTile
{
	public class GreenTileEntity : TileEntity
	{
		private SpriteTile glowSprite;
		private TintTo glowTween;
		
		private int currentColor;
		private List<Vector4> colorList;
		
		public GreenTileEntity (int xTile, int yTile, GridEntity grid) : base(xTile, yTile, grid)
		{
			TextureInfo ti = AssetGetter.TextureGetter.GetTexture("tileObjects/tiles.png");
			SpriteTile greenSprite = new SpriteTile(ti, new Vector2i(1, Global.GetRandom(ti.NumTiles.Y)));
			greenSprite.Scale = greenSprite.TextureInfo.TileSizeInPixelsf;
			graphics = greenSprite;
			
			glowSprite = new SpriteTile(AssetGetter.TextureGetter.GetTexture("gameObjects/toggleGlow.png"));
			glowSprite.Scale = glowSprite.TextureInfo.TextureSizef;
			
			// Starts at index 1 (alpha 0), so the first tween fades the glow out before Update
			// starts alternating.
			currentColor = 1;
			colorList = new List<Vector4>();
			colorList.Add(new Vector4(1, 1, 1, 1));
			colorList.Add(new Vector4(1, 1, 1, 0));
			
			glowTween = new TintTo(colorList[currentColor], 0.6f);
			glowTween.Tween = new DTween(Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear);
			glowSprite.RunAction(glowTween);
		}
		
		public override void OnEnter ()
		{
			base.OnEnter ();
			
			if(glowSprite.Parent == null)
				AddChild(glowSprite);
		}
		
		public override void UpdateLevelData (LevelData data)
		{
			base.UpdateLevelData (data);
			
			data.Tiles.Add(new TileData(TileType.GreenTile, new Vector2i(XTile, YTile)));
		}
		
		public override bool IsFlipping ()
		{
			return false;
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			
			// Reuses the one tween: when it finishes, currentColor 1 becomes (1 + 1) % 2 = 0, the
			// target becomes alpha 1 and the glow fades back in; the next pass turns 0 into 1
			// again.
			if(!glowTween.IsRunning)
			{
				currentColor = (currentColor + 1) % 2;
				glowTween.TargetValue = colorList[currentColor];

				glowSprite.RunAction(glowTween);
			}
		}
	}
}
