/*
 * Shows a block of text in a window, word-wrapped into lines of about 50 characters, stacked
 * around the window's centre, with a close hint beneath. The constructor and ChangeText share the
 * same wrapping and layout. The constructor leaves adding children to OnEnter, while ChangeText
 * rebuilds the children at once. ShowWindow and each Update copy the window's alpha onto the text
 * so it fades with the background.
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
	public class FixedStoryWindowEntity : FixedWindowEntity
	{
		/// <summary>
		/// Line length limit used by the wrap test; the count includes the leading space each line
		/// gets.
		/// </summary>
		const int NUM_CHAR_PER_SENTENCE = 50;
		const int SEPARATION_HEIGHT = 25;


		List<Text> sentences;
		Text windowNameText;
		Text hintText;
		Sce.PlayStation.Core.Audio.SoundPlayer closeSound;

		public FixedStoryWindowEntity (string windowName, string inputText) : base ("ui/storyUI.png")
		{
			List<string> lines = new List<string> ();
			// Each '\n' starts a new paragraph, and lines never run across paragraphs.
			string[] paragraphs = inputText.Split ('\n');
			foreach (string paragraph in paragraphs) {
				string[] words = paragraph.Split (' ');
				string line = "";
				for (int i = 0; i < words.Length; ++i) {
					// A word moves to a new line when the current length plus the word's length
					// would exceed 50; otherwise it is appended after a space. Because of this,
					// every line begins with a space: for example, " the" plus "cat" gives " the
					// cat".
					if (line.Length + words [i].Length > NUM_CHAR_PER_SENTENCE) {
						lines.Add (line);
						line = words [i];
					} else {
						line = line + " " + words [i];
					}
				}

				// Never false, because the loop always leaves at least one word in line,
				// so every paragraph adds at least one line and sentences is never empty.
				if (line.Length > 0) {
					lines.Add (line);
				}
			}

			sentences = new List<Text> ();
			for (int i = 0; i < lines.Count; ++i) {
				Text newSentence = new Text (lines [i], AssetGetter.FontGetter.GetFont (FontSize.Small));
				newSentence.CenterOO ();
				// Integer division centres the stack: with 5 lines, 5 / 2 = 2 gives y = 50, 25, 0,
				// -25, -50, and with 4 lines it gives y = 50, 25, 0, -25.
				newSentence.Position = new Vector2 (0,  (lines.Count / 2 - i) * SEPARATION_HEIGHT);
				newSentence.Color = new Vector4 (1.0f, 0.57f, 0.05f, 1.0f);
				sentences.Add (newSentence);
			}
			
			hintText = new Text ("(X) to Close", AssetGetter.FontGetter.GetFont (FontSize.VerySmall));
			hintText.CenterOO ();
			// Sits one row (25) below the last line.
			hintText.Position = new Vector2 (0, sentences[sentences.Count - 1].Position.Y - 25);
			hintText.Color = new Vector4 (1.0f, 0.57f, 0.05f, 1.0f);
			
			
			windowNameText = new Text (windowName, AssetGetter.FontGetter.GetFont (FontSize.Medium));
			windowNameText.CenterOO ();
			windowNameText.Position = new Vector2 (Global.ScreenSize.X / 2, graphics.Scale.Y - 20);

			closeSound = Global.menuBackSound;
		}

		public override void OnEnter ()
		{
			base.OnEnter ();
			foreach (Text t in sentences) {
				AddChild (t, 1);
			}
			AddChild (hintText, 1);
		}

		public override void CloseWindow ()
		{  
			base.CloseWindow ();
			closeSound.Play ();
		}

		public override void ShowWindow ()
		{ 
			base.ShowWindow ();
			foreach (Text t in sentences) {
				t.Color = new Vector4 (t.Color.R, t.Color.G, t.Color.B, graphics.Color.A);
			}

			hintText.Color = new Vector4 (hintText.Color.R, hintText.Color.G, hintText.Color.B, graphics.Color.A);
			windowNameText.Color = new Vector4 (1, 1, 1, graphics.Color.A);
		}

		public void ChangeText (string inputText)
		{
			// Clears all children, including the old sentences and hint, then re-adds the
			// background, the new lines, the hint and the close button.
			RemoveAllChildren (true);
			AddChild (graphics);

			List<string> lines = new List<string> ();
			string[] paragraphs = inputText.Split ('\n');
			foreach (string paragraph in paragraphs) {
				string[] words = paragraph.Split (' ');
				string line = "";
				for (int i = 0; i < words.Length; ++i) {
					if (line.Length + words [i].Length > NUM_CHAR_PER_SENTENCE) {
						lines.Add (line);
						line = words [i];
					} else {
						line = line + " " + words [i];
					}
				}

				if (line.Length > 0) {
					lines.Add (line);
				}
			}

			sentences = new List<Text> ();
			for (int i = 0; i < lines.Count; ++i) {
				Text newSentence = new Text (lines [i], AssetGetter.FontGetter.GetFont (FontSize.Small));
				newSentence.CenterOO ();
				newSentence.Position = new Vector2 (0,  (lines.Count / 2 - i) * SEPARATION_HEIGHT);
				newSentence.Color = new Vector4 (1.0f, 0.57f, 0.05f, 1.0f);
				sentences.Add (newSentence);
				AddChild(newSentence, 1);
			}

			hintText.Position = new Vector2 (0, sentences[sentences.Count - 1].Position.Y - 25);
			hintText.Color = new Vector4 (1.0f, 0.57f, 0.05f, 1.0f);
			AddChild(hintText, 1);

			AddChild (closeButton);

			windowNameText.Position = new Vector2 (Global.ScreenSize.X / 2, graphics.Scale.Y - 20);
		}

		public override void Update (float dt)
		{
			base.Update (dt);
			foreach (Text t in sentences) {
				t.Color = new Vector4 (t.Color.R, t.Color.G, t.Color.B, graphics.Color.A);
			}

			hintText.Color = new Vector4 (hintText.Color.R, hintText.Color.G, hintText.Color.B, graphics.Color.A);
			windowNameText.Color = new Vector4 (1, 1, 1, graphics.Color.A);
		}
	}
}
