/*
 * Menu window that lists text choices, highlights one, and runs the Action at the same index in
 * Functions when that choice is picked. The constructor lays out the title, the choices and the
 * hint from top to bottom inside the background that WindowEntity sizes, and OnEnter attaches them
 * as children. Each Update copies the background's alpha onto every text so they fade with the
 * window. Then, only while the window is visible, it handles a touch release, Up, Down or Cross,
 * taking at most one of them per frame in that order. UpdateList repaints the colors after any
 * change of currentIndex.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;
using DimensionC.AssetGetter;
using DimensionC.Support;

namespace DimensionC.Entity.UI.Window {
	public class SelectionWindowEntity : WindowEntity {
		private List<Text> textChoices;
		/// <summary>
		/// Matched to the choices by index; callers fill it after construction, and a missing or
		/// null entry makes that choice do nothing when picked.
		/// </summary>
		public List<Action> Functions { get; set; }
		public List<Text> TextChoices {
			get {
				return textChoices;
			}
		}
		private Text windowNameText;
		private Text hintText;
		
		private int currentIndex;
		public int CurrentIndex {
			get {
				return currentIndex;
			}
		}

		private Vector4 UNCHOSEN_COLOR = new Vector4(1, 1, 1, 1);
		private Vector4 CHOSEN_COLOR = new Vector4(1.0f, 0.9f, 0.5f, 1);

		private SoundPlayer selectSound;
		public SoundPlayer DefaultSelectionSound { get; set; }

		/// <summary>
		/// Height is one 32-unit row per choice plus two, e.g. 3 choices give 160. choices must
		/// hold at least one entry, since the first and last texts are indexed below.
		/// </summary>
		public SelectionWindowEntity(string windowName, List<string> choices, string hint) : base((choices.Count + 2) * WINDOW_DISTANCE) {
			this.Position = new Vector2(this.Position.X, this.Position.Y + WINDOW_DISTANCE);
			Functions = new List<Action>();

			this.currentIndex = 0;
			selectSound = SoundGetter.GetSoundPlayer("ui/choose.wav");
			textChoices = new List<Text>();
			Text menuText;
			for (int i = 0; i < choices.Count; i++) {
				menuText = new Text(choices[i], FontGetter.GetFont(FontSize.Small));
				menuText.CenterOO();
				// Rows run down from the top: with a height of 160, the choices sit at y = 96, 64
				// and 32.
				menuText.Position = new Vector2(Global.ScreenSize.X / 2, graphics.Scale.Y - ((i + 2) * WINDOW_DISTANCE));
				textChoices.Add(menuText);
			}
			hintText = new Text(hint, FontGetter.GetFont(FontSize.VerySmall));
			hintText.CenterOO();
			// The hint sits 20 below the last choice, at 12 in that example.
			hintText.Position = new Vector2(Global.ScreenSize.X / 2, textChoices[textChoices.Count - 1].Position.Y - 20);

			windowNameText = new Text(windowName, FontGetter.GetFont(FontSize.Medium));
			windowNameText.CenterOO();
			// The title sits 40 above the first choice, at 136 in that example.
			windowNameText.Position = new Vector2(Global.ScreenSize.X / 2, textChoices[0].Position.Y + WINDOW_DISTANCE + 8);
		}

		public override void OnEnter() {
			base.OnEnter();
			foreach (Text t in textChoices) {
				this.AddChild(t,1);
			}
			this.AddChild(hintText,1);
			this.AddChild(windowNameText,1);
			this.UpdateList();
		}

		private void UpdateList() {
			foreach (Text entity in textChoices) {
				// Alpha comes from the background sprite so the recolor keeps the current fade
				// level.
				entity.Color = new Vector4(UNCHOSEN_COLOR.R, UNCHOSEN_COLOR.G, UNCHOSEN_COLOR.B, this.graphics.Color.A);
			}
			textChoices[currentIndex].Color = new Vector4(CHOSEN_COLOR.R, CHOSEN_COLOR.G, CHOSEN_COLOR.B, this.graphics.Color.A);
		}

		public override void ShowWindow() {
			base.ShowWindow();
			// Each showing starts with the first choice highlighted.
			currentIndex = 0;
			this.UpdateList();
		}

		private void CrossPressed() {
			if (currentIndex <= Functions.Count - 1 && Functions[currentIndex] != null) {
				if (DefaultSelectionSound != null) {
					DefaultSelectionSound.Play();
				}
				Functions[currentIndex]();
			}
		}

		public override void Update(float dt) {
			base.Update(dt);
			foreach (Text t in textChoices) {
				t.Color = new Vector4(t.Color.R, t.Color.G, t.Color.B, this.graphics.Color.A);
			}
			hintText.Color = new Vector4(1, 1, 1, this.graphics.Color.A);
			windowNameText.Color = new Vector4(1, 1, 1, this.graphics.Color.A);
			
			if (IsVisible) {
				if (Input2.Touch00.Release) {
					Vector2 touchingPos = Input2.Touch00.Pos;
					//convert touching position into actual position in the pixel screen
					touchingPos = (touchingPos.Add(new Vector2(1, 1)).Multiply(Global.ScreenSize)).Divide(2);
					// Touch positions arrive normalized to -1..1 and are scaled to pixels, e.g.
					// (0,0) becomes half the screen size; subtracting the window position then
					// puts them in the same local space as the child texts.
					Vector2 testPos = touchingPos.Subtract(this.Position);
					for (int i = 0; i < textChoices.Count; i++) {
						Vector2 lowerLeft = textChoices[i].Position.Subtract(textChoices[i].Origin);
						Vector2 textPosition = textChoices[i].Position;
						// Hit box spans from Position minus Origin to Position plus the text's
						// width and height.
						Bounds2 bounds = new Bounds2(lowerLeft, textPosition.Add(new Vector2(textChoices[i].Width, textChoices[i].Height)));
						if (bounds.IsInside(testPos)) {
							// A touch both moves the highlight and activates that choice in the
							// same frame.
							currentIndex = i;
							this.UpdateList();
							CrossPressed();
							break;
						}
					}
				} else if (GameInput.Up() == GameInputButtonState.Pressed) {
					this.selectSound.Play();
					currentIndex--;
					// Up wraps from the first choice to the last; Down wraps back to 0 through the
					// modulo.
					if (currentIndex < 0) {
						currentIndex = textChoices.Count - 1;
					}
					this.UpdateList();
				} else if (GameInput.Down() == GameInputButtonState.Pressed) {
					this.selectSound.Play();
					currentIndex = (currentIndex + 1) % textChoices.Count;
					this.UpdateList();
				} else if (Input2.GamePad0.Cross.Press) {
					// Cross activates the highlighted choice without the navigation sound;
					// DefaultSelectionSound, when set, plays inside CrossPressed instead.
					CrossPressed();
				}
			}
		}
	}
}
