/*
 * Fills the sky with clouds that all share one randomly chosen direction. Four clouds are
 * scattered over the screen on entry, and a repeating Alarm chain adds one more from the edge
 * every few seconds.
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
	public class CloudSpawnerEntity: AnimationEntity
	{	
		private float 				time;
		private int					direction;
		private Alarm				cloudSpawner;
		
		public CloudSpawnerEntity()
		{
			time = 4;
			// Maps a result of 0 to -1 and 1 to +1, the sign that CloudAnimationEntity uses for
			// its direction.
			direction = 2 * Global.GetRandom(2) - 1;
		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			GenerateCloud();
			//generate 4 clouds in entering time
			for (int i = 0;i<4;i++)
			{
				CloudAnimationEntity cloud = new CloudAnimationEntity(direction);
				// Overrides the off-screen start so these clouds are already visible when the
				// world opens.
				cloud.Position = new Vector2(Global.GetRandom() * Global.ScreenSize.X, Global.GetRandom() * Global.ScreenSize.Y);
				(Director.Instance.CurrentScene as World.BaseWorld).AddGameEntity(cloud);
			}
		}
		
		private void RandomIntialize()
		{
			cloudSpawner = new Alarm (Global.GetRandom() * (time / 2) + time, GenerateCloud);
			RunAction(cloudSpawner);
		}
		
		private void GenerateCloud()
		{
			(Director.Instance.CurrentScene as World.BaseWorld).AddGameEntity(new CloudAnimationEntity(direction));
			RandomIntialize();//restart
		}
	}
}
