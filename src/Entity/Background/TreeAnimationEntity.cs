/*
 * Sways two branch sprites anchored to the left and right screen edges, moving them side to side
 * in the same direction. The entity sits at the screen center, so the children's local X of minus
 * and plus half the screen width lands on the edges. Linear MoveTo actions share one duration, and
 * Update restarts both with the direction flipped once the right branch's move has ended.
 */
using System;

using Sce.PlayStation.HighLevel.GameEngine2D;
using Math = System.Math;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;

using DimensionC.Support;

namespace DimensionC.Entity.Background
{
	public class TreeAnimationEntity : AnimationEntity
	{		
		private MoveTo				leftMotion;
		private MoveTo				rightMotion;
		
		/// <summary>
		/// Rest positions: every target is measured from these rather than from the current
		/// position, so the branches swing around them without drifting.
		/// </summary>
		private Vector2				leftPosition;
		private Vector2				rightPosition;
		
		private SpriteTile			leftTree;
		private SpriteTile			rightTree;
		
		private int				direction;
		
		//motion parameters
		private float 			movementDistance;
		private float				movementTime;
		
		public TreeAnimationEntity()
		{
			Position = Global.ScreenSize.Multiply(0.5f);
			
			movementDistance = 30;
			movementTime = 6;
			
			int imageNumber = Global.GetRandom(2);
			
			// A Y jitter of GetRandom(10) minus 5 usually leaves the two branches at slightly
			// different heights.
			leftPosition = new Vector2(-Global.ScreenSize.X/2,Global.GetRandom(10) - 5);
			leftTree = new SpriteTile(AssetGetter.TextureGetter.GetTexture("animateBackgrounds/ani_branch_left" + imageNumber + ".png"));
			leftTree.Scale = leftTree.TextureInfo.TextureSizef;
			// Sets the pivot at a quarter of the width for the left branch and three quarters for
			// the right one.
			leftTree.CenterSprite(new Vector2(0.25f,0.5f));
			leftTree.Position = leftPosition;
			
			imageNumber = Global.GetRandom(2);
			
			rightPosition = new Vector2(Global.ScreenSize.X/2, Global.GetRandom(10) - 5);
			rightTree = new SpriteTile(AssetGetter.TextureGetter.GetTexture("animateBackgrounds/ani_branch_right" + imageNumber + ".png"));
			rightTree.Scale = rightTree.TextureInfo.TextureSizef;
			rightTree.CenterSprite(new Vector2(0.75f,0.5f));
			rightTree.Position = rightPosition;
			
			direction = 2 * Global.GetRandom(2) - 1;
			
			float time = movementTime * (0.25f * Global.GetRandom() + 0.75f);
			// The offset is 30 times 0.75 plus a quarter of GetRandom(), signed by direction. For
			// example, direction -1 and GetRandom() 0 give a target 22.5 left of the rest
			// position.
			float move = direction * movementDistance * (0.25f * Global.GetRandom() + 0.75f);
			rightMotion = new MoveTo(rightPosition.Add(new Vector2(move,0)), time);
			rightMotion.Tween = t => Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear (t);
			
			move = direction * movementDistance * (0.25f * Global.GetRandom() + 0.75f);
			leftMotion = new MoveTo(leftPosition.Add(new Vector2(move,0)), time);
			leftMotion.Tween = t => Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear (t);
			
			leftTree.RunAction(leftMotion);
			rightTree.RunAction(rightMotion);
		}
		
		public override void OnEnter ()
		{
			base.OnEnter ();
			
			AddChild(leftTree);
			AddChild(rightTree);
		}
		
		public override void OnExit ()
		{
			base.OnExit ();
			leftTree.TextureInfo = null;
			rightTree.TextureInfo = null;
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			
			// Only rightMotion is checked because both moves were given the same time.
			if (!rightMotion.IsRunning)
			{
				direction *= -1;
				
				float time = movementTime * (0.25f * Global.GetRandom() + 0.75f);
				float move = direction * movementDistance * (0.25f * Global.GetRandom() + 0.75f);
				rightMotion = new MoveTo(rightPosition.Add(new Vector2(move,0)), time);
				rightMotion.Tween = t => Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear (t);
				
				move = direction * movementDistance * (0.25f * Global.GetRandom() + 0.75f);
				leftMotion = new MoveTo(leftPosition.Add(new Vector2(move,0)), time);
				leftMotion.Tween = t => Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.Linear (t);
				
				leftTree.RunAction(leftMotion);
				rightTree.RunAction(rightMotion);
			}
		}
	}
}
