/*
 * Intro page that counts the inherited _StayTime down by each stay delta. Once the time reaches
 * zero or below, it switches its fade state to FADEOUT, and it names INGAME as the next game
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
namespace GarriVel
{
    public class IntroUIPage : UI_Page
    {
        public Image Logo;
        protected override void StayProcess(float delta)
        {
            base.StayProcess(delta);
            if(_StayTime > 0)
            {
                _StayTime -= delta;
            }
            else
            {
                MyFadeState = FADESTATE.FADEOUT;
            }
        }
        protected override GameManagerBasic.GAMESTATE NextGamepage
        {
            get
            {
                return GameManagerBasic.GAMESTATE.INGAME;
            }
        }
    }
}
