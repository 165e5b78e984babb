/*
 * Shows the level-complete window: it compares the move count with the stored best for the current
 * story level, shows level and move text, lights up to three stars and adds a "new score" badge
 * when the star count went up. Below that it lists one choice sprite per path. The constructor
 * works out the old and new star counts and may overwrite Global.StoryMoves before any sprite is
 * built. OnEnter attaches the children and highlights the current choice, and Update fades
 * everything with the window and moves the highlight by touch or d-pad. Confirming runs the
 * callback in Functions at the same index as the highlighted choice, and OnExit drops the
 * textures.
 */
using System;
using System.Collections.Generic;
using DimensionC.Support;
using DimensionC.AssetGetter;
using DimensionC.Entity.UI;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.Model;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;



namespace DimensionC.Entity.UI.Window
{
	public class FixedCompleteWindowEntity : FixedWindowEntity
	{
		/// <summary>
		/// Callbacks matched to the choice sprites by index; confirming an index past the end of
		/// this list, or one holding null, only plays the confirm sound.
		/// </summary>
		public List<System.Action> Functions { get; set; }
		
		private List<Spritemap> spritemapChoices;
		private Text levelText;
		private Text movesText;
		private SpriteTile newScoreSprite;
		private List<Spritemap> stars;
		
		/// <summary>
		/// Index into spritemapChoices of the highlighted choice; the constructor and ShowWindow
		/// reset it to 0, and Update wraps it within the list.
		/// </summary>
		private int currentIndex;
		//The old achivement star achievment for the level.
		private int oldStars;
		//The current star achievment for the level.
		private int newStars;
		private SoundPlayer moveSound;
		private SoundPlayer selectionSound;
		
		public int CurrentIndex{
			get{ return currentIndex; }
		}
		
		public bool IsNewScore
		{
			get{
				// A stored record of -1 counts as zero stars, so a first clear that earns any star
				// reports a new score.
				return newStars > oldStars;
			}
		}
		
		/// <summary>
		/// Animation names registered on every spritemap here: OVER shows frame 1 and NORMAL shows
		/// frame 0.
		/// </summary>
		private string OVER = "over";
		private string NORMAL = "normal";
		private Vector4 UNCHOSEN_COLOR = new Vector4(1f, 0.57f, 0.05f, 1);
		private Vector4 CHOSEN_COLOR = new Vector4(1f, 0.9f, 0.5f, 1);
		
		
		
