using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

using DimensionC.World;

namespace DimensionC.Entity
{
	/// <summary>
	/// The base game class in the game
	/// </summary>
	public class BaseEntity : Node
	{
		/// <summary>
		/// The entity layer
		/// </summary>
		private int _layer;
		
		/// <summary>
		/// The graphics.
		/// </summary>
		private SpriteBase _graphics;

		/// <summary>
		/// Gets or sets the layer.
		/// </summary>
		/// <value>
		/// The layer.
		/// </value>
		public int layer
		{
			get
			{
				return _layer;
			}
			// Setting a new layer while the entity is in a scene removes it and adds it again,
			// because the layer is only read when the entity is added.
			set
			{	
				// Dont need to rebuild scene if the entity isnt in the scene
				if (Parent == null)
				{
					_layer = value;
				}
				// Dont need to rebuild scene if the layers are the same
				else if (_layer == value)
				{
					return;
				}
				// Remove and add the entity into the scene with the new layer
				else
				{
					// This assumes the parent is the current scene and that the scene is a
					// BaseWorld; other cases are not handled here.
					Director.Instance.CurrentScene.RemoveChild(this, false);
					
					_layer = value;
						
					(Director.Instance.CurrentScene as BaseWorld).AddGameEntity(this);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the graphics.
		/// </summary>
		/// <value>
		/// The graphics.
		/// </value>
		public virtual SpriteBase graphics
		{
			get
			{
				return _graphics;
			}
			set
			{
				_graphics = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DimensionC.Entity.BaseEntity"/> class.
		/// </summary>
		public BaseEntity ()
		{
			// Set low default layer
			layer = 0;
		}

		/// <summary>
		/// Raises the enter event.
		/// </summary>
		public override void OnEnter()
		{	
			base.OnEnter ();

			// Set up the Default Update functions call
			ScheduleUpdate (0);
			
			// If it has graphics, add it to this scene if its not in a scene yet
			if (graphics != null && graphics.Parent == null)
			{
				// The graphics are added only once, so an entity entering again does not add them
				// twice.
				AddChild(graphics);
			}
		}

		/// <summary>
		/// Raises the exit event.
		/// </summary>
		public override void OnExit()
		{
			base.OnExit ();

			// Stop the default update and clear all of its actions
			UnscheduleUpdate ();
			// The updates are stopped before the children are cleared, in the same order as in
			// BaseWorld.OnExit.
			StopAllActions ();

			// Clear all the entity children
			RemoveAllChildren(true);
		}
	}
}
