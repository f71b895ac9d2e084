/*
 * ScriptableObject base type whose static Create takes a directory, a file name and a reset flag,
 * and returns null.
 */
using UnityEngine;

namespace GarriVel
{
    public class ScriptableObjectBasic : ScriptableObject
    {
        public static ScriptableObject Create(string _directoryPath, string fileName, bool reset = false)
        {
            return null;
        }
    }
}
