/*
 * Draws a pause-style menu window with a title, a vertical list of text choices each paired with a
 * two-frame icon, and a hint line, and runs the action paired with the chosen entry. The
 * constructor lays everything out, and OnEnter adds the pieces as children. UpdateList recolours
 * all rows and marks the one at currentIndex, and it is called whenever that index changes. Each
 * Update copies the window's alpha onto every child, then handles touch, up/down or cross input,
 * but only while the window is visible.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using DimensionC.AssetGetter;
using DimensionC.Support;
using System.Collections.Generic;

namespace DimensionC.Entity.UI.Window
{
	public class FixedPauseWindowEntity : FixedWindowEntity
	{
		List<Text> textChoices;
		List<Spritemap> spritemapChoices;
		List<string> iconPaths;
		Text windowNameText;
		Text hintText;
		int currentIndex;
		
		/// <summary>
		/// Actions indexed in parallel with the choices; a missing or null entry makes that choice
		/// do nothing when picked.
		/// </summary>
		public List<System.Action> Functions { get; set; }
		public List<Text> TextChoices {
			get {
				return textChoices;
			}
		}
		public int CurrentIndex {
			get {
				return currentIndex;
			}
		}
		
		public Sce.PlayStation.Core.Audio.SoundPlayer DefaultSelectionSound { get;set; }
		private Sce.PlayStation.Core.Audio.SoundPlayer backSound;
		private Sce.PlayStation.Core.Audio.SoundPlayer moveSound;
		private Sce.PlayStation.Core.Audio.SoundPlayer selectionSound;
		
		/// <summary>
		/// Animation names: OVER shows tile frame 1 and NORMAL shows frame 0.
		/// </summary>
		string OVER = "over";
		string NORMAL = "normal";

		Vector4 UNCHOSEN_COLOR = new Vector4(1.0f, 0.57f, 0.05f, 1.0f);
		Vector4 CHOSEN_COLOR = new Vector4(1.0f, 0.9f, 0.5f, 1.0f);
		
		/// <summary>
		/// choices must hold at least one entry, since the hint is placed below the last one, and
		/// choicesPaths needs at least as many icon names as there are choices.
		/// </summary>
		public FixedPauseWindowEntity (string windowName, List<string> choices, List<string> choicesPaths, string hint) : base("ui/pauseUI.png")
		{
			Functions = new List<System.Action> ();
			currentIndex = 0;

			windowNameText = new Text (windowName, AssetGetter.FontGetter.GetFont (FontSize.Large));
			windowNameText.CenterOO ();
			windowNameText.Position = new Vector2 (0, graphics.Scale.Y / 2 - 130);

			
			textChoices = new List<Text> ();
			spritemapChoices = new List<Spritemap> ();
			iconPaths = choicesPaths;
			// Splits the height left after the fixed margins and the title evenly among the
			// choices. Row i sits i * sepHeight below the first row, which is 160 plus the title
			// height under the top edge.
			float sepHeight = (graphics.Scale.Y - 240 - windowNameText.Height) / (choices.Count);
			for (int i = 0; i < choices.Count; i++) {
				Text normalChoice = new Text (choices [i], AssetGetter.FontGetter.GetFont (FontSize.Medium));
				normalChoice.Origin = new Vector2(0, normalChoice.Height / 2);
				normalChoice.Position = new Vector2 (-75, graphics.Scale.Y / 2 - 160 - windowNameText.Height - i * sepHeight);
				textChoices.Add (normalChoice);
				
				// Create icon
				Spritemap icon = new Spritemap (AssetGetter.TextureGetter.GetTexture ("uiTileObjects/" + choicesPaths [i]));
				icon.Position = new Vector2 (normalChoice.Position.X, normalChoice.Position.Y);
				icon.Scale = icon.TextureInfo.TileSizeInPixelsf;
				// Centring at (1, 0.5) puts the icon's right edge at the text's left end,
				// vertically centred on the row.
				icon.CenterSprite (new Vector2 (1.0f, 0.5f));
				icon.AddAnimation (OVER, new int[]{1}, 0, false);
				icon.AddAnimation (NORMAL, new int[]{0}, 0, false);
				icon.PlayAnimation (NORMAL, false);
				
				spritemapChoices.Add (icon);
			}
			
			hintText = new Text (hint, AssetGetter.FontGetter.GetFont (FontSize.VerySmall));
			hintText.CenterOO ();
			hintText.Position = new Vector2 (0, textChoices[textChoices.Count-1].Position.Y - 20);
			
			moveSound = Global.menuMoveSound;
			backSound = Global.menuBackSound;
			selectionSound = Global.menuConfirmSound;
		}

		public override void OnEnter ()
		{
			base.OnEnter ();
			foreach (Text t in textChoices) {
				AddChild (t, 1);
			}
			foreach (Spritemap icon in spritemapChoices) {
				AddChild (icon, 1);
			}
			// OnExit drops the icons' textures, so a world entered again gives them back.
			for (int i = 0; i < spritemapChoices.Count; i++) {
				spritemapChoices [i].TextureInfo = AssetGetter.TextureGetter.GetTexture ("uiTileObjects/" + iconPaths [i]);
			}
			AddChild (windowNameText, 1);
			AddChild (hintText, 1);
			UpdateList ();
		}

		public override void OnExit ()
		{
			base.OnExit ();
			foreach (Spritemap icon in spritemapChoices) {
				icon.TextureInfo = null;
			}
		}

		/// <summary>
		/// Resets every row to the unchosen colour and the normal icon frame, then highlights the
		/// row at currentIndex. Alpha always comes from graphics, so the rows fade along with the
		/// window.
		/// </summary>
		void UpdateList ()
		{
			foreach (Text t in textChoices) {
				t.Color = new Vector4 (UNCHOSEN_COLOR.R, UNCHOSEN_COLOR.G, UNCHOSEN_COLOR.B, graphics.Color.A);
			}
			foreach (Spritemap icon in spritemapChoices) {
				icon.PlayAnimation (NORMAL, false);
				icon.Color = new Vector4 (icon.Color.R, icon.Color.G, icon.Color.B, graphics.Color.A);
			}
			textChoices [currentIndex].Color = new Vector4 (CHOSEN_COLOR.R, CHOSEN_COLOR.G, CHOSEN_COLOR.B, graphics.Color.A);
			spritemapChoices [currentIndex].PlayAnimation (OVER, false);
		}

		public override void ShowWindow ()
		{ 
			base.ShowWindow ();
			// Every showing starts with the first choice selected.
			currentIndex = 0;
			UpdateList ();
		}
		
		public override void CloseWindow ()
		{  
			base.CloseWindow ();
			backSound.Play ();
		}

		private void CrossPressed()
		{
			// Runs only when currentIndex has a matching non-null action. The optional default
			// sound and the standard confirm sound both play before the action runs.
			if (currentIndex <= Functions.Count - 1 && Functions [currentIndex] != null) {
				if (DefaultSelectionSound != null) {
					DefaultSelectionSound.Play ();
				}
				selectionSound.Play ();
				Functions [currentIndex] ();
			}
		}

		public override void Update (float dt)
		{
			base.Update (dt);
			foreach (Text t in textChoices) {
				t.Color = new Vector4 (t.Color.R, t.Color.G, t.Color.B, graphics.Color.A);
			}
			foreach (Spritemap icon in spritemapChoices) {
				icon.Update(dt);
				icon.Color = new Vector4 (icon.Color.R, icon.Color.G, icon.Color.B, graphics.Color.A);
			}
			hintText.Color = new Vector4 (UNCHOSEN_COLOR.R, UNCHOSEN_COLOR.G, UNCHOSEN_COLOR.B, graphics.Color.A);
			windowNameText.Color = new Vector4 (UNCHOSEN_COLOR.R, UNCHOSEN_COLOR.G, UNCHOSEN_COLOR.B, graphics.Color.A);
			// The else-if chain handles at most one kind of input per frame, checking touch first.
			if (IsVisible) {
				// Detects pressing and releasing of touch
				// For releasing, clicks the button
				
				if (Input2.Touch00.Down) {
					// Maps the touch position to pixels: (-1,-1) becomes (0,0) and (1,1) becomes
					// ScreenSize. Subtracting Position then gives a point relative to the window,
					// the same space the choice positions use.
					Vector2 screenPos =  Input2.Touch00.Pos.Add(new Vector2(1, 1)).Multiply (Global.ScreenSize).Divide (2);
					
					Vector2 distance = screenPos.Subtract (Position);
					for (int i = 0; i < textChoices.Count; ++i) {
						// The hit box runs from one icon width left of the text, where the icon
						// sits, to one icon width past the text's right end. Vertically it runs
						// from half the text height below the row position to a full height above
						// it.
						Vector2 posTopLeft = textChoices [i].Position.Subtract (textChoices [i].Origin.Add(new Vector2(spritemapChoices[i].Scale.X, 0)));
						Vector2 posBottomRight = textChoices [i].Position.Add (new Vector2 (textChoices [i].Width + spritemapChoices[i].Scale.X, textChoices [i].Height));
						
						Bounds2 bounds = new Bounds2 (posTopLeft, posBottomRight);
						if (bounds.IsInside(distance)) {
							// The move sound plays only when the touch lands on a different row.
							if (currentIndex != i) {
								moveSound.Play();
							}
							currentIndex = i;
							UpdateList ();
							break;
						}
					}
				} else if (Input2.Touch00.Release) {
					Vector2 screenPos =  Input2.Touch00.Pos.Add(new Vector2(1, 1)).Multiply (Global.ScreenSize).Divide (2);
					Vector2 distance = screenPos.Subtract (Position);
					for (int i = 0; i < textChoices.Count; ++i) {
						Vector2 posTopLeft = textChoices [i].Position.Subtract (textChoices [i].Origin.Add(new Vector2(spritemapChoices[i].Scale.X, 0)));
						Vector2 posBottomRight = textChoices [i].Position.Add (new Vector2 (textChoices [i].Width + spritemapChoices[i].Scale.X, textChoices [i].Height));
						
						Bounds2 bounds = new Bounds2 (posTopLeft, posBottomRight);
						if (bounds.IsInside(distance)) {
							if (currentIndex != i) {
								moveSound.Play();
							}
							currentIndex = i;
							UpdateList ();
							// Releasing over a row both selects it and activates it.
							CrossPressed ();
							break;
						}
					}
				} else if (GameInput.Up () == GameInputButtonState.Pressed) {
					currentIndex--;
					// Wraps from the first row to the last. Down wraps the other way with the
					// modulo; for example, row 2 of 3 goes to (2+1)%3 = 0.
					if (currentIndex < 0) {
						currentIndex = textChoices.Count - 1;
					}

					moveSound.Play ();
					UpdateList ();
				} else if (GameInput.Down () == GameInputButtonState.Pressed) {
					currentIndex = (currentIndex + 1) % textChoices.Count;
					moveSound.Play ();
					UpdateList ();
				} else if (Input2.GamePad0.Cross.Press) {
					CrossPressed ();
				} 
			}
		}
	}
}
