/*
 * A plain class with no state and only an empty public constructor.
 */
using UnityEngine;

namespace GarriVel
{
    public class ScriptableObjectManager
    {
        public ScriptableObjectManager()
        { }
    }
}
