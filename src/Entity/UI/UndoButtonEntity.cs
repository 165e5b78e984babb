/*
 * Shows one of two graphics for an undo button: the base class's graphic when undo is available,
 * or a separate inactive sprite when it is not. The inactive sprite is built in the constructor,
 * attached on enter and loses its texture on exit. ShowUndo and HideUndo each make one of the two
 * visible and hide the other.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace DimensionC.Entity.UI
{
	public class UndoButtonEntity : ButtonEntity
	{				
		private SpriteTile inactiveSprite;
		
		public UndoButtonEntity(Vector2 position, TextureInfo textureInfo, Action buttonFunction) : base(position, textureInfo, buttonFunction, false)
		{
			inactiveSprite = new SpriteTile(AssetGetter.TextureGetter.GetTexture("ui/undoInActive.png"));
			// The inactive sprite's size is its texture's pixel size scaled by the global X
			// conversion rate.
			inactiveSprite.Scale = inactiveSprite.TextureInfo.TextureSizef.Multiply(Support.Global.ConversionRate.X);
			inactiveSprite.CenterSprite();
		}

		public override void OnEnter ()
		{
			base.OnEnter();
			AddChild(inactiveSprite);
		}
		
		public override void OnExit ()
		{
			base.OnExit();
			inactiveSprite.TextureInfo = null;
		}
		
		public void ShowUndo()
		{
			graphics.Visible = true;
			inactiveSprite.Visible = false;
		}
		
		public void HideUndo()
		{
			inactiveSprite.Visible = true;
			graphics.Visible = false;
		}
	}
}
