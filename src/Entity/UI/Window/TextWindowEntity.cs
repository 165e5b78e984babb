/*
 * Shows a titled text window whose height fits its content: the input is split at newlines into
 * paragraphs and word-wrapped into lines of about 70 characters, the background is stretched to
 * the line count, and the window is centered vertically. Sentence, title and hint labels are built
 * in the constructor but attached only in OnEnter, while ChangeText rebuilds the layout in place
 * and re-attaches the background and edge pieces it removed. Every Update copies the background's
 * alpha onto each label so the text fades with the window.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.GameEngine2D;
using DimensionC;
using DimensionC.AssetGetter;
using DimensionC.Entity;
using DimensionC.Entity.GameObject;
using DimensionC.World;
using DimensionC.Support;
using System.Collections.Generic;

namespace DimensionC.Entity.UI.Window
{
	public class TextWindowEntity : WindowEntity
	{
        /// <summary>
        /// The wrap limit counts characters, not pixels.
        /// </summary>
        private const int NUM_CHAR_PER_SENTENCE = 70;
        private const int SEPARATION_HEIGHT = 20;

        private List<Text> sentences;
        private Text windowNameText;
        private Text hintText;

		public TextWindowEntity(string windowName, string inputText) : base(32)
		{
			List<string> lines = new List<string>();
            foreach(string paragraph in inputText.Split('\n'))
            {
                string[] splitSentence = paragraph.Split(' ');
                string newSentence = "";

                for(int i = 0; i < splitSentence.Length; i++)
                {
                    // A word that would push the line past 70 characters closes the current line
                    // and starts the next; with a 66-character line and a 5-character word, 66 + 5
                    // = 71 > 70. The appended separator space is not counted, and lines built in
                    // the else branch begin with a space.
                    if(newSentence.Length + splitSentence[i].Length > NUM_CHAR_PER_SENTENCE)
                    {
                        lines.Add(newSentence);
                        newSentence = splitSentence[i];
                    }
                    else
                    {
                        newSentence += " " + splitSentence[i];
                    }
                }

                // A blank paragraph still yields a line holding a single space, so empty lines in
                // the input stay as empty rows; every paragraph produces at least one line, so
                // lines is never empty.
                if(newSentence.Length > 0)
                {
                    lines.Add(newSentence);
                }
            }

            // The background's Y scale becomes the content height: 3 lines give 3 * 20 + 64 = 124,
            // and the X scale is kept.
            graphics.Scale = new Vector2(graphics.Scale.X, lines.Count * SEPARATION_HEIGHT + 64);

            // Centers the window vertically, then raises it by 32; a screen height of 544 and a
            // height of 124 give (544 - 124) / 2 + 32 = 242.
            Position = new Vector2(0, (Global.ScreenSize.Y - graphics.Scale.Y) / 2 + 32);

            // Keeps the upper edge piece on top of the stretched background.
            upperWindow.Position = new Vector2(0, graphics.Scale.Y);

            sentences = new List<Text>();
            for(int i = 0; i < lines.Count; i++)
            {
                Text newSentence = new Text(lines[i], FontGetter.GetFont(FontSize.Small));
                newSentence.CenterOO();
                newSentence.Position = new Vector2(Global.ScreenSize.X / 2, graphics.Scale.Y - i * SEPARATION_HEIGHT - 48);

                sentences.Add(newSentence);
            }

            hintText = new Text("(X) to Close", FontGetter.GetFont(FontSize.VerySmall));
            hintText.CenterOO();
            // The hint goes 20 under the last line; indexing the last sentence relies on lines
            // never being empty.
            hintText.Position = new Vector2(Global.ScreenSize.X / 2, sentences[sentences.Count - 1].Position.Y - 20);

            windowNameText = new Text(windowName, FontGetter.GetFont(FontSize.Medium));
            windowNameText.CenterOO();
            windowNameText.Position = new Vector2(Global.ScreenSize.X / 2, graphics.Scale.Y - 20);
		}

        public override void OnEnter()
        {
            base.OnEnter();

            foreach(Text sentence in sentences)
            {
                // Added at order 1 so the labels draw above children attached at the default
                // order, such as the background.
                AddChild(sentence, 1);
            }

            AddChild(windowNameText, 1);
            AddChild(hintText, 1);
        }

        //Make the window Show and opaque if it is not already
        public override void ShowWindow()
        {
            base.ShowWindow();

            foreach(Text sentence in sentences)
            {
                // Keeps each label's colour but takes the background's alpha, so the text shows at
                // the window's current opacity.
                sentence.Color = new Vector4(sentence.Color.R, sentence.Color.G, sentence.Color.B, graphics.Color.A);
            }
            hintText.Color = new Vector4(1.0f, 1.0f, 1.0f, graphics.Color.A);
            windowNameText.Color = new Vector4(1.0f, 1.0f, 1.0f, graphics.Color.A);
        }

        public void ChangeText(string inputText)
        {
            // Detaches every child, including the background and edge pieces; the hint and title
            // labels are reused, and all are re-attached below.
            RemoveAllChildren(true);

            List<string> lines = new List<string>();
            foreach(string paragraph in inputText.Split('\n'))
            {
                string[] splitSentence = paragraph.Split(' ');
                string newSentence = "";

                for(int i = 0; i < splitSentence.Length; i++)
                {
                    if(newSentence.Length + splitSentence[i].Length > NUM_CHAR_PER_SENTENCE)
                    {
                        lines.Add(newSentence);
                        newSentence = splitSentence[i];
                    }
                    else
                    {
                        newSentence += " " + splitSentence[i];
                    }
                }

                if(newSentence.Length > 0)
                {
                    lines.Add(newSentence);
                }
            }

            graphics.Scale = new Vector2(graphics.Scale.X, lines.Count * SEPARATION_HEIGHT + 64);

            Position = new Vector2(0, (Global.ScreenSize.Y - graphics.Scale.Y) / 2 + 32);

            sentences = new List<Text>();
            for(int i = 0; i < lines.Count; i++)
            {
                Text newSentence = new Text(lines[i], FontGetter.GetFont(FontSize.Small));
                newSentence.CenterOO();
                newSentence.Position = new Vector2(Global.ScreenSize.X / 2, graphics.Scale.Y - i * SEPARATION_HEIGHT - 48);

                sentences.Add(newSentence);

                // Unlike the constructor, labels are attached at once here, since OnEnter has
                // already run for this window.
                AddChild(newSentence, 1);
            }

            hintText.Position = new Vector2(Global.ScreenSize.X / 2, sentences[sentences.Count - 1].Position.Y - 20);
            AddChild(hintText, 1);

            windowNameText.Position = new Vector2(Global.ScreenSize.X / 2, graphics.Scale.Y - 20);
            AddChild(windowNameText, 1);

            AddChild(graphics);
            // The upper edge must move to the new top before it is re-attached, as the height may
            // have changed.
            upperWindow.Position = new Vector2(0, graphics.Scale.Y);
            AddChild(lowerWindow);
            AddChild(upperWindow);
        }

        public override void Update(float dt)
        {
            base.Update(dt);

            foreach(Text sentence in sentences)
            {
                // Runs every frame, so fading the background in or out fades all text along with
                // it.
                sentence.Color = new Vector4(sentence.Color.R, sentence.Color.G, sentence.Color.B, graphics.Color.A);
            }
            hintText.Color = new Vector4(1.0f, 1.0f, 1.0f, graphics.Color.A);
            windowNameText.Color = new Vector4(1.0f, 1.0f, 1.0f, graphics.Color.A);
        }
    }
}
