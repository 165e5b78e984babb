/*
 * Common base for playable worlds: the constructor picks a background and an animated layer,
 * passing the same isRandom flag to both, and prepares an alarm that calls LevelComplete after
 * 1.3. OnEnter adds whichever layers exist to the world and starts the music track matching the
 * background number. LevelComplete does nothing here, so subclasses override it to react to
 * finishing a level.
 */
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
using DimensionC.Entity.Background;
using DimensionC.Entity.UI;
using DimensionC.Entity.UI.Window;
using DimensionC.World;
using DimensionC.Support;

namespace DimensionC.World
{
    public class BaseGameWorld : BaseWorld
    {
        //Game visuals and UI
        protected BackgroundEntity backgroundLayer;
        protected AnimationEntity animatedLayer;

        protected Alarm endAlarm;

        public BaseGameWorld (bool isRandom = true) : base(false)
        {
            //Backgrounds
            backgroundLayer = new BackgroundEntity(isRandom);
            animatedLayer = AnimationEntity.GetRandomAnimationClass(isRandom);

            // The alarm is only created here; nothing in this class starts it.
            endAlarm = new Alarm(1.3f, LevelComplete);
        }

        virtual protected void LevelComplete()
        {
            
        }

        //Game things to setup
        override public void OnEnter ()
        {
            base.OnEnter();
            // Each layer is added only when set, so a subclass may null one out before OnEnter to
            // leave it out.
            if(backgroundLayer != null)
            {
                AddGameEntity(backgroundLayer);
            }

            if(animatedLayer != null)
            {
                AddGameEntity(animatedLayer);
            }

            // The track follows the static background number, tying the music to whichever
            // background was chosen.
            MusicPlayer.PlayLevelTrack(BackgroundEntity.backgroundNumber);
        }
    }
}
