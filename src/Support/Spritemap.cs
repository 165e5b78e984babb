using System;
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace DimensionC.Support
{
	struct SpriteInfo
	{
		public int[] frames;
		
		public float framesPerSecond;
		public bool isLooping;
		
		public SpriteInfo(int[] frames, float framesPerSecond, bool isLooping)
		{
			this.frames = frames;
			this.framesPerSecond = framesPerSecond;
			this.isLooping = isLooping;
		}
	}
	
	/// <summary>
	/// Tile sprite that plays named frame sequences at a set frames-per-second rate.
	/// </summary>
	public class Spritemap : SpriteTile
	{
		private Dictionary<string, SpriteInfo> animations;
		
		float currentIndex;
		public string CurrentAnimation {get;set;}
		
		public Spritemap(TextureInfo textureInfo) : base(textureInfo, 0)
		{
			currentIndex = 0f;
			CurrentAnimation = "";
			
			animations = new Dictionary<string, SpriteInfo>();
		}
		
		public void AddAnimation(string name, int[] frames, float framesPerSecond = 0, bool isLooping = false)
		{
			animations.Add(name, new SpriteInfo(frames, framesPerSecond, isLooping));
		}
		
		public void PlayAnimation(string name, bool reset = false)
		{
			if(name != CurrentAnimation || reset)
			{
				// Playing the current animation again doesn't restart it unless reset is true.
				currentIndex = 0f;
				CurrentAnimation = name;
			}
		}
		
		public override void Update (float dt)
		{
			//do the animation stuff in here
			base.Update(dt);
			
			// An unknown name, such as the starting empty name, leaves the tile as it is.
			if(animations.ContainsKey(CurrentAnimation))
			{
				currentIndex += dt * animations[CurrentAnimation].framesPerSecond;
				
				//if the index is greater than the number of animations
				if(currentIndex >= animations[CurrentAnimation].frames.Length)
				{
					if(animations[CurrentAnimation].isLooping)
					{
						//do loop stuff, make sure the index is right if it is overflowed
						while(currentIndex >= animations[CurrentAnimation].frames.Length)
						{
							// Wraps instead of clamping; for example index 7.3 in a 3-frame loop
							// becomes 1.3.
							currentIndex -= animations[CurrentAnimation].frames.Length;
						}
					}
					else
					{
						//set the current Index to the last animation frame
						currentIndex = animations[CurrentAnimation].frames.Length - 1;
					}
				}			
				// The fractional index is truncated to pick the frame, so 1.3 shows frames[1].
				TileIndex1D = animations[CurrentAnimation].frames[(int)(currentIndex)];
			}
		}
	}
}