		/// <summary>
		/// choicesPaths are texture names under uiTileObjects/, one per choice;
		/// Global.CurrentStoryLevel is 1-based, hence every "- 1" when indexing the per-level
		/// arrays.
		/// </summary>
		public FixedCompleteWindowEntity (List<string> choicesPaths, int numberOfMoves) : base("ui/scoreUI.png")
		{
			Functions = new List<Action> ();
			currentIndex = 0;
			
			// A stored move count of -1 means the level has no record, so the stars computed from
			// it are replaced by 0.
			int oldNum = Global.StoryMoves[Global.CurrentStoryLevel - 1];
			oldStars = Global.GetStars(Global.CurrentStoryLevel - 1, oldNum);
			if(oldNum == -1)
			{
				oldStars = 0;
			}
			newStars = Global.GetStars(Global.CurrentStoryLevel - 1, numberOfMoves);
			// Saves only the first result or a strictly lower move count: with a record of 12, a
			// result of 10 saves 10, while 12 or 14 leaves 12.
			if(oldNum == -1 || numberOfMoves < oldNum)
			{
				Global.StoryMoves[Global.CurrentStoryLevel - 1] = numberOfMoves;
			}
			
			newScoreSprite = new SpriteTile(TextureGetter.GetTexture("ui/newScore.png"));
			newScoreSprite.Scale = newScoreSprite.TextureInfo.TileSizeInPixelsf;
			newScoreSprite.CenterSprite();
			newScoreSprite.Position = new Vector2(-140,110);
			
			levelText = new Text("LEVEL " + Global.CurrentStoryLevel.ToString(), FontGetter.GetFont(FontSize.Large));
			levelText.Position = new Vector2(-20, 60);
			levelText.CenterOO();
			levelText.Color = UNCHOSEN_COLOR;
			movesText = new Text("MOVES " + numberOfMoves.ToString(), FontGetter.GetFont(FontSize.Large));
			movesText.Position = levelText.Position + new Vector2(0, -60);
			movesText.CenterOO();
			movesText.Color = UNCHOSEN_COLOR;
			
			stars = new List<Spritemap>();
			Spritemap star = new Spritemap(TextureGetter.GetTexture("uiTileObjects/uiStarOne.png"));
			star.Position = new Vector2(-100, -75);
			star.Scale = star.TextureInfo.TileSizeInPixelsf;
			star.CenterSprite();
			// The first star always shows frame 0; the second and third start on frame 1 and
			// switch to frame 0 only when newStars exceeds 1 or 2, so 2 stars gives frames 0, 0,
			// 1.
			star.AddAnimation(OVER, new int[]{1}, 0, false);
			star.AddAnimation(NORMAL, new int[]{0}, 0, false);
			star.PlayAnimation(NORMAL,false);
			stars.Add(star);
			
			
			star = new Spritemap(TextureGetter.GetTexture("uiTileObjects/uiStarTwo.png"));
			// Each star sits 75 pixels to the right of the one before it.
			star.Position = stars[0].Position + new Vector2(75, 0);
			star.Scale = star.TextureInfo.TileSizeInPixelsf;
			star.CenterSprite();
			star.AddAnimation(OVER, new int[]{1}, 0, false);
			star.AddAnimation(NORMAL, new int[]{0}, 0, false);
			star.PlayAnimation(OVER,false);
			if(newStars > 1)
			{
				star.PlayAnimation(NORMAL,false);
			}
			stars.Add(star);
			
			
			star = new Spritemap(TextureGetter.GetTexture("uiTileObjects/uiStarThree.png"));
			star.Position = stars[1].Position + new Vector2(75, 0);
			star.Scale = star.TextureInfo.TileSizeInPixelsf;
			star.CenterSprite();
			star.AddAnimation(OVER, new int[]{1}, 0, false);
			star.AddAnimation(NORMAL, new int[]{0}, 0, false);
			star.PlayAnimation(OVER,false);
			if(newStars > 2)
			{
				star.PlayAnimation(NORMAL,false);
			}
			stars.Add(star);
			
			spritemapChoices = new List<Spritemap>();
			// Splits the window height minus 240 evenly among the choices: with a scale height of
			// 480 and two choices, buffer is 120 and the choices sit at y = 20 and y = -100.
			float buffer = ( graphics.Scale.Y - 240)/ choicesPaths.Count;
			for(int i=0; i < choicesPaths.Count; i++)
			{
				Spritemap choice = new Spritemap(TextureGetter.GetTexture("uiTileObjects/" + choicesPaths[i]));
				choice.Position = new Vector2(120, graphics.Scale.Y/ 2 - 220 - i * buffer);
				choice.Scale = choice.TextureInfo.TileSizeInPixelsf; 
				// Anchors the sprite at its (0,0) corner, which matches the Position to Position +
				// Scale bounds that Update hit-tests.
				choice.CenterSprite(new Vector2(0,0));
				choice.AddAnimation(OVER, new int[]{1}, 0, false);
				choice.AddAnimation(NORMAL, new int[]{0}, 0, false);
				choice.PlayAnimation(NORMAL, false);
				spritemapChoices.Add(choice);
			}
			
			
			moveSound = Global.menuMoveSound;
			selectionSound = Global.menuConfirmSound;
		}
		
		public override void OnEnter ()
		{
			base.OnEnter ();
			
			foreach(Spritemap s in spritemapChoices)
			{
				AddChild(s);
			}
			foreach(Spritemap s in stars)
			{
				AddChild(s);
			}
			AddChild(levelText);
			AddChild(movesText);
			// The badge is attached only when IsNewScore would be true; Update still sets its
			// alpha either way.
			if(newStars > oldStars)
			{
				AddChild(newScoreSprite);
			}
			
			// Highlights the choice at currentIndex right after the choices are attached.
			UpdateList();
		}
		
		public override void OnExit ()
		{
			base.OnExit ();
			
			// Clears the texture references of every sprite this window built, including the
			// badge, which is cleared even if it was never attached.
			foreach(Spritemap s in spritemapChoices)
			{
				s.TextureInfo = null;
			}
			foreach(Spritemap s in stars)
			{
				s.TextureInfo = null;
			}
			newScoreSprite.TextureInfo = null;
		}
		
		/// <summary>
		/// Puts every choice back to frame 0 and gives it the window's alpha, then switches only
		/// the current index to frame 1; currentIndex must be in range.
		/// </summary>
		private void UpdateList()
		{
			foreach(Spritemap s in spritemapChoices)
			{
				s.PlayAnimation(NORMAL, false);
				s.Color = new Vector4(s.Color.R, s.Color.G, s.Color.B, graphics.Color.A);
			}
			spritemapChoices[currentIndex].PlayAnimation(OVER, false);
		}
		
