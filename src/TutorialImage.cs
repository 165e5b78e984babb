/*
 * Builds a sprite for one tutorial record on the tutorial layer. Its position is the record's grid
 * cell times TILE_SIZE, plus the grid's ZeroShift, plus 25 on each axis. The sprite is scaled to
 * its full texture size and pivoted on the record's origin, and OnExit drops the texture
 * reference.
 */
using DimensionC.Entity;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;

namespace DimensionC
{
    public class TutorialImage: BaseEntity
    {
        public TutorialImage(TutorialData tutorialData, GridEntity grid):base()
        {
            Position = new Vector2(tutorialData.Position.X*Support.Global.TILE_SIZE + grid.ZeroShift.X + 25, tutorialData.Position.Y*Support.Global.TILE_SIZE + grid.ZeroShift.Y + 25);
			graphics = new SpriteTile(AssetGetter.TextureGetter.GetTexture(tutorialData.ImageName));
			graphics.Scale = graphics.TextureInfo.TextureSizef;
			graphics.CenterSprite(tutorialData.Origin);
            layer = Support.LayerConstant.TUTORIAL_LAYER;
        }
        public override void OnExit()
        {
            base.OnExit();
            graphics.TextureInfo = null;
        }
    }
}
