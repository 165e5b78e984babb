/*
 * Draws a vertical menu of text choices that tracks one highlighted index and runs the matching
 * entry of Functions. A held touch moves the highlight to the choice under it. Lifting the touch
 * over a choice picks it and runs it. Up and Down move the highlight with wrap-around, and Cross
 * runs the highlighted choice. The choices are built in the constructor but only become children
 * in OnEnter, which also applies their colours. Functions is filled by the caller and may be
 * shorter than the choice list.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC;
using DimensionC.AssetGetter;
using DimensionC.Support;
using DimensionC.World;
namespace DimensionC.Entity.UI.Window
{
	public class FixedSelectionEntity : BaseEntity
	{
		private Vector4 UNCHOSEN_COLOR = new Vector4(1, 1, 1, 1);
		private Vector4 CHOSEN_COLOR = new Vector4(1, 0.9f, 0.5f, 1);
		private List<Text> textChoices;
		private int currentIndex;
		private SoundPlayer moveSound;
		private SoundPlayer selectionSound;
		public List<Action> Functions { get; set; }
		
		public List<Text> TextChoices{get{return textChoices;}}
		public int CurrentIndex{get{return currentIndex;}}
		public SoundPlayer DefaultSelectionSound { get; set; }
		public FixedSelectionEntity(List<string> choices)
		{
		    // The entity sits at half the screen height, and each choice's position is an offset
		    // from here.
		    Position = new Vector2(0, Global.ScreenSize.Y/2);
			Functions = new List<Action>();
			
			currentIndex = 0;
			textChoices = new List<Text>();
			Text t;
			for (int i = 0; i < choices.Count; i++)
			{
				t = new Text(choices[i], FontGetter.GetFont(FontSize.Medium));
				t.CenterOO();
				// The row offset uses integer division: with 3 choices, Count / 2 = 1 gives rows
				// 1, 0 and -1 times (font size + 10), so the first choice is on top; with 4
				// choices the rows are 2, 1, 0 and -1.
				t.Position = new Vector2((Global.ScreenSize.X / 2), (choices.Count / 2 - i) * (FontGetter.GetFontSize(FontSize.Medium) + 10));
				textChoices.Add(t);
			}
			
			layer = LayerConstant.WINDOW_LAYER;
			
			moveSound = Global.menuMoveSound;
			selectionSound = Global.menuConfirmSound;
			
		}
		
		public override void OnEnter ()
		{
			base.OnEnter ();
			
			foreach(Text t in textChoices)
			{
				AddChild(t, 1);
			}
			
			UpdateList();
		}
		
		private void UpdateList()
		{
			foreach(Text t in textChoices)
			{
				t.Color = new Vector4(UNCHOSEN_COLOR.R, UNCHOSEN_COLOR.G, UNCHOSEN_COLOR.B, UNCHOSEN_COLOR.A);
			}
			
			// Every choice is reset first, so only the current index keeps the chosen tint.
			textChoices[currentIndex].Color = new Vector4(CHOSEN_COLOR.R, CHOSEN_COLOR.G, CHOSEN_COLOR.B, CHOSEN_COLOR.A);
		}
		
        private void CrossPressed()
        {
            // The bound check lets Functions be shorter than the choices; an index with no action,
            // or a null one, plays no sound and runs nothing.
            if (currentIndex <= Functions.Count - 1 && (Functions[currentIndex] != null))
            {
                // The optional DefaultSelectionSound and the fixed confirm sound can both play on
                // the same pick.
                if (DefaultSelectionSound != null) DefaultSelectionSound.Play();
                selectionSound.Play();
                Functions[currentIndex]();
            }
        }
		public override void Update (float dt)
		{
			base.Update (dt);
			
            // The checks form one else-if chain, so touch input in a frame takes priority over the
            // Up, Down and Cross buttons.
            if (Input2.Touch00.Down)
            {
                Vector2 touchPos = Input2.Touch00.Pos;
                // Maps the -1 to 1 touch range to pixels: Pos (0, 0) becomes half the screen size,
                // and the entity's Position is then subtracted.
                touchPos += new Vector2(1, 1);
                touchPos *= Global.ScreenSize;
                touchPos /= 2;
                touchPos = touchPos - Position;

                for (int i = 0; i < textChoices.Count; i++)
                {
                    // Box starts at Position-Origin but ends at Position+size, so it depends on
                    // the origin CenterOO set.
                    Bounds2 b = new Bounds2(textChoices[i].Position - textChoices[i].Origin, textChoices[i].Position + new Vector2(textChoices[i].Width, textChoices[i].Height));

                    if(b.IsInside(touchPos))
                    {
                        if(currentIndex != i)
                            moveSound.Play();
                        currentIndex = i;
                    UpdateList();
                        // The first choice that contains the touch wins.
                        break;
                    } 
                }
            }
            else if (Input2.Touch00.Release)
            {
                Vector2 touchPos = Input2.Touch00.Pos;
                touchPos += new Vector2(1, 1);
                touchPos *= Global.ScreenSize;
                touchPos /= 2;
                touchPos = touchPos - Position;

                for (int i = 0; i < textChoices.Count; i++)
                {
                    Bounds2 b = new Bounds2(textChoices[i].Position - textChoices[i].Origin, textChoices[i].Position + new Vector2(textChoices[i].Width, textChoices[i].Height));

                    if (b.IsInside(touchPos))
                    {
                        if (currentIndex != i)
                            moveSound.Play();
                        currentIndex = i;
                        // A release runs whatever lies under the lifted touch, even if the held
                        // touch had highlighted a different choice.
                        CrossPressed();
                        break;
                    }
                }
            }
            else if(GameInput.Up() == GameInputButtonState.Pressed)
			{
				// Up wraps from the first choice to the last; with 3 choices, index 0 becomes 2.
				currentIndex --;
				if(currentIndex < 0)
				{
					currentIndex = textChoices.Count - 1;
				}
				moveSound.Play();
				UpdateList();
			}
			else if(GameInput.Down() == GameInputButtonState.Pressed)
			{
				// Down wraps with modulo; with 3 choices, index 2 becomes (2 + 1) % 3 = 0.
				currentIndex = (currentIndex + 1) % textChoices.Count;
				moveSound.Play();
				UpdateList();
			}
			else if(Input2.GamePad0.Cross.Press)
			{
                CrossPressed();
			}
		}
	}
}
