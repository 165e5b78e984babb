/*
 * Makes a full-screen splash scene. It loads one image from the icons folder for the current
 * resolution and stretches it over the screen. It flashes the white layer on entry. On the first
 * Draw it starts an alarm that runs the given action after the given time. OnExit disposes the
 * texture that this scene created.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.Entity;
using DimensionC.Entity.UI.Window;
using DimensionC.AssetGetter;
using DimensionC.Support;

namespace DimensionC.World
{
	public class SplashWorld : BaseWorld
	{
		private SpriteTile background;
		private Alarm alarm;
		bool firstRun;
		public SplashWorld (string splashName, float time, Action nextWorldAction = null) : base(false)
		{
			firstRun = true;
			// The texture is created here with new TextureInfo rather than fetched through
			// TextureGetter, so OnExit disposes it itself.
			background = new SpriteTile(new TextureInfo("/Application/assets/graphics/icons/" + TextureGetter.ResolutionName + "/" + splashName));
			background.Scale = Global.ScreenSize;
			alarm = new Alarm(time, nextWorldAction);
		}

		public override void OnEnter ()
		{
			base.OnEnter ();
			AddChild(background);
			WhiteLayer.Flash();
		}
		
		public override void OnExit ()
		{
			base.OnExit ();
			background.TextureInfo.Dispose();
			background.TextureInfo = null;
		}
		
		public override void Draw ()
		{	
			base.Draw ();
			if(firstRun)
			{
				firstRun = false;
				// Starting the alarm on the first Draw makes the time count from when the splash
				// is first rendered, and firstRun keeps it from starting twice.
				RunAction(alarm);
			}
		}
	}
}
