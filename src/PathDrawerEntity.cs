/*
 * Draws a path over the level grid as a start mark, a chain of line segments and an end mark, then
 * fades it out on request. The constructor creates every sprite in advance, all fully transparent:
 * the two marks plus one segment per grid cell. OnEnter attaches them as children. Assigning
 * MarkedPath places and shows the sprites for the new path. ClearPath only raises a flag, and the
 * fade itself happens across later Update calls.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace DimensionC
{
	public class PathDrawerEntity : Entity.BaseEntity
	{
		/// <summary>
		/// The alpha drops by this step on each Update call, so a fade from 1 takes about 20 calls.
		/// </summary>
		private const float ALPHA_DEC = 0.05f;
		
		private List<Vector2i> markedPath;
		private bool disappear;
		
		private float alpha;
		private float Alpha
		{
			get
			{
				return alpha;
			}
			set
			{
				alpha = value;
			}
		}
		private GridEntity levelGrid;
		
		private SpriteTile xMarkStartSprite, xMarkEndSprite;
		private List<SpriteTile> lineSprites;
		
		/// <summary>
		/// The list must hold at least one point, because markedPath[0] is read. It may hold at
		/// most the number of grid cells plus one, because each step between two points uses its
		/// own segment sprite. The points are copied into a new list, so later changes to the
		/// caller's list do not change the drawing.
		/// </summary>
		public List<Vector2i> MarkedPath
		{
			set
			{
				disappear = false;
				Alpha = 1f;
				markedPath = new List<Vector2i>();
				
				markedPath.InsertRange(0, value);
				
				// Every segment is hidden first, so a shorter path does not leave visible segments
				// from an earlier, longer one.
				for(int i = 0; i < lineSprites.Count; i++)
				{
					lineSprites[i].Color = new Vector4(1f, 1f, 1f, 0f);
				}
				
				xMarkStartSprite.Color = new Vector4(1f, 1f, 1f, 1f);
				xMarkStartSprite.Position = GetPosition(markedPath[0]);
				
				// Segment i starts at the centre of point i and is rotated toward point i+1. For
				// example, the path (0,0),(1,0) gives one segment at (0.5, 0.5) tiles with an
				// angle of -PI/2.
				for(int i = 0; i < (markedPath.Count - 1); i++)
				{
					lineSprites[i].Position = GetPosition(markedPath[i]);
					lineSprites[i].Angle = GetAngle(markedPath[i], markedPath[i + 1]);
					lineSprites[i].Color = new Vector4(1f, 1f, 1f, 1f);
				}
				
				xMarkEndSprite.Color = new Vector4(1f, 1f, 1f, 1f);
				xMarkEndSprite.Position = GetPosition(markedPath[markedPath.Count - 1]);
			}
		}
			
		public void ClearPath()
		{
			disappear = true;
		}
		
		public PathDrawerEntity(GridEntity grid) : base()
		{
			markedPath = new List<Vector2i>();
			levelGrid = grid;
			
			Alpha = 0f;
			disappear = false;
			
			xMarkStartSprite = new SpriteTile(AssetGetter.TextureGetter.GetTexture("uiTileObjects/uiPath.png"));
			xMarkStartSprite.TileIndex1D = 0;
			xMarkStartSprite.Scale = xMarkStartSprite.TextureInfo.TileSizeInPixelsf;
			xMarkStartSprite.CenterSprite();
			xMarkStartSprite.Color = new Vector4(1f, 1f, 1f, 0f);
			
			xMarkEndSprite = new SpriteTile(AssetGetter.TextureGetter.GetTexture("uiTileObjects/uiPath.png"));
			xMarkEndSprite.TileIndex1D = 0;
			xMarkEndSprite.Scale = xMarkEndSprite.TextureInfo.TileSizeInPixelsf;
			xMarkEndSprite.CenterSprite();
			xMarkEndSprite.Color = new Vector4(1f, 1f, 1f, 0f);
			
			lineSprites = new List<SpriteTile>();
			
			// There is one segment per cell, so a path that visits every cell, which needs one
			// segment fewer than that, always has enough sprites.
			for(int i = 0; i < (grid.Dimension.X * grid.Dimension.Y); i++)
			{
				SpriteTile lineSprite = new SpriteTile(AssetGetter.TextureGetter.GetTexture("uiTileObjects/uiPath.png"));
				lineSprite.TileIndex1D = 1;
				lineSprite.Scale = lineSprite.TextureInfo.TileSizeInPixelsf;
				// The pivot sits at the segment's bottom middle, so rotation swings the segment
				// around the tile centre where it starts.
				lineSprite.CenterSprite(new Vector2(0.5f, 0f));
				lineSprite.Color = new Vector4(1f, 1f, 1f, 0f);
				
				lineSprites.Add(lineSprite);
			}
			
			layer = Support.LayerConstant.PATH_LAYER;
		}

		public override void OnEnter ()
		{
			base.OnEnter();
			
			for(int i = 0; i < lineSprites.Count; i++)
			{
				AddChild(lineSprites[i]);
			}
			
			AddChild(xMarkStartSprite);
			AddChild(xMarkEndSprite);
		}
		
		public override void OnExit ()
		{
			base.OnExit();
			foreach(var line in lineSprites)
			{
				line.TextureInfo = null;
			}
			
			xMarkEndSprite.TextureInfo = null;
			xMarkStartSprite.TextureInfo = null;
		}
		
		/// <summary>
		/// Returns the world position of a tile's centre. Tile (2,1) maps to (2.5, 1.5) times
		/// TILE_SIZE, plus the grid's ZeroShift.
		/// </summary>
		private Vector2 GetPosition(Vector2i tilePosition)
		{
			return new Vector2
			(
				(tilePosition.X + 0.5f) * Support.Global.TILE_SIZE + levelGrid.ZeroShift.X,
				(tilePosition.Y + 0.5f) * Support.Global.TILE_SIZE + levelGrid.ZeroShift.Y
			);
		}
		
		/// <summary>
		/// Maps the step between neighbouring tiles to a rotation: +X gives -PI/2, -X gives PI/2,
		/// +Y gives 0, -Y gives PI. X differences are checked first, and points that are not
		/// neighbours fall back to PI/2.
		/// </summary>
		private float GetAngle(Vector2i firstPoint, Vector2i secondPoint)
		{
			if(firstPoint.X - secondPoint.X == -1)
			{
				return -FMath.PI / 2f;
			}
			
			else if(firstPoint.X - secondPoint.X == 1)
			{
				return FMath.PI / 2f;
			}
			
			else if(firstPoint.Y - secondPoint.Y == -1)
			{
				return 0f;
			}
			
			else if(firstPoint.Y - secondPoint.Y == 1)
			{
				return FMath.PI;
			}
			
			return FMath.PI / 2f;
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			if(disappear)
			{
				Alpha -= ALPHA_DEC;
				// The alpha is clamped to zero and the flag cleared, so the fade stops and does
				// not run again until ClearPath is called.
				if(Alpha <= 0f)
				{
					Alpha = 0f;
					disappear = false;
				}
				
				xMarkStartSprite.Color = new Vector4(1f, 1f, 1f, Alpha);
				// Only the segments of the current path are faded, because the setter already made
				// all the others transparent.
				for(int i = 0; i < (markedPath.Count - 1); i++)
				{
					lineSprites[i].Color = new Vector4(1f, 1f, 1f, Alpha);
				}
				xMarkEndSprite.Color = new Vector4(1f, 1f, 1f, Alpha);
			}
		}
	}
}
