// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.HighLevel.GameEngine2D.Director), written from the game's calls, not Sony's code.
// Runs the scenes frame by frame at a fixed 1/60 s while standard input gives steps, and draws nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public class Director
	{
		private const float FRAME_TIME = 1f / 60f;

		public static Director Instance;

		public GraphicsContextAlpha GL;

		public Scene CurrentScene { get; private set; }

		// Seconds of frames run since the start.
		internal static double FrameTime;

		/// <summary>
		/// spritesCapacity and drawHelpersCapacity are ignored in this stub; the SDK's Director
		/// uses them to size its sprite and draw-helper buffers.
		/// </summary>
		public static void Initialize(uint spritesCapacity = 500, uint drawHelpersCapacity = 400, GraphicsContext context = null)
		{
			Instance = new Director();
			Instance.GL = new GraphicsContextAlpha(context ?? new GraphicsContext());
		}

		/// <summary>
		/// manualLoop is ignored in this stub, which always loops. The SDK returns at once when it
		/// is true, leaving the loop to the caller.
		/// </summary>
		public void RunWithScene(Scene scene, bool manualLoop = false)
		{
			ReplaceScene(scene);
			while (InputScript.NextFrame(this))
			{
				Scheduler.Update(FRAME_TIME);
				ActionManager.Update(FRAME_TIME);
				FrameTime += FRAME_TIME;
				Render(CurrentScene);
			}
		}

		public void ReplaceScene(Scene scene)
		{
			if (CurrentScene != null && CurrentScene.IsRunning)
				CurrentScene.OnExit();
			CurrentScene = scene;
			Console.WriteLine("scene: " + scene.GetType().Name);
			scene.OnEnter();
		}

		private static void Render(Node node)
		{
			if (node == null || !node.Visible)
				return;
			node.Draw();
			foreach (Node child in node.Children.ToArray())
				Render(child);
		}

		// The current scene's visible nodes in draw order, positions in screen pixels.
		internal string Show()
		{
			StringBuilder sb = new StringBuilder();
			if (CurrentScene != null)
				Show(CurrentScene, new Vector2(0f, 0f), sb);
			return sb.ToString();
		}

		private static void Show(Node node, Vector2 origin, StringBuilder sb)
		{
			if (!node.Visible)
				return;
			Vector2 at = origin + node.Position;
			if (node is Label)
			{
				Label label = (Label)node;
				sb.AppendLine("label \"" + label.Text + "\" at " + Pair(at.X, at.Y) + " color ("
					+ Number(label.Color.R) + "," + Number(label.Color.G) + "," + Number(label.Color.B) + "," + Number(label.Color.A) + ")");
			}
			else if (node is SpriteTile && ((SpriteTile)node).TextureInfo != null)
			{
				SpriteTile sprite = (SpriteTile)node;
				string path = sprite.TextureInfo.Texture.FileName;
				int index = path.IndexOf("/graphics/");
				sb.AppendLine("sprite " + (index >= 0 ? path.Substring(index + "/graphics/".Length) : path) + " tile " + sprite.TileIndex1D
					+ " at " + Pair(at.X, at.Y) + " alpha " + Number(sprite.Color.A));
			}
			foreach (Node child in node.Children)
				Show(child, at, sb);
		}

		private static string Pair(float x, float y)
		{
			return "(" + Number(x) + "," + Number(y) + ")";
		}

		private static string Number(float f)
		{
			return f.ToString("0.##", CultureInfo.InvariantCulture);
		}
	}

	// Reads the steps from standard input, one line at a time, as each one is needed.
	internal static class InputScript
	{
		private const int IDLE_FRAMES = 30;
		private const float SCREEN_WIDTH = 960f;
		private const float SCREEN_HEIGHT = 544f;

		private class Frame
		{
			public List<string> Pressed = new List<string>();
			public int Phase;
			public Vector2 Stick;
			public Vector2? Touch;
			public bool TouchDown, TouchPress, TouchRelease;
		}

		private static Queue<Frame> frames = new Queue<Frame>();

		public static bool NextFrame(Director director)
		{
			while (frames.Count == 0)
			{
				string line = Console.In.ReadLine();
				if (line == null)
					return false;
				Parse(line.Trim(), director);
			}
			Apply(frames.Dequeue());
			return true;
		}

		private static void Parse(string line, Director director)
		{
			if (line.Length == 0 || line.StartsWith("#"))
				return;
			string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words[0] == "show")
			{
				Console.Write(director.Show());
				return;
			}
			if (words[0] == "wait")
			{
				int count;
				if (words.Length != 2 || !int.TryParse(words[1], out count))
				{
					Console.WriteLine("input: unknown word " + line);
					return;
				}
				Idle(count);
				return;
			}
			if (words[0] == "touch")
			{
				List<Vector2> points = new List<Vector2>();
				for (int i = 1; i < words.Length; i++)
				{
					Vector2 p;
					if (!ParsePair(words[i], out p))
					{
						Console.WriteLine("input: unknown word " + words[i]);
						return;
					}
					points.Add(new Vector2(p.X / SCREEN_WIDTH * 2f - 1f, p.Y / SCREEN_HEIGHT * 2f - 1f));
				}
				if (points.Count == 0)
					return;
				for (int i = 0; i < points.Count; i++)
					frames.Enqueue(new Frame { Touch = points[i], TouchDown = true, TouchPress = i == 0 });
				frames.Enqueue(new Frame { Touch = points[points.Count - 1], TouchRelease = true });
				Idle(IDLE_FRAMES);
				return;
			}
			List<string> buttons = new List<string>();
			Vector2 stick = new Vector2(0f, 0f);
			for (int i = 0; i < words.Length; i++)
			{
				if (words[i] == "stick" && i + 1 < words.Length && ParsePair(words[i + 1], out stick))
				{
					i++;
				}
				else if (Array.IndexOf(ButtonNames, words[i]) >= 0)
				{
					buttons.Add(words[i]);
				}
				else
				{
					Console.WriteLine("input: unknown word " + words[i]);
					return;
				}
			}
			for (int phase = 0; phase < 3; phase++)
				frames.Enqueue(new Frame { Pressed = buttons, Phase = phase, Stick = stick });
			Idle(IDLE_FRAMES);
		}

		private static readonly string[] ButtonNames = { "Left", "Right", "Up", "Down", "Cross", "Circle", "Triangle", "Start", "L", "R" };

		private static void Idle(int count)
		{
			for (int i = 0; i < count; i++)
				frames.Enqueue(new Frame());
		}

		private static bool ParsePair(string word, out Vector2 pair)
		{
			pair = new Vector2(0f, 0f);
			string[] parts = word.Split(',');
			float x, y;
			if (parts.Length != 2
				|| !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				|| !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
				return false;
			pair = new Vector2(x, y);
			return true;
		}

		// Phase 0 presses the buttons, phase 1 holds them, phase 2 releases them.
		private static void Apply(Frame frame)
		{
			GamePadData pad = Input2.GamePad0;
			ButtonState[] states = { pad.Left, pad.Right, pad.Up, pad.Down, pad.Cross, pad.Circle, pad.Triangle, pad.Start, pad.L, pad.R };
			for (int i = 0; i < states.Length; i++)
			{
				bool on = frame.Pressed.Contains(ButtonNames[i]);
				states[i].Set(on && frame.Phase < 2, on && frame.Phase == 0, on && frame.Phase == 2);
			}
			pad.AnalogLeft = frame.Stick;
			TouchData touch = Input2.Touch00;
			if (frame.Touch.HasValue)
				touch.Pos = frame.Touch.Value;
			touch.Set(frame.TouchDown, frame.TouchPress, frame.TouchRelease);
		}
	}
}
