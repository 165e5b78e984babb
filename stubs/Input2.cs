// Stand-in for Sony's PlayStation Mobile SDK (Sce.PlayStation.HighLevel.GameEngine2D.Input2), written from the game's calls, not Sony's code.
// The gamepad and the touch screen are fed from standard input by the Director's frame loop (see InputScript).
using Sce.PlayStation.Core;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public class ButtonState
	{
		public bool Down { get; internal set; }
		public bool Press { get; internal set; }
		public bool Release { get; internal set; }

		internal void Set(bool down, bool press, bool release)
		{
			Down = down;
			Press = press;
			Release = release;
		}
	}

	public class TouchData : ButtonState
	{
		// -1..1 on both axes, y up.
		public Vector2 Pos { get; internal set; }
	}

	public class GamePadData
	{
		public ButtonState Left = new ButtonState();
		public ButtonState Up = new ButtonState();
		public ButtonState Right = new ButtonState();
		public ButtonState Down = new ButtonState();
		public ButtonState Triangle = new ButtonState();
		public ButtonState Circle = new ButtonState();
		public ButtonState Cross = new ButtonState();
		public ButtonState Start = new ButtonState();
		public ButtonState L = new ButtonState();
		public ButtonState R = new ButtonState();

		public Vector2 AnalogLeft { get; internal set; }
	}

	public static class Input2
	{
		public static readonly TouchData Touch00 = new TouchData();
		public static readonly GamePadData GamePad0 = new GamePadData();
	}
}
