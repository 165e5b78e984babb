/*
 * Keeps spawning birds into the current BaseWorld: one on entry, then each GenerateBird arms a
 * fresh Alarm that calls GenerateBird again, forming a self-repeating chain.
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
	public class BirdSpawnerEntity: AnimationEntity
	{		
		private float 				time;
		private Alarm				birdSpawning;
		
		public BirdSpawnerEntity()
		{
			time = 5;
		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			GenerateBird();//first bird
		}
		
		private void RandomIntialize()
		{
			// The delay is time plus GetRandom() times half of time, e.g. 5 + 0.4 * 2.5 = 6.
			birdSpawning = new Alarm (Global.GetRandom() * (time / 2) + time, GenerateBird);
			RunAction(birdSpawning);
		}
		
		private void GenerateBird()
		{
			(Director.Instance.CurrentScene as World.BaseWorld).AddGameEntity(new BirdAnimationEntity());
			RandomIntialize();//restart
		}
	}
}
