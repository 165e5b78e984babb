/*
 * Turns the left analog stick and the d-pad into per-direction button states. Update must run once
 * per frame so that the previous stick value is kept in oldAnalog and the new one in
 * currentAnalog. Each direction method takes the stick angle with Atan2 and treats a length of 0.3
 * or less as centred. It returns Pressed when the stick enters that direction's sector, Down while
 * it stays there, Released when it leaves and Up otherwise. A d-pad Press, Down or Release for the
 * same direction then replaces the stick result.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core.Input;

namespace DimensionC
{
	public static class GameInput
	{
		/// <summary>
		/// Stick vectors from the previous and the latest Update call; the direction methods
		/// compare the two to detect edges.
		/// </summary>
		private static Vector2 oldAnalog;
		private static Vector2 currentAnalog;
		
		/// <summary>
		/// Dead-zone radius: a stick vector must be longer than this to count as pointing anywhere.
		/// </summary>
		private const float CHNAGE_AMOUNT = 0.3f;
		
		public static GameInputButtonState Left ()
		{
			GameInputButtonState r = GameInputButtonState.Up;
			
			// Atan2 gives degrees in the range -180 to 180; both old and current angles are
			// computed, even for a centred stick, but they are only used past the length checks.
			float oldCard = FMath.Degrees(FMath.Atan2(oldAnalog.Y, oldAnalog.X));
			float currentCard = FMath.Degrees(FMath.Atan2(currentAnalog.Y, currentAnalog.X));
			
			if (oldAnalog.Length() > CHNAGE_AMOUNT)
			{
				if (currentAnalog.Length() > CHNAGE_AMOUNT)
				{
					// The left sector is beyond 135 degrees either way: a stick at (-1, 0) gives
					// 180 and counts, while exactly 135 does not.
					if (currentCard > 135 || currentCard < -135)
					{
						if (oldCard > 135 || oldCard < -135)
						{
							r = GameInputButtonState.Down;
						}
						else
						{
							r = GameInputButtonState.Pressed;
						}
					}
					else if (oldCard > 135 || oldCard < -135)
					{
						r = GameInputButtonState.Released;
					}
				}
				else if (oldCard > 135 || oldCard < -135)
				{
					// Returning to the dead zone reports Released only if the stick was pointing left.
					r = GameInputButtonState.Released;
				}
			}
			else
			{
				if (currentAnalog.Length() > CHNAGE_AMOUNT)
				{
					if (currentCard > 135 || currentCard < -135)
					{
						r = GameInputButtonState.Pressed;
					}
				}
			}
			
			//check if the button was pressed
			if(Input2.GamePad0.Left.Press)
			{
				r = GameInputButtonState.Pressed;
			}
			else if(Input2.GamePad0.Left.Down)
			{
				r = GameInputButtonState.Down;
			}
			else if(Input2.GamePad0.Left.Release)
			{
				r = GameInputButtonState.Released;
			}
			
			// Any d-pad Left state overrides the stick, so a held d-pad reads Down even while the
			// stick is just entering the sector.
			return r;
		}
		
		public static GameInputButtonState Right ()
		{
			GameInputButtonState r = GameInputButtonState.Up;
			
			float oldCard= FMath.Degrees(FMath.Atan2(oldAnalog.Y, oldAnalog.X));
			float currentCard = FMath.Degrees(FMath.Atan2(currentAnalog.Y, currentAnalog.X));
			
			if (oldAnalog.Length() > CHNAGE_AMOUNT)
			{
				if (currentAnalog.Length() > CHNAGE_AMOUNT)
				{
					// The right sector runs from -45 to 45 degrees, both exclusive: 30 counts,
					// while exactly 45 or -45 falls in no sector.
					if ((0 <= currentCard && currentCard < 45) || (0 >= currentCard && currentCard > -45))
					{
						if ((0 <= oldCard && oldCard < 45) || (0 >= oldCard && oldCard > -45))
						{
							r = GameInputButtonState.Down;
						}
						else
						{
							r = GameInputButtonState.Pressed;
						}
					}
					else if ((0 <= oldCard && oldCard < 45) || (0 >= oldCard && oldCard > -45))
					{
						r = GameInputButtonState.Released;
					}
				}
				else if ((0 <= oldCard && oldCard < 45) || (0 >= oldCard && oldCard > -45))
				{
					r = GameInputButtonState.Released;
				}
			}
			else
			{
				if (currentAnalog.Length() > CHNAGE_AMOUNT)
				{
					if ((0 <= currentCard && currentCard < 45) || (0 >= currentCard && currentCard > -45))
					{
						r = GameInputButtonState.Pressed;
					}
				}
			}
			
			//check if the button was pressed
			if(Input2.GamePad0.Right.Press)
			{
				r = GameInputButtonState.Pressed;
			}
			else if(Input2.GamePad0.Right.Down)
			{
				r = GameInputButtonState.Down;
			}
			else if(Input2.GamePad0.Right.Release)
			{
				r = GameInputButtonState.Released;
			}
			
			return r;
		}
		
		public static GameInputButtonState Up ()
		{
			GameInputButtonState r = GameInputButtonState.Up;
			
			float oldCard = FMath.Degrees(FMath.Atan2(oldAnalog.Y, oldAnalog.X));
			float currentCard = FMath.Degrees(FMath.Atan2(currentAnalog.Y, currentAnalog.X));
			
			if (oldAnalog.Length() > CHNAGE_AMOUNT)
			{
				if (currentAnalog.Length() > CHNAGE_AMOUNT)
				{
					// The up sector is strictly between -135 and -45, so a stick at (0, -1) gives
					// -90 and counts.
					if (currentCard > -135 && currentCard < -45)
					{
						if (oldCard > -135 && oldCard < -45)
						{
							r = GameInputButtonState.Down;
						}
						else
						{
							r = GameInputButtonState.Pressed;
						}
					}
					else if (oldCard > -135 && oldCard < -45)
					{
						r = GameInputButtonState.Released;
					}
				}
				else if (oldCard > -135 && oldCard < -45)
				{
					r = GameInputButtonState.Released;
				}
			}
			else
			{
				if (currentAnalog.Length() > CHNAGE_AMOUNT)
				{
					if (currentCard > -135 && currentCard < -45)
					{
						r = GameInputButtonState.Pressed;
					}
				}
			}
			
			//check if the button was pressed
			if(Input2.GamePad0.Up.Press)
			{
				r = GameInputButtonState.Pressed;
			}
			else if(Input2.GamePad0.Up.Down)
			{
				r = GameInputButtonState.Down;
			}
			else if(Input2.GamePad0.Up.Release)
			{
				r = GameInputButtonState.Released;
			}
			
			return r;
		}
		
		public static GameInputButtonState Down ()
		{
			GameInputButtonState r = GameInputButtonState.Up;
			
			float oldCard = FMath.Degrees(FMath.Atan2(oldAnalog.Y, oldAnalog.X));
			float currentCard = FMath.Degrees(FMath.Atan2(currentAnalog.Y, currentAnalog.X));
			
			if (oldAnalog.Length() > CHNAGE_AMOUNT)
			{
				if (currentAnalog.Length() > CHNAGE_AMOUNT)
				{
					// The down sector is strictly between 45 and 135, so a stick at (0, 1) gives
					// 90 and counts.
					if (currentCard > 45 && currentCard < 135)
					{
						if (oldCard > 45 && oldCard < 135)
						{
							r = GameInputButtonState.Down;
						}
						else
						{
							r = GameInputButtonState.Pressed;
						}
					}
					else if (oldCard > 45 && oldCard < 135)
					{
						r = GameInputButtonState.Released;
					}
				}
				else if (oldCard > 45 && oldCard < 135)
				{
					r = GameInputButtonState.Released;
				}
			}
			else
			{
				if (currentAnalog.Length() > CHNAGE_AMOUNT)
				{
					if (currentCard > 45 && currentCard < 135)
					{
						r = GameInputButtonState.Pressed;
					}
				}
			}
			
			//check if the button was pressed
			if(Input2.GamePad0.Down.Press)
			{
				r = GameInputButtonState.Pressed;
			}
			else if(Input2.GamePad0.Down.Down)
			{
				r = GameInputButtonState.Down;
			}
			else if(Input2.GamePad0.Down.Release)
			{
				r = GameInputButtonState.Released;
			}
			
			return r;
		}
		
		public static void Update (float dt)
		{
			// If this is skipped for a frame, old and current stay equal, so a stick that just
			// moved reads Down instead of a fresh Pressed.
			oldAnalog = currentAnalog;
			currentAnalog = Input2.GamePad0.AnalogLeft;
		}
	}
}
