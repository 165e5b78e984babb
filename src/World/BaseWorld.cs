using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using DimensionC.Entity.UI;

using DimensionC.Support;
using DimensionC.AssetGetter;

namespace DimensionC.World
{
	/// <summary>
	/// This is the Base class for all game worlds in the game
	/// </summary>
	public class BaseWorld : Scene
	{
		/// <summary>
		/// The white layer in the world
		/// </summary>
		protected WhiteLayerEntity whiteLayer;

		/// <summary>
		/// Gets the white layer.
		/// </summary>
		/// <value>
		/// The white layer.
		/// </value>
		public WhiteLayerEntity WhiteLayer
		{ 
			get
			{
				return whiteLayer;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DimensionC.World.BaseWorld"/> class.
		/// </summary>
		/// <param name="isLoading">If set to <c>true</c> is loading.</param>
		public BaseWorld (bool isLoading = false)
		{	
			// A loading world gets no white layer, so WhiteLayer stays null there and callers must
			// check it.
			if (!isLoading)
			{
				// Intialize the white layer
				whiteLayer = new WhiteLayerEntity();
			}
		}

		/// <summary>
		/// Raises the enter event.
		/// </summary>
		public override void OnEnter()
		{
			base.OnEnter ();

			// The camera is fitted to the viewport on every enter, so each scene starts with the
			// current screen size.
			Camera.SetViewFromViewport ();

			// Set up the Default Update functions call
			ScheduleUpdate (0);

			// Tell the engine to get rid of everything that's in this scene when it exits
			RegisterDisposeOnExitRecursive();

			// Add the White Layer
			if (whiteLayer != null)
			{
				// Added after the dispose registration, so the white layer is disposed with the
				// rest of the scene when it exits.
				AddGameEntity (whiteLayer);
			}
		}

		/// <summary>
		/// Raises the exit event.
		/// </summary>
		public override void OnExit()
		{
			base.OnExit ();

			// Stop all the actions and unschedule all the updates
			StopAllActions ();
			// The updates are stopped before RemoveAllChildren, so no Update runs on a scene that
			// is being cleared.
			UnscheduleUpdate ();

			// Clear the scene
			RemoveAllChildren(true);
		}

		/// <summary>
		/// Adds the game entity.
		/// </summary>
		/// <param name='gameEntity'>
		/// Game entity.
		/// </param>
		public void AddGameEntity (Entity.BaseEntity gameEntity)
		{
			// The entity's layer is used as the draw order in the scene.
			AddChild (gameEntity, gameEntity.layer);
		}

		/// <summary>
		/// Counts how many times a class has been added
		/// in world children list
		/// </summary>
		/// <returns>
		/// The count.
		/// </returns>
		/// <param name='classType'>
		/// Class type.
		/// </param>
		public int ClassCount (Type classType)
		{
			// The match is on the exact type, so subclasses of classType are not counted, and only
			// direct children are checked.
			int classCount = 0;

			foreach (Node child in Children)
			{
				// If the child type is the class type, increament class count
				if (child.GetType() == classType)
				{
					classCount++;
				}
			}

			return classCount;
		}

		/// <Docs>Time since last frame is stored in dt to be used within this function.</Docs>
		/// <para>Update is the point in the Scene's lifecycle where the Scene will update itself, and its child Node objects to the current frame. A virtual function that can be overridden to automatically update a custom Scene. If called, a scheduler must also be configured to call this function.</para>
		/// <summary>
		/// Called by the scheduler every frame to update the game scene
		/// </summary>
		/// <param name='dt'>
		/// Time since the last frame.
		/// </param>
		public override void Update (float dt)
		{
			// Update the music player
			MusicPlayer.Update(dt);
			
			// Update the game input
			GameInput.Update(dt);
			
			// Music and input are updated before the children, so entities see this frame's input.
			base.Update(dt);
		}
	}
}
