// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.HighLevel.GameEngine2D actions), written from the game's calls, not Sony's code.
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public delegate float DTween(float t);

	public class ActionBase
	{
		public bool IsRunning { get; internal set; }

		internal Node Target;

		// Called when the action is (re)started on its node.
		internal virtual void Start()
		{
		}

		public virtual void Update(float dt)
		{
		}
	}

	public abstract class ActionWithDuration : ActionBase
	{
		internal float Duration;
		internal float Elapsed;

		protected ActionWithDuration(float duration)
		{
			Duration = duration;
		}

		internal override void Start()
		{
			Elapsed = 0f;
		}

		public override void Update(float dt)
		{
			Elapsed += dt;
			Apply(Duration > 0f ? System.Math.Min(Elapsed / Duration, 1f) : 1f);
			// Stops in the same update in which the duration is reached.
			if (Elapsed >= Duration)
				IsRunning = false;
		}

		internal virtual void Apply(float progress)
		{
		}
	}

	public class DelayTime : ActionWithDuration
	{
		public DelayTime(float duration) : base(duration)
		{
		}
	}

	public abstract class ActionTweenGeneric<T> : ActionWithDuration
	{
		public T TargetValue { get; set; }
		public DTween Tween { get; set; }

		private T startValue;

		protected ActionTweenGeneric(T target, float duration) : base(duration)
		{
			TargetValue = target;
		}

		internal override void Start()
		{
			base.Start();
			startValue = Get();
		}

		internal override void Apply(float progress)
		{
			if (progress >= 1f)
			{
				Set(TargetValue);
				return;
			}
			Set(Lerp(startValue, TargetValue, Tween != null ? Tween(progress) : progress));
		}

		internal abstract T Get();
		internal abstract void Set(T value);
		internal abstract T Lerp(T from, T to, float t);

		internal static float Lerp(float from, float to, float t)
		{
			return from + (to - from) * t;
		}
	}

	public class MoveTo : ActionTweenGeneric<Vector2>
	{
		public MoveTo(Vector2 target, float duration) : base(target, duration) { }
		internal override Vector2 Get() { return Target.Position; }
		internal override void Set(Vector2 value) { Target.Position = value; }
		internal override Vector2 Lerp(Vector2 a, Vector2 b, float t) { return new Vector2(Lerp(a.X, b.X, t), Lerp(a.Y, b.Y, t)); }
	}

	public class ScaleTo : ActionTweenGeneric<Vector2>
	{
		public ScaleTo(Vector2 target, float duration) : base(target, duration) { }
		internal override Vector2 Get() { return Target.Scale; }
		internal override void Set(Vector2 value) { Target.Scale = value; }
		internal override Vector2 Lerp(Vector2 a, Vector2 b, float t) { return new Vector2(Lerp(a.X, b.X, t), Lerp(a.Y, b.Y, t)); }
	}

	// The target is a unit direction; the node's Angle turns to it.
	public class RotateTo : ActionTweenGeneric<Vector2>
	{
		public RotateTo(Vector2 unitDirection, float duration) : base(unitDirection, duration) { }
		internal override Vector2 Get() { return new Vector2((float)System.Math.Cos(Target.Angle), (float)System.Math.Sin(Target.Angle)); }
		internal override void Set(Vector2 value) { Target.Angle = (float)System.Math.Atan2(value.Y, value.X); }
		internal override Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			float from = (float)System.Math.Atan2(a.Y, a.X);
			float angle = Lerp(from, (float)System.Math.Atan2(b.Y, b.X), t);
			return new Vector2((float)System.Math.Cos(angle), (float)System.Math.Sin(angle));
		}
	}

	public class TintTo : ActionTweenGeneric<Vector4>
	{
		public TintTo(Vector4 target, float duration) : base(target, duration) { }
		internal override Vector4 Get() { return ((SpriteBase)Target).Color; }
		internal override void Set(Vector4 value) { ((SpriteBase)Target).Color = value; }
		internal override Vector4 Lerp(Vector4 a, Vector4 b, float t)
		{
			return new Vector4(Lerp(a.X, b.X, t), Lerp(a.Y, b.Y, t), Lerp(a.Z, b.Z, t), Lerp(a.W, b.W, t));
		}
	}

	internal static class ActionManager
	{
		private static List<ActionBase> actions = new List<ActionBase>();

		public static void Run(ActionBase action, Node target)
		{
			action.Target = target;
			action.IsRunning = true;
			action.Start();
			if (!actions.Contains(action))
				actions.Add(action);
		}

		public static void StopAll(Node target)
		{
			foreach (ActionBase action in actions.ToArray())
			{
				if (action.Target == target)
				{
					action.IsRunning = false;
					actions.Remove(action);
				}
			}
		}

		// Actions of nodes that are not in the running scene wait until they are.
		public static void Update(float dt)
		{
			foreach (ActionBase action in actions.ToArray())
			{
				if (action.IsRunning && action.Target.IsRunning)
					action.Update(dt);
				if (!action.IsRunning)
					actions.Remove(action);
			}
		}
	}
}
