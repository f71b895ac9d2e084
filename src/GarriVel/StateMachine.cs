/*
 * Base class for a tree of three-state nodes. Writing MyState runs Clean and then one enter hook,
 * but only when the value actually changes. Process, FProcess and LProcess each run the current
 * state's handler and then recurse through Child in list order, so a parent always runs before its
 * children and each call walks the whole subtree. Subclasses override the hooks and handlers and
 * leave the dispatch alone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;


namespace GarriVel
{
    public class Statemachine : MonoBehaviour
    {
        public enum STATE
        {
            NONE,
            ACTIVATE,
            DEACTIVATE
        }

        /// <summary>
        /// Serialized so it shows and saves in the inspector. Editing it there sets the field
        /// directly and runs no hooks.
        /// </summary>
        [SerializeField]
        private STATE _MyState;
        public List<Statemachine> Child = new List<Statemachine>();
        /// <summary>
        /// Null is ignored, but duplicates are not checked, so a node added twice is processed
        /// twice per pass.
        /// </summary>
        protected virtual void ChildAdd(Statemachine a)
        {
            if(a == null)
            {
                return;
            }
            if(Child == null)
            {
                Child = new List<Statemachine>();
            }
            Child.Add(a);
        }

        public STATE MyState
        {
            get => _MyState;
            set => ChangeState(value);
        }

        protected virtual void Clean()
        {

        }
        /// <summary>
        /// _MyState is updated before Clean and the hook run, so both already see the new state.
        /// Setting the same state again does nothing.
        /// </summary>
        void ChangeState(STATE a)
        {
            if (a == MyState)
                return;
            _MyState = a;
            Clean();
            switch (MyState)
            {
                case STATE.NONE:
                    nChange();
                    break;
                case STATE.ACTIVATE:
                    aChange();
                    break;
                case STATE.DEACTIVATE:
                    dChange();
                    break;
            }
        }
        protected virtual void nChange() { }
        protected virtual void aChange() { }
        protected virtual void dChange() { }

        public void Process(float delta)
        {
            switch(MyState)
            {
                case STATE.NONE:
                    nProcess(delta);
                    break;
                case STATE.ACTIVATE:
                    aProcess(delta);
                    break;
                case STATE.DEACTIVATE:
                    dProcess(delta);
                    break;
            }

            // Count is read on each iteration, so children added during this loop are still
            // processed in the same pass.
            for (int i = 0; i < Child.Count; i++)
            {
                Child[i].Process(delta);
            }
        }
        protected virtual void nProcess(float delta) { }
        protected virtual void aProcess(float delta) { }
        protected virtual void dProcess(float delta) { }

        public void FProcess(float delta)
        {
            switch(MyState)
            {
                case STATE.NONE:
                    nFProcess(delta);
                    break;
                case STATE.ACTIVATE:
                    aFProcess(delta);
                    break;
                case STATE.DEACTIVATE:
                    dFProcess(delta);
                    break;
            }
            for (int i = 0; i < Child.Count; i++)
            {
                Child[i].FProcess(delta);
            }
        }

        protected virtual void nFProcess(float delta) { }
        protected virtual void aFProcess(float delta) { }
        protected virtual void dFProcess(float delta) { }


        public void LProcess(float delta)
        {
            switch (MyState)
            {
                case STATE.NONE:
                    nLProcess(delta);
                    break;
                case STATE.ACTIVATE:
                    aLProcess(delta);
                    break;
                case STATE.DEACTIVATE:
                    dLProcess(delta);
                    break;
            }
            for (int i = 0; i < Child.Count; i++)
            {
                Child[i].LProcess(delta);
            }
        }

        protected virtual void nLProcess(float delta) { }
        protected virtual void aLProcess(float delta) { }
        protected virtual void dLProcess(float delta) { }
    }
}
