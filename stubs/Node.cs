// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.HighLevel.GameEngine2D), written from the game's calls, not Sony's code.
// The node tree: parents, draw order, enter and exit, scheduled updates and actions. Nothing is rendered.
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public class Node
	{
		public bool Visible = true;
		public ICamera Camera;

		public Vector2 Position { get; set; }
		public Vector2 Scale { get; set; }
		public float Angle { get; set; }

		public Node Parent { get; private set; }
		public List<Node> Children { get; private set; }
		public bool IsRunning { get; private set; }

		internal int Order;

		public Node()
		{
			Scale = Vector2.One;
			Children = new List<Node>();
		}

		public void AddChild(Node child)
		{
			AddChild(child, 0);
		}

		public void AddChild(Node child, int order)
		{
			if (child.Parent != null)
				throw new InvalidOperationException(child.GetType().Name + " already has a parent");
			child.Parent = this;
			child.Order = order;
			// Kept sorted by order; equal orders keep the order they were added in.
			int index = Children.Count;
			while (index > 0 && Children[index - 1].Order > order)
				index--;
			Children.Insert(index, child);
			if (IsRunning)
				child.OnEnter();
		}

		public void RemoveChild(Node child, bool doCleanup)
		{
			if (!Children.Remove(child))
				return;
			if (child.IsRunning)
				child.OnExit();
			if (doCleanup)
				child.Cleanup();
			child.Parent = null;
		}

		public void RemoveAllChildren(bool doCleanup)
		{
			foreach (Node child in Children.ToArray())
				RemoveChild(child, doCleanup);
		}

		private void Cleanup()
		{
			StopAllActions();
			UnscheduleUpdate();
			foreach (Node child in Children.ToArray())
				child.Cleanup();
		}

		/// <summary>
		/// Does nothing in this stub; in the SDK it makes the node and its descendants dispose
		/// themselves when they exit.
		/// </summary>
		public void RegisterDisposeOnExitRecursive()
		{
		}

		public void Rotate(float angle)
		{
			Angle += angle;
		}

		public void RunAction(ActionBase action)
		{
			ActionManager.Run(action, this);
		}

		public void StopAllActions()
		{
			ActionManager.StopAll(this);
		}

		/// <summary>
		/// priority is ignored in this stub: nodes update in the order they were scheduled, while
		/// the SDK's scheduler orders them by priority.
		/// </summary>
		public void ScheduleUpdate(int priority = 0)
		{
			Scheduler.Schedule(this);
		}

		public void UnscheduleUpdate()
		{
			Scheduler.Unschedule(this);
		}

		public virtual void OnEnter()
		{
			IsRunning = true;
			foreach (Node child in Children.ToArray())
				child.OnEnter();
		}

		public virtual void OnExit()
		{
			foreach (Node child in Children.ToArray())
			{
				if (child.IsRunning)
					child.OnExit();
			}
			IsRunning = false;
		}

		public virtual void Update(float dt)
		{
		}

		public virtual void Draw()
		{
		}
	}

	public class Scene : Node
	{
		public Scene()
		{
			Camera = new Camera2D();
		}
	}

	public abstract class SpriteBase : Node
	{
		public Vector4 Color = new Vector4(1f, 1f, 1f, 1f);
		public TextureInfo TextureInfo;

		/// <summary>
		/// Both overloads leave the sprite unchanged in this stub; in the SDK they shift the
		/// sprite's quad to centre it on the node.
		/// </summary>
		public void CenterSprite()
		{
		}

		public void CenterSprite(Vector2 center)
		{
		}
	}

	public class SpriteTile : SpriteBase
	{
		public int TileIndex1D { get; set; }

		public SpriteTile()
		{
		}

		public SpriteTile(TextureInfo textureInfo)
		{
			TextureInfo = textureInfo;
		}

		public SpriteTile(TextureInfo textureInfo, Vector2i tile)
		{
			TextureInfo = textureInfo;
			TileIndex1D = tile.X + tile.Y * textureInfo.NumTiles.X;
		}

		public SpriteTile(TextureInfo textureInfo, int tileIndex)
		{
			TextureInfo = textureInfo;
			TileIndex1D = tileIndex;
		}
	}

	public class Label : Node
	{
		public string Text;
		public Vector4 Color = new Vector4(1f, 1f, 1f, 1f);
		public FontMap FontMap;

		public Label(string text, FontMap fontMap = null)
		{
			Text = text;
			FontMap = fontMap;
		}

		// The text's box: each character about 0.6 of the font's height wide.
		public Bounds2 GetlContentLocalBounds()
		{
			float height = FontMap != null ? FontMap.CharPixelHeight : 0f;
			int length = Text != null ? Text.Length : 0;
			return new Bounds2(new Vector2(0f, 0f), new Vector2(length * height * 0.6f, height));
		}
	}

	internal static class Scheduler
	{
		private static List<Node> nodes = new List<Node>();

		public static void Schedule(Node node)
		{
			if (!nodes.Contains(node))
				nodes.Add(node);
		}

		public static void Unschedule(Node node)
		{
			nodes.Remove(node);
		}

		public static void Update(float dt)
		{
			foreach (Node node in nodes.ToArray())
			{
				if (node.IsRunning && nodes.Contains(node))
					node.Update(dt);
			}
		}
	}
}