		public override void ShowWindow ()
		{
			base.ShowWindow ();
			// Reopening the window always starts with the first choice highlighted.
			currentIndex = 0;
			UpdateList();
		}
		
		private void CrossPressed()
		{
			// The confirm sound plays even when there is no callback to run.
			selectionSound.Play ();
			if (currentIndex <= Functions.Count - 1 && Functions[currentIndex] != null){
				Functions[currentIndex].Invoke ();
			}
		}
		
		public override void Update (float dt)
		{
			base.Update (dt);
			// Runs after base.Update every frame, so this window never shows its close button.
			closeButton.Visible = false;
			// Copies the window graphic's alpha onto every text and sprite each frame, so they
			// fade in and out together with the background.
			levelText.Color = new Vector4(UNCHOSEN_COLOR.R, UNCHOSEN_COLOR.G, UNCHOSEN_COLOR.B, graphics.Color.A);
			movesText.Color = new Vector4(UNCHOSEN_COLOR.R, UNCHOSEN_COLOR.G, UNCHOSEN_COLOR.B, graphics.Color.A);
			newScoreSprite.Color = new Vector4(newScoreSprite.Color.R, newScoreSprite.Color.G, newScoreSprite.Color.B, graphics.Color.A);
			foreach(Spritemap s in spritemapChoices)
			{
				s.Update(dt);
				s.Color = new Vector4(s.Color.R, s.Color.G, s.Color.B, graphics.Color.A);
			}
			foreach(Spritemap s in stars)
			{
				s.Update(dt);
				s.Color = new Vector4(s.Color.R, s.Color.G, s.Color.B, graphics.Color.A);
			}
			if(IsVisible)
			{
				// Touch comes first: a held touch only moves the highlight, releasing over a
				// choice also confirms it, and the d-pad and Cross are ignored in any frame that
				// handles touch.
				if(Input2.Touch00.Down)
				{
					// Converts the touch point from the -1..1 range to pixels and then to
					// window-local space: the centre (0,0) on a 960 by 544 screen becomes (480,
					// 272), and subtracting Position makes it relative to the window.
					Vector2 p = Input2.Touch00.Pos;
					p += new Vector2(1,1);
					p *= Global.ScreenSize;
					p /= 2;
					Vector2 pos = p - Position;


					for (int i = 0; i < spritemapChoices.Count; i++) {
						Vector2 ul = spritemapChoices[i].Position;
						Vector2 lr = spritemapChoices[i].Position + spritemapChoices[i].Scale;
						Bounds2 bounds = new Bounds2(ul, lr);
						if (bounds.IsInside(pos)){
							// The move sound plays only when the highlight actually changes, not
							// on every frame the touch is held.
							if (currentIndex != i)
							{
								moveSound.Play();
							}
							currentIndex = i;
							UpdateList();
							break;
						}
					}
				}
				else if(Input2.Touch00.Release)
				{
					Vector2 p = Input2.Touch00.Pos;
					p += new Vector2(1,1);
					p *= Global.ScreenSize;
					p /= 2;
					Vector2 pos = p - Position;
					for (int i = 0; i < spritemapChoices.Count; i++) {
						Vector2 ul = spritemapChoices[i].Position;
						Vector2 lr = spritemapChoices[i].Position + spritemapChoices[i].Scale;
						Bounds2 bounds = new Bounds2(ul, lr);
						if (bounds.IsInside(pos)){
							if (currentIndex != i)
							{
								moveSound.Play();
							}
							currentIndex = i;
							UpdateList();
							CrossPressed();
							break;
						}
					}
				}
				else if (GameInput.Up () == GameInputButtonState.Pressed) {
					// Moving up from the first choice wraps to the last one; Down wraps from the
					// last choice back to 0 through the modulo.
					currentIndex--;
					if (currentIndex < 0) {
						currentIndex = spritemapChoices.Count - 1;
					}
					moveSound.Play ();
					UpdateList ();
				} else if (GameInput.Down () == GameInputButtonState.Pressed) {
					currentIndex = (currentIndex + 1) % spritemapChoices.Count;
					moveSound.Play ();
					UpdateList ();
				} else if (Input2.GamePad0.Cross.Press) {
					CrossPressed();
				}
			}
		}
	}
}
