/*
 * A state machine for one screen that adds a fade sub-state: while active, each tick calls the
 * hook for FADEIN, STAY or FADEOUT. All three hooks are empty here, for subclasses to fill.
 */
using UnityEngine;

namespace GarriVel
{
    public class Page : Statemachine
    {
        public PageManger PageManger;
        /// <summary>
        /// Starts as FADEIN, the first enum member, so a new page begins with its fade-in hook.
        /// </summary>
        protected FADESTATE MyFadeState;
        public enum FADESTATE
        {
            FADEIN,STAY,FADEOUT
        }
        protected virtual void FadeInProcess(float delta)
        {

        }
        protected virtual void StayProcess(float delta)
        {

        }
        protected virtual void FadeOutProcess(float delta)
        {

        }
        protected override void aProcess(float delta)
        {
            base.aProcess(delta);
            switch(MyFadeState)
            {
                case FADESTATE.FADEIN:
                    {
                        FadeInProcess(delta);
                    }
                    break;
                case FADESTATE.STAY:
                    {
                        StayProcess(delta);
                    }
                    break;
                case FADESTATE.FADEOUT:
                    {
                        FadeOutProcess(delta);
                    }
                    break;
            }
        }
    }
}
