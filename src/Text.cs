/*
 * Wraps a Label in a Node whose Origin is the label's negated offset, so setting Origin to (a, b)
 * moves the label to (-a, -b). OnEnter reattaches the font map stored at construction and adds the
 * label; OnExit removes children and clears the font map.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.Core;
using DimensionC.AssetGetter;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace DimensionC
{
	public class Text : Node
	{
		private Label textLabel;
		private FontMap textFontMap;
		
		public float Width
		{
			get
			{
				// Size is the label's content bounds maximum minus minimum.
				Vector2 max = textLabel.GetlContentLocalBounds().Max;
				return max.Subtract(textLabel.GetlContentLocalBounds().Min).X;
			}
		}
		
		public float Height
		{
			get
			{
				Vector2 max = textLabel.GetlContentLocalBounds().Max;
				return max.Subtract(textLabel.GetlContentLocalBounds().Min).Y;
			}
		}
		
		public Vector2 Origin
		{
			get
			{
				return textLabel.Position.Multiply(-1.0f);
			}
			set
			{
				textLabel.Position = value.Multiply(-1.0f);
			}
		}
		
		public Vector4 Color
		{
			get
			{
				return textLabel.Color;
			}
			set
			{
				textLabel.Color = value;
			}
		}
		
		public string LabelText
		{
			get
			{
				return textLabel.Text;
			}
			set
			{
				textLabel.Text = value;
			}
		}
		
		public Text(string text, FontMap fontMap)
		{
			textLabel = new Label(text, fontMap);
			textFontMap = fontMap;
		}
		
		public override void OnEnter()
		{
			base.OnEnter();
			
			textLabel.FontMap = textFontMap;
			AddChild(textLabel);
		}
		
		public override void OnExit()
		{
			base.OnExit();
			
			RemoveAllChildren( true);
			textLabel.FontMap = null;
		}
		
		public void CenterOO()
		{
			// Centers the text on this node; a 100 by 20 label moves to (-50, -10).
			textLabel.Position = new Vector2( -Width / 2, -Height / 2);
		}
	}
}
